/*
 * Ends a scenario inside an event by sending the current event id and scenario id. It then copies
 * album, event progress, message box and event character data from UPDATE_INFO into the local
 * store. Finally it passes the response to ScenarioDataMediator's event path.
 */
using Game.Common.Api;
using Game.Common.Api.BusinessEntities;
using Game.Common.Api.Model;
using Game.Common.Data;
using Game.Scenario;
using LitJson;
using Game.Events.Jacket;


public class BELScenarioEventsEndLogic : BELGeneralAPILogic
{
	public BELScenarioEventsEndLogic():base()
	{
	}
	
	public override void SendAPIRequest ()
	{
		
		JsonData requestJson = new JsonData ();
		
		requestJson["m_event_id"] = EventInstance.GetInstance().currentEventId;
		requestJson["m_scenario_id"] = ScenarioData.CurrentScenarioID;
		
		var json = requestJson.ToJson ();
		
		this.SendAPIRequest<BELResponse> (APIs.SCENARIO_EVENTS_END, json);
	}
	
	public override void UpdateLocalDataAndCallDelegateFunction (object obj)
	{
		var belRes = obj as BELResponse;
		
		if (belRes.UPDATE_INFO != null) {
			PlayerDataSetter.SetPlayerAlbumMusicDictionary (belRes.UPDATE_INFO.player_album_music_list);
			PlayerDataSetter.SetPlayerAlbumCGInfoDictionary (belRes.UPDATE_INFO.player_album_cg_info_list);
			PlayerDataSetter.SetCurrentEventCharacterProgress (belRes.UPDATE_INFO.current_event_character_progress);
			PlayerDataSetter.SetPlayerAlbumScenarioInfoDictionary (belRes.UPDATE_INFO.player_album_scenario_info_list);
			// The message box list is replaced every time, but the count only when it is non-zero,
			// so a zero count leaves the old count in place.
			PlayerDataSetter.SetMessageBoxDictionary (belRes.UPDATE_INFO.message_box_list);
			if(belRes.UPDATE_INFO.message_box_count!=0)
				PlayerDataSetter.SetMessageBoxCount (belRes.UPDATE_INFO.message_box_count);
			// Event characters are replaced only when the list is present.
			if(belRes.UPDATE_INFO.event_character_list!=null)
				PlayerDataSetter.SetEventCharacterDictionary(belRes.UPDATE_INFO.event_character_list);
		}
		
		// Event variant of the mediator call; it runs even when UPDATE_INFO is null.
		ScenarioDataMediator.GetEventData(belRes);
		
		
		
		// Always reports success, regardless of API_INFO.is_error.
		functionDel (true, obj);
	}
	
}
