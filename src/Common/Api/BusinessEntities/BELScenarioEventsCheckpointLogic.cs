/*
 * Records an event check point. The request combines the current event id, the check point id held
 * in ScenarioData.ScenarioEventsCheckPoint and the caller's material id. The response updates
 * event progress and album data, then goes to the mediator's event path.
 */
using LitJson;
using Game.Scenario;
using Game.Common.Api.Model;
using Game.Common.Data;
using Game.Events.Jacket;
using UnityEngine;

namespace Game.Common.Api.BusinessEntities
{
	public	class BELScenarioEventsCheckpointLogic : BELGeneralAPILogic
	{
		/// <summary>
		/// Set before SendAPIRequest; an unset value goes out as 0.
		/// </summary>
		public int m_event_check_point_material_id;
		
		public BELScenarioEventsCheckpointLogic ()
			: base()
		{
		}
		
		public override void SendAPIRequest ()
		{
			
			JsonData requestJson = new JsonData ();
			
			requestJson["m_event_id"] = EventInstance.GetInstance().currentEventId;
			// ScenarioEventsCheckPoint must be set before this call, or the read throws.
			requestJson["m_event_check_point_id"] = ScenarioData.ScenarioEventsCheckPoint.m_event_check_point_id;
			requestJson["m_event_check_point_material_id"] = m_event_check_point_material_id;
			
			string json = requestJson.ToJson();
			
			this.SendAPIRequest<BELResponse>(APIs.SCENARIO_EVENTS_CHECKPOINT, json);
			
		}
		
		public override void UpdateLocalDataAndCallDelegateFunction (object obj)
		{
			BELResponse belRes= ( obj as BELResponse);
			
			if(belRes.UPDATE_INFO != null)
			{
				PlayerDataSetter.SetCurrentEventCharacterProgress(belRes.UPDATE_INFO.current_event_character_progress);
				PlayerDataSetter.SetPlayerAlbumCGInfoDictionary (belRes.UPDATE_INFO.player_album_cg_info_list);
				PlayerDataSetter.SetPlayerAlbumScenarioInfoDictionary(belRes.UPDATE_INFO.player_album_scenario_info_list);
				
			}
			
			ScenarioDataMediator.GetEventData(belRes);
			
			// Always reports success.
			functionDel (true, obj);
		}
	}
}
