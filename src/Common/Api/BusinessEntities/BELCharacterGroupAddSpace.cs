/*
 * Asks the server to add space of a given item type and amount, then copies the returned player
 * item and save lists into local player data before reporting the result.
 */
using UnityEngine;
using UnityEngine.EventSystems;

using LitJson;

using Game.Api.Model;
using Game.Common.Api.Model;
using Game.Common.Data;

namespace Game.Common.Api.BusinessEntities
{
	public class BELCharacterGroupAddSpace:BELGeneralAPILogic
	{
		public int item_type;
		public int num;

		public BELCharacterGroupAddSpace()
		{
		}

		public override void SendAPIRequest ()
		{
			JsonData jd=new JsonData();
			jd["item_type"]=item_type;
			jd["num"]=num;
			string request=jd.ToJson();
            SendAPIRequest<BELResponse> (APIs.CHARACTER_GROUP_SPACE_ADD,request);
		}
		
		public override void UpdateLocalDataAndCallDelegateFunction (object obj)
		{
			BELResponse response = obj as BELResponse;
            // Both lists are written without checking the error flag, so the callback's flag is
            // the only sign of failure.
            PlayerDataSetter.SetPlayerItemDictionary(response.UPDATE_INFO.player_item_list);
            PlayerDataSetter.SetPlayerSaveDictionary(response.UPDATE_INFO.player_save_list);
			if (functionDel != null) {
				// Success is the inverse of the server's error flag.
				functionDel (!response.API_INFO.is_error,obj);
			}
			
		}
	}
}
