/*
 * Asks the server whether a product's price fits the charge limit before a purchase starts. The
 * callback receives the can_charge verdict, then the optional ReleaseEnable hook gets this
 * component's GameObject, and only an allowed charge starts payment for the product.
 */
using UnityEngine;
using UnityEngine.EventSystems;

using LitJson;

using Game.Api.Model;
using Game.Common.Api.Model;
using Game.Common.Payment;
using Game.Common.Data;
using Game.Common.MasterEntities;
using Game.DownloadPlugin.Download.Manager;
using Game.Util;

namespace Game.Common.Api.BusinessEntities
{
	public class BELCheckChargeLimitLogic:BELGeneralAPILogic
	{
		public delegate void ReleaseEnableStatus(GameObject game);

		/// <summary>
		/// Optional hook, invoked after the callback whether or not the charge is allowed.
		/// </summary>
		public ReleaseEnableStatus ReleaseEnable;

		public MProduct product;

		public BELCheckChargeLimitLogic()
		{
		}

		public override void SendAPIRequest ()
		{
			JsonData jd=new JsonData();
			// The product's jpy_amount is the price checked, so product must be set before
			// sending.
			jd["price"]= product.jpy_amount;
			string request=jd.ToJson();
            SendAPIRequest<BELResponse> (APIs.CHECK_CHARGE_LIMIT,request);
		}
		
		public override void UpdateLocalDataAndCallDelegateFunction (object obj)
		{
			BELResponse response = obj as BELResponse;
			if (functionDel != null) {
				functionDel(response.API_INFO.can_charge,obj);
			}
			if (ReleaseEnable != null)
			{
				ReleaseEnable (base.gameObject);
			}
			// Payment starts last, after the callback and the release hook have both run.
			if(response.API_INFO.can_charge){
                PaymentManager.GetInstance().StartPay(product.product_id);
			}
		}

	}
}
