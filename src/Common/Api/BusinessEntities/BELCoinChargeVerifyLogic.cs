/*
 * Sends a completed purchase to the server for verification, passing currency, price, the Base64
 * purchase token and its signature. On response it stores the updated player and shows the new
 * coin count in the scene header, then reports success.
 */
using UnityEngine;
using UnityEngine.EventSystems;

using LitJson;

using Game.Api.Model;
using Game.Common.Api.Model;
using Game.Common.Data;
using Game.Common.MasterEntities;
using Game.Common.Payment;
using Game.Common.Scene;

namespace Game.Common.Api.BusinessEntities
{
	public class BELCoinChargeVerifyLogic:BELGeneralAPILogic
	{

		public PaymentModel payment;

		public BELCoinChargeVerifyLogic()
		{
		}

		public override void SendAPIRequest ()
		{
			JsonData jd=new JsonData();
			jd["currency"]=payment.currency;
			jd["price"]= payment.price;
			// The purchase token is sent in Base64 form from the payment model, alongside its
			// signature.
			jd["signed_data"]= payment.GetBase64PurchaseToken();
			jd["signature"]= payment.signature;
            
			string request=jd.ToJson();

			SendAPIRequest<BELResponse> (APIs.CHARGE_VERIFY,request);
		}

		public override void UpdateLocalDataAndCallDelegateFunction (object obj)
		{
			BELResponse response = obj as BELResponse;
            // Reads the player from the response without checking the error flag, so a response
            // must include a player for the header update to work.
            var player = response.UPDATE_INFO.player;
            PlayerDataSetter.SetPlayer(response.UPDATE_INFO.player);
            SceneConstant.sceneContainer.header.SetCoinNum(player.coin);
			if(functionDel != null) {
				// The callback always reports true on this path.
				functionDel(true,obj);
			}
		}
	}
}
