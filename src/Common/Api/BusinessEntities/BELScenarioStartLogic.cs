/*
 * Starts a scenario with a parameterless request. It stores the returned player and current group
 * progress, then passes the response to ScenarioDataMediator.
 */
using Game.Common.Api.Model;
using Game.Common.Data;
using Game.Scenario;
using LitJson;

namespace Game.Common.Api.BusinessEntities
{
	public	class BELScenarioStartLogic : BELGeneralAPILogic
	{
		
		public BELScenarioStartLogic ()
			: base()
		{
		}
		
		public override void SendAPIRequest ()
		{
			
			JsonData requestJson = new JsonData ();
			// A placeholder entry makes the body a JSON object.
			requestJson[string.Empty] = (string.Empty);

			string json = requestJson.ToJson();
			
			this.SendAPIRequest<BELResponse>(APIs.SCENARIO_START, json);
			
		}
		
		
		public override void UpdateLocalDataAndCallDelegateFunction (object obj)
		{
			
			BELResponse belRes= ( obj as BELResponse);

			if(belRes.UPDATE_INFO != null)
			{
				PlayerDataSetter.SetPlayer(belRes.UPDATE_INFO.player);
				PlayerDataSetter.SetCurrentPlayerCharacterGroupProgress(belRes.UPDATE_INFO.current_player_character_group_progress);
			}

			ScenarioDataMediator.GetData (belRes);

			// Success is reported whatever API_INFO says.
			functionDel (true, obj);
		}
	}
}
