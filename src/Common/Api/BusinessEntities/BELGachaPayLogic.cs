/*
 * Runs a pull on the gacha with the given id. When the response has no error, the returned gacha
 * list, album CG and scenario info, items, message box contents and count, and gacha history
 * replace local data, so the results can show new items and messages. The callback then receives
 * the inverse of the error flag.
 */
using UnityEngine;

using LitJson;

using Game.Api.Model;
using Game.Common.Api.Model;
using Game.Common.MasterEntities;
using Game.Common.Sound;
using Game.Common.Data;
using Game.Util;
using Game.Common.GlobalData;

namespace Game.Common.Api.BusinessEntities
{
	public class BELGachaPayLogic : BELGeneralAPILogic
	{
	    public int gachaId;
		public BELGachaPayLogic(){

		}

		public override void SendAPIRequest ()
		{
			JsonData jd= new JsonData ();
		    // gachaId must be set by the caller before sending.
		    jd["m_gacha_id"] = gachaId;
		    
			string request=jd.ToJson();

            SendAPIRequest<BELResponse> (APIs.GACHA_PAY,request);
		}

		public override void UpdateLocalDataAndCallDelegateFunction (object obj)
		{
			BELResponse response = obj as BELResponse;
			// An error response leaves every local dictionary unchanged.
			if (!response.API_INFO.is_error) {
				PlayerDataSetter.SetPlayerGachaInfoDictionary(response.UPDATE_INFO.gacha_list);
                PlayerDataSetter.SetPlayerAlbumCGInfoDictionary(response.UPDATE_INFO.player_album_cg_info_list);
                PlayerDataSetter.SetPlayerAlbumScenarioInfoDictionary(response.UPDATE_INFO.player_album_scenario_info_list);
                PlayerDataSetter.SetPlayerItemDictionary(response.UPDATE_INFO.player_item_list);
			    // The message box list and its count are set together, keeping the count in step
			    // with the list.
			    PlayerDataSetter.SetMessageBoxDictionary(response.UPDATE_INFO.message_box_list);
				PlayerDataSetter.SetMessageBoxCount(response.UPDATE_INFO.message_box_count);
			    PlayerDataSetter.SetPlayerGachaHistoryDictionary(response.UPDATE_INFO.player_gacha_history_list);
            }
            if (functionDel != null) {
				functionDel (!response.API_INFO.is_error,obj);
			}
            
		}
	}
}
