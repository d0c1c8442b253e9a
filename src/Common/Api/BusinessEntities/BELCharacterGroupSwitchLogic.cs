using UnityEngine;
using UnityEngine.EventSystems;

using LitJson;

using Game.Api.Model;
using Game.Common.Api.Model;
using Game.Common.Scene;
using Game.Common.Data;
using Game.Api.Model.PlayerSignIn;

namespace Game.Common.Api.BusinessEntities
{
	/// <summary>
	/// Switches the active character group by id, then refreshes the local player record and
	/// current group progress from the response before calling back with the inverse of the server
	/// error flag.
	/// </summary>
	public class BELCharacterGroupSwitchLogic:BELGeneralAPILogic
	{
		public int player_character_group_id;

		public BELCharacterGroupSwitchLogic()
		{
		}

		public override void SendAPIRequest ()
		{
			JsonData jd = new JsonData ();
			jd ["player_character_group_id"] = player_character_group_id;
			string request = jd.ToJson ();
			SendAPIRequest<BELResponse> (APIs.CHARACTER_GROUP_SWITCH, request);
		}
		
		public override void UpdateLocalDataAndCallDelegateFunction (object obj)
		{
			BELResponse response = obj as BELResponse;
            // The player record is set before the progress, and the update is applied regardless
            // of the error flag.
            PlayerDataSetter.SetPlayer (response.UPDATE_INFO.player);
            PlayerDataSetter.SetCurrentPlayerCharacterGroupProgress (response.UPDATE_INFO.current_player_character_group_progress);
		    if (functionDel != null) {
				functionDel (!response.API_INFO.is_error, obj);
			}
		}
	}


}
