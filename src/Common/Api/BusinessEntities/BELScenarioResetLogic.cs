/*
 * Resets one character group's scenario. The caller sets player_character_group_id. The response's
 * player, groups, endings, progress and saves replace the cached ones before the optional
 * callback.
 */
using Game.Common.Api.Model;
using Game.Common.Data;
using LitJson;

namespace Game.Common.Api.BusinessEntities
{
	public	class BELScenarioResetLogic : BELGeneralAPILogic
	{
		/// <summary>
		/// Sent unchanged under a key of the same name.
		/// </summary>
		public int player_character_group_id;
		
		public BELScenarioResetLogic ()
			: base()
		{
		}
		
		public override void SendAPIRequest ()
		{
			
			JsonData requestJson = new JsonData ();
			requestJson["player_character_group_id"] = player_character_group_id;
			
			string json = requestJson.ToJson();
			
			this.SendAPIRequest<BELResponse>(APIs.SCENARIO_RESET, json);
			
		}
		
		public override void UpdateLocalDataAndCallDelegateFunction (object obj)
		{
			
			BELResponse belRes= ( obj as BELResponse);
			
			
			// Unlike the scenario start and end handlers, this one passes nothing to
			// ScenarioDataMediator.
			if(belRes.UPDATE_INFO != null)
			{

				PlayerDataSetter.SetPlayer(belRes.UPDATE_INFO.player);
				PlayerDataSetter.SetPlayerCharacterGroupDictionary(belRes.UPDATE_INFO.player_character_group_list);
				
				PlayerDataSetter.SetPlayerEndingDictionary (belRes.UPDATE_INFO.player_ending_list);
				PlayerDataSetter.SetCurrentPlayerCharacterGroupProgress (belRes.UPDATE_INFO.current_player_character_group_progress);
				PlayerDataSetter.SetPlayerSaveDictionary (belRes.UPDATE_INFO.player_save_list);

			}
			
			// A null callback is skipped.
			if(functionDel != null)
			{
				functionDel (!belRes.API_INFO.is_error, obj);
			}
		}
	}
}
