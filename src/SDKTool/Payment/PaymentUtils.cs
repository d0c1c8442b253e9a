/*
 * Links Google Play purchases to server-side coin granting. Init loads the android product ids of
 * group 1 and passes them to PaymentCommon with a success callback that stores the purchase and
 * sends it for server verification. The server's receipt_status decides the next step: 1 consumes
 * the purchase, 2 resends up to a limit.
 */
using Game.Common;
using Game.Common.Api.BusinessEntities;
using Game.Common.MasterEntities;
using Game.Common.Payment;
using System;
using System.Collections.Generic;
using UnityEngine;
using Game.Common.Model;
using Game.Common.Util;
using GlobalData = Game.Common.GlobalData;

namespace SDKTool.Payment
{
	public class PaymentUtils : MonoBehaviour
	{
		/// <summary>
		/// Shared retry limit and counter; Init resets the counter to zero.
		/// </summary>
		public static int maxRquestTimes = 5;

		private static PaymentUtils _instance;

		private PaymentModel payProduct;

	    public static int requestTimes = 0;

		public static PaymentUtils Instance()
		{
			if (null == _instance)
			{
				GameObject gameObject = new GameObject();
				gameObject.name = "PaymentUtils";
				PaymentUtils paymentUtils = gameObject.AddComponent<PaymentUtils>();
				gameObject.transform.SetParent(Game.Manager.SDKTool.Instance().transform);
				_instance = paymentUtils;
			}
			return _instance;
		}

		public void Init()
		{
            requestTimes = 0;
			List<MProduct> productByGroupAndPlatform = GlobalData.MasterData.GetProductByGroupAndPlatform(1, "android");

			string[] array = new string[productByGroupAndPlatform.Count];
			for (int i = 0; i < productByGroupAndPlatform.Count; i++)
			{
				array[i] = productByGroupAndPlatform[i].product_id;
			}
			PaymentCommon.Instance().Init(array, delegate(PaymentModel paymentModel)
			{   
				this.payProduct =paymentModel;
                this.RequestCoinToServer();
			}, delegate(string error)
			{
			}, delegate(List<PaymentModel> paymentModels)
			{
			});
		}

		/// <summary>
		/// Each call adds a new verify component to this object with the current payProduct and
		/// callback, then sets launch.
		/// </summary>
		private void RequestCoinToServer()
		{
			BELCoinChargeVerifyLogic bELCoinChargeVerifyLogic =base.gameObject.AddComponent<BELCoinChargeVerifyLogic>();
            bELCoinChargeVerifyLogic.functionDel = new BELGeneralAPILogic.FunctionDel(this.CoinToServerValidate);
			bELCoinChargeVerifyLogic.payment = this.payProduct;
			bELCoinChargeVerifyLogic.launch=true;
		}

		/// <summary>
		/// The result is read as a BELResponse.
		/// </summary>
		private void CoinToServerValidate(bool success, object obj)
		{
			Game.Common.Api.Model.BELResponse bELResponse = obj as Game.Common.Api.Model.BELResponse;
			if (bELResponse.API_INFO.receipt_status == 1)
			{
                this.ConsumePaymentClick();
                if(null != base.GetComponent<BELCoinChargeVerifyLogic>())
                {
                    UnityEngine.Object.Destroy(base.GetComponent<BELCoinChargeVerifyLogic>());
                }
               
			}
			else if (bELResponse.API_INFO.receipt_status == 2)
			{
				// Counts resends: with a limit of 5, the counter values 0 to 4 resend and 5 stops,
				// so at most five resends follow the first request until Init runs again.
				if (requestTimes == maxRquestTimes)
				{
					return;
				}
				this.RequestCoinToServer();
				requestTimes++;
			}
			else if (bELResponse.API_INFO.receipt_status == 3)
			{
			}
		}

		public void StartPayClick(string productID, int num = 1)
		{
			PaymentCommon.Instance().StartPay(productID, num);
		}

		public void ConsumePaymentClick()
		{
			// Uses the last product that reached the success callback, so a purchase must have
			// succeeded before this is called.
			PaymentCommon.Instance().ConsumePaymentAfterServer(this.payProduct.productID);
		}

		public void CheckPendingPayment()
		{
			PaymentCommon.Instance().CheckPendingPayment();
		}
	}
}
