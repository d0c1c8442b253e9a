/*
 * Records passing a scenario check point. The request reads the check point id from the cached
 * current group progress. The response replaces that progress, along with character groups and
 * album data, before ScenarioDataMediator receives it.
 */
using Game.Common.Api.Model;
using Game.Common.Data;
using Game.Scenario;

using LitJson;


namespace Game.Common.Api.BusinessEntities
{
	public	class BELScenarioCheckpointLogic : BELGeneralAPILogic
	{
		/// <summary>
		/// Set by the caller; sent alongside the cached check point id.
		/// </summary>
		public int checkPointKeyMaterialId;
		
		public BELScenarioCheckpointLogic ()
			: base()
		{
		}
		
		public override void SendAPIRequest ()
		{
			
			JsonData requestJson = new JsonData ();
			// The current progress must already be cached, for example by the scenario start call;
			// a null result throws on the next line.
			var pcg = PlayerDataGetter.GetCurrentPlayerCharacterGroupProgress();
			requestJson["m_check_point_id"] = pcg.m_check_point_id;
			requestJson["m_check_point_key_material_id"] = checkPointKeyMaterialId;
			
			string json = requestJson.ToJson();
			
			this.SendAPIRequest<BELResponse>(APIs.SCENARIO_CHECKPOINT, json);
			
		}
		
		public override void UpdateLocalDataAndCallDelegateFunction (object obj)
		{
			BELResponse belRes= ( obj as BELResponse);

			if(belRes.UPDATE_INFO != null)
			{

                // Character groups are replaced only when the list is present.
                if (belRes.UPDATE_INFO.player_character_group_list != null)
                {
                    PlayerDataSetter.SetPlayerCharacterGroupDictionary(belRes.UPDATE_INFO.player_character_group_list);
                }
                
                // Replacing the progress here means the next check point request reads the new
                // m_check_point_id.
                PlayerDataSetter.SetCurrentPlayerCharacterGroupProgress (belRes.UPDATE_INFO.current_player_character_group_progress);
                PlayerDataSetter.SetPlayerAlbumCGInfoDictionary (belRes.UPDATE_INFO.player_album_cg_info_list);
                PlayerDataSetter.SetPlayerAlbumScenarioInfoDictionary(belRes.UPDATE_INFO.player_album_scenario_info_list);

			}

			ScenarioDataMediator.GetData (belRes);

			// Always reports success.
			functionDel (true, obj);
		}
	}
}
