/*
 * Claims the mails whose ids are in sendIDs. It then refreshes the player, message box, item,
 * message count and album scenario data from the reply before calling functionDel, with success
 * taken from API_INFO.is_error.
 */
using LitJson;
using System.Collections.Generic;
using Game.Common.Api.Model;
using Game.Common.Data;
using Game.Common.Scene;
using Game.Main.Jacket;

using Game.Util;
namespace Game.Common.Api.BusinessEntities
{
	public class BELMailReceiveLogic : BELGeneralAPILogic
	{
        public List<int> sendIDs = new List<int>();
		public BELMailReceiveLogic ()
		{
		}
		
		public override void SendAPIRequest ()
		{
            // The body is assembled by hand. For example, sendIDs [3, 7] gives
            // {"player_mail_ids":[3,7]}, and an empty list gives an empty array.
            string results = JsonMapper.ToJson(sendIDs);
            string parameterJsonString1 = "\"player_mail_ids\":";
            string parameterJson = "{" + parameterJsonString1 + results + "}";
            UnityEngine.Debug.Log(parameterJson);
			this.SendAPIRequest<BELResponse> (APIs.MAIL_RECEIVE, parameterJson);
		}

        public override void UpdateLocalDataAndCallDelegateFunction(object obj)
        {
            BELResponse belResponse = obj as BELResponse;
            PlayerDataSetter.SetPlayer(belResponse.UPDATE_INFO.player);
            PlayerDataSetter.SetMessageBoxDictionary(belResponse.UPDATE_INFO.message_box_list);
            PlayerDataSetter.SetPlayerItemDictionary(belResponse.UPDATE_INFO.player_item_list);
            PlayerDataSetter.SetMessageBoxCount(belResponse.UPDATE_INFO.message_box_count);
			
			PlayerDataSetter.SetPlayerAlbumScenarioInfoDictionary(belResponse.UPDATE_INFO.player_album_scenario_info_list);
			
            functionDel(!belResponse.API_INFO.is_error, obj);
        }
	}
}
