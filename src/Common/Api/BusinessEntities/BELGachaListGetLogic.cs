/*
 * Requests the gacha list and stores the returned gacha info and the player's gacha history before
 * calling back with the inverse of the error flag.
 */
using UnityEngine;

using LitJson;

using Game.Api.Model;
using Game.Common.Api.Model;
using Game.Common.MasterEntities;
using Game.Common.Sound;
using Game.Common.Data;
using Game.Util;

namespace Game.Common.Api.BusinessEntities
{
	public class BELGachaListGetLogic : BELGeneralAPILogic
	{

		public BELGachaListGetLogic (){
		}

		public override void SendAPIRequest ()
		{
			JsonData jd= new JsonData ();
			// Setting a key makes the JsonData an object before it is serialized.
			jd [string.Empty]=(string.Empty);
			string request=jd.ToJson();

            SendAPIRequest<BELResponse> (APIs.GACHA_LIST_GET,request);
		}
        
        public override void UpdateLocalDataAndCallDelegateFunction (object obj)
		{
			BELResponse response = obj as BELResponse;
			// Both dictionaries are set without checking the error flag.
			PlayerDataSetter.SetPlayerGachaInfoDictionary(response.UPDATE_INFO.gacha_list);
			PlayerDataSetter.SetPlayerGachaHistoryDictionary (response.UPDATE_INFO.player_gacha_history_list);
            if (functionDel != null) {
				functionDel (!response.API_INFO.is_error,obj);
			}
            
		}

	}

}
