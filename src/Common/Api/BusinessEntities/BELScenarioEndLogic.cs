/*
 * Ends the current scenario by sending ScenarioData.CurrentScenarioID. The response's UPDATE_INFO
 * refreshes player, groups, album music and CG, endings, progress, album scenarios, message box
 * and saves. ScenarioDataMediator then gets the response, and the callback always reports success.
 */
using Game.Common.Api.Model;
using Game.Common.Data;
using Game.Scenario;
using LitJson;

namespace Game.Common.Api.BusinessEntities
{
	public	class BELScenarioEndLogic : BELGeneralAPILogic
	{
		
		public BELScenarioEndLogic ()
			: base()
		{
		}
		
		public override void SendAPIRequest ()
		{
			
			JsonData requestJson = new JsonData ();
			requestJson["m_scenario_id"] = ScenarioData.CurrentScenarioID;
			
			string json = requestJson.ToJson();
			
			this.SendAPIRequest<BELResponse>(APIs.SCENARIO_END, json);
			
		}
		
		public override void UpdateLocalDataAndCallDelegateFunction (object obj)
		{
			
			BELResponse belRes= ( obj as BELResponse);
			
			if(belRes.UPDATE_INFO != null)
			{
				PlayerDataSetter.SetPlayer(belRes.UPDATE_INFO.player);
				PlayerDataSetter.SetPlayerCharacterGroupDictionary(belRes.UPDATE_INFO.player_character_group_list);
				PlayerDataSetter.SetPlayerAlbumMusicDictionary (belRes.UPDATE_INFO.player_album_music_list);
				PlayerDataSetter.SetPlayerAlbumCGInfoDictionary (belRes.UPDATE_INFO.player_album_cg_info_list);
				PlayerDataSetter.SetPlayerEndingDictionary (belRes.UPDATE_INFO.player_ending_list);
				PlayerDataSetter.SetCurrentPlayerCharacterGroupProgress (belRes.UPDATE_INFO.current_player_character_group_progress);
				PlayerDataSetter.SetPlayerAlbumScenarioInfoDictionary (belRes.UPDATE_INFO.player_album_scenario_info_list);
				// The list is always replaced, while the count changes only when it is non-zero,
				// so a zero count keeps the previous count.
				PlayerDataSetter.SetMessageBoxDictionary (belRes.UPDATE_INFO.message_box_list);
				if(belRes.UPDATE_INFO.message_box_count != 0)
				{
					PlayerDataSetter.SetMessageBoxCount (belRes.UPDATE_INFO.message_box_count);
				}
				PlayerDataSetter.SetPlayerSaveDictionary (belRes.UPDATE_INFO.player_save_list);
			}
			
			// Runs even when UPDATE_INFO was missing.
			ScenarioDataMediator.GetData (belRes);
			
			functionDel (true, obj);
		}
	}
}
