/*
 * Sends the chosen scenario choice detail id. It stores the returned player, character groups and
 * group progress, then passes the response to ScenarioDataMediator.
 */
using Game.Common.Api.Model;
using Game.Common.Data;
using Game.Scenario;
using LitJson;

namespace Game.Common.Api.BusinessEntities
{
	public	class BELScenarioChoiceLogic : BELGeneralAPILogic
	{
		/// <summary>
		/// Set by the caller before sending; it is the only request field.
		/// </summary>
		public int mScenarioChoiceDetailID;
		
		public BELScenarioChoiceLogic ()
			: base()
		{
		}
		
		public override void SendAPIRequest ()
		{
			
			JsonData requestJson = new JsonData ();
			
			requestJson["m_scenario_choice_detail_id"] = mScenarioChoiceDetailID;
			
			
			string json = requestJson.ToJson();
			
			this.SendAPIRequest<BELResponse>(APIs.SCENARIO_CHOICE, json);
			
		}
		
		
		public override void UpdateLocalDataAndCallDelegateFunction (object obj)
		{
			
			BELResponse belRes= ( obj as BELResponse);
			
			// Without UPDATE_INFO the local store is untouched, but the mediator and callback
			// still run.
			if(belRes.UPDATE_INFO != null)
			{
				PlayerDataSetter.SetPlayer(belRes.UPDATE_INFO.player);
				PlayerDataSetter.SetPlayerCharacterGroupDictionary(belRes.UPDATE_INFO.player_character_group_list);
				PlayerDataSetter.SetCurrentPlayerCharacterGroupProgress(belRes.UPDATE_INFO.current_player_character_group_progress);
			}

			ScenarioDataMediator.GetData (belRes);

			// Success is reported unconditionally.
			functionDel (true, obj);
		}
	}
}
