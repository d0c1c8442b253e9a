/*
 * Wraps Google Play billing through GoogleIAB into one persistent component. Instance() creates it
 * under SDKTool, hooks every GoogleIABManager event and initialises billing; billingSupportedEvent
 * then sets the shared status to Inited. Init stores the callbacks and queries inventory, which
 * fills the product models and replays owned purchases. StartPay sets the status to Processing,
 * and the purchase events move it back to Inited. A successful purchase waits in pendingPayments
 * until ConsumePaymentAfterServer consumes it, and the consume event removes it and replays the
 * next one.
 */
using Prime31;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace SDKTool.Payment
{
	public class PaymentCommon : MonoBehaviour
	{
		/// <summary>
		/// Starts as NotSupport (the enum's zero value), so StartPay refuses until
		/// billingSupportedEvent sets Inited.
		/// </summary>
		private static PaymentCommon.paymentStatusEnum _paymentStatus;

		/// <summary>
		/// Product id to model, filled from SKU query results; an existing entry is never replaced
		/// by a later query.
		/// </summary>
		private Dictionary<string, PaymentModel> models = new Dictionary<string, PaymentModel>();

		/// <summary>
		/// Purchases reported as succeeded but not yet consumed, at most one per product id; an
		/// entry leaves only on a successful consume.
		/// </summary>
		public Dictionary<string, GooglePurchase> pendingPayments = new Dictionary<string, GooglePurchase>();

		public PaymentCommon.PaymentProcessFail paymentProcessFail;

		private static PaymentCommon _instance;

		private PaymentCommon.PaymentQuerySuccess queryProductInfoSuccess;

		private PaymentCommon.PaymentPaySuccess startPaySuccess;

		private static string key = "YOUR_GOOGLE_PLAY_LICENSE_KEY";

		public static PaymentCommon.paymentStatusEnum paymentStatus
		{
			get
			{
				return PaymentCommon._paymentStatus;
			}
			set
			{
				PaymentCommon._paymentStatus = value;
			}
		}

		private PaymentCommon()
		{
		}

		/// <summary>
		/// Handlers are registered before GoogleIAB.init, so events raised after init find them
		/// attached; device-side signature checking is turned off, and each purchase's signature is
		/// passed on in its PaymentModel.
		/// </summary>
		public static PaymentCommon Instance()
		{
			if (_instance == null)
			{
				GameObject gameObject = new GameObject();
				gameObject.name = "PaymentCommon";
				PaymentCommon paymentCommon = gameObject.AddComponent<PaymentCommon>();
				_instance = paymentCommon;
				gameObject.transform.SetParent(Game.Manager.SDKTool.Instance().transform);
				_instance.RegistEvent();
				GoogleIAB.enableLogging(true);
				GoogleIAB.setAutoVerifySignatures(false);
				GoogleIAB.init(key);
			}
			return _instance;
		}

		/// <summary>
		/// querySuccess is optional. The query result reaches queryInventorySucceededEvent, which
		/// also sends already-owned purchases to paySuccess.
		/// </summary>
		public void Init(string[] productIDs, PaymentCommon.PaymentPaySuccess paySuccess, PaymentCommon.PaymentProcessFail processFail, PaymentCommon.PaymentQuerySuccess querySuccess = null)
		{
			this.queryProductInfoSuccess = querySuccess;
			this.startPaySuccess = paySuccess;
			this.paymentProcessFail = processFail;
			this.QueryProductInfo(productIDs);
		}

		/// <summary>
		/// Always returns true; results arrive only through the inventory events.
		/// </summary>
		public bool QueryProductInfo(string[] productIDs)
		{
			GoogleIAB.queryInventory(productIDs);
			return true;
		}

		/// <summary>
		/// Returns false unless the status is Inited. Setting Processing before the purchase makes
		/// a second call fail until a purchase event restores Inited. If a pending purchase exists,
		/// it is replayed instead of buying, and true is still returned.
		/// </summary>
		public bool StartPay(string productID, int count = 1)
		{
			if (PaymentCommon.paymentStatus != PaymentCommon.paymentStatusEnum.Inited)
			{
				return false;
			}
			if (!this.models.ContainsKey(productID))
			{
				this.QueryProductInfo(new string[]
				{
					productID
				});
			}

			PaymentCommon.paymentStatus = PaymentCommon.paymentStatusEnum.Processing;
			if (this.CheckPendingPayment())
			{
				GoogleIAB.purchaseProduct(productID);
			}
			return true;
		}

		/// <summary>
		/// Replays the first pending purchase the dictionary enumerates and returns false. It
		/// returns true when nothing is pending or no models are known, because the replay handler
		/// looks products up in models.
		/// </summary>
		public bool CheckPendingPayment()
		{
			if (this.pendingPayments.Count > 0 && this.models.Count > 0)
			{
				GooglePurchase[] array = new GooglePurchase[this.pendingPayments.Values.Count];
				this.pendingPayments.Values.CopyTo(array, 0);
				this.purchaseSucceededEvent(array[0]);
				return false;
			}
			return true;
		}

		/// <summary>
		/// Only consumes ids that are pending; the entry is removed later, in
		/// consumePurchaseSucceededEvent.
		/// </summary>
		public void ConsumePaymentAfterServer(string productID)
		{
			if (!this.pendingPayments.ContainsKey(productID))
			{
				return;
			}
			GoogleIAB.consumeProduct(productID);
		}

		private void RegistEvent()
		{
			GoogleIABManager.billingSupportedEvent += new Action(this.billingSupportedEvent);
			GoogleIABManager.billingNotSupportedEvent += new Action<string>(this.billingNotSupportedEvent);
			GoogleIABManager.queryInventorySucceededEvent += new Action<List<GooglePurchase>, List<GoogleSkuInfo>>(this.queryInventorySucceededEvent);
			GoogleIABManager.queryInventoryFailedEvent += new Action<string>(this.queryInventoryFailedEvent);
			GoogleIABManager.purchaseCompleteAwaitingVerificationEvent += new Action<string, string>(this.purchaseCompleteAwaitingVerificationEvent);
			GoogleIABManager.purchaseSucceededEvent += new Action<GooglePurchase>(this.purchaseSucceededEvent);
			GoogleIABManager.purchaseFailedEvent += new Action<string>(this.purchaseFailedEvent);
			GoogleIABManager.consumePurchaseSucceededEvent += new Action<GooglePurchase>(this.consumePurchaseSucceededEvent);
			GoogleIABManager.consumePurchaseFailedEvent += new Action<string>(this.consumePurchaseFailedEvent);
		}

		private void UnRegistEvent()
		{
			GoogleIABManager.billingSupportedEvent -= new Action(this.billingSupportedEvent);
			GoogleIABManager.billingNotSupportedEvent -= new Action<string>(this.billingNotSupportedEvent);
			GoogleIABManager.queryInventorySucceededEvent -= new Action<List<GooglePurchase>, List<GoogleSkuInfo>>(this.queryInventorySucceededEvent);
			GoogleIABManager.queryInventoryFailedEvent -= new Action<string>(this.queryInventoryFailedEvent);
			GoogleIABManager.purchaseCompleteAwaitingVerificationEvent -= new Action<string, string>(this.purchaseCompleteAwaitingVerificationEvent);
			GoogleIABManager.purchaseSucceededEvent -= new Action<GooglePurchase>(this.purchaseSucceededEvent);
			GoogleIABManager.purchaseFailedEvent -= new Action<string>(this.purchaseFailedEvent);
			GoogleIABManager.consumePurchaseSucceededEvent -= new Action<GooglePurchase>(this.consumePurchaseSucceededEvent);
			GoogleIABManager.consumePurchaseFailedEvent -= new Action<string>(this.consumePurchaseFailedEvent);
		}

		private void billingSupportedEvent()
		{
			PaymentCommon.paymentStatus = PaymentCommon.paymentStatusEnum.Inited;
		}

		private void billingNotSupportedEvent(string error)
		{
			PaymentCommon.paymentStatus = PaymentCommon.paymentStatusEnum.NotSupport;
		}

		/// <summary>
		/// Adds only new SKUs, then reports a fresh list of all known models, not just this
		/// query's. Each owned purchase then goes through purchaseSucceededEvent, so unconsumed
		/// ones become pending and reach paySuccess again.
		/// </summary>
		private void queryInventorySucceededEvent(List<GooglePurchase> purchases, List<GoogleSkuInfo> skus)
		{
			Debug.Log(string.Format("queryInventorySucceededEvent. total purchases: {0}, total skus: {1}", purchases.Count, skus.Count));
			Utils.logObject(purchases);
			Utils.logObject(skus);
			foreach (GoogleSkuInfo current in skus)
			{
				if (!this.models.ContainsKey(current.productId))
				{
					this.models.Add(current.productId, new PaymentModel(current));
				}
			}
			if (this.queryProductInfoSuccess != null)
			{
				PaymentModel[] array = new PaymentModel[this.models.Values.Count];
				this.models.Values.CopyTo(array, 0);
				List<PaymentModel> list = new List<PaymentModel>();
				list.AddRange(array);
                this.queryProductInfoSuccess(list);
			}
			foreach (GooglePurchase current2 in purchases)
			{
				this.purchaseSucceededEvent(current2);
			}
		}

		private void queryInventoryFailedEvent(string error)
		{
		}

		private void purchaseCompleteAwaitingVerificationEvent(string purchaseData, string signature)
		{
			Debug.Log("purchaseCompleteAwaitingVerificationEvent. purchaseData: " + purchaseData + ", signature: " + signature);
		}

		/// <summary>
		/// Only the first purchase per product id is stored. The product must already be in models:
		/// its signature and the purchase JSON are written onto the shared model before the
		/// callback gets it.
		/// </summary>
		private void purchaseSucceededEvent(GooglePurchase purchase)
		{
			Debug.Log("purchaseSucceededEvent: " + purchase);
			if (!this.pendingPayments.ContainsKey(purchase.productId))
			{
				this.pendingPayments.Add(purchase.productId, purchase);
			}
			if (this.startPaySuccess != null)
			{
				this.models[purchase.productId].signature = purchase.signature;
				this.models[purchase.productId].purchaseToken = purchase.ToDataJson();
                this.startPaySuccess(this.models[purchase.productId]);
			}
			PaymentCommon.paymentStatus = PaymentCommon.paymentStatusEnum.Inited;
		}

		/// <summary>
		/// Expects Init to have set paymentProcessFail; restoring Inited lets StartPay be called
		/// again.
		/// </summary>
		private void purchaseFailedEvent(string error)
		{
			this.paymentProcessFail("purchaseFailedEvent: " + error);
			PaymentCommon.paymentStatus = PaymentCommon.paymentStatusEnum.Inited;
		}

		/// <summary>
		/// Removes the consumed product, then replays the next pending purchase, if any, toward the
		/// server.
		/// </summary>
		private void consumePurchaseSucceededEvent(GooglePurchase purchase)
		{
			Debug.Log("consumePurchaseSucceededEvent: " + purchase);
			this.pendingPayments.Remove(purchase.productId);
			if (this.pendingPayments.Count > 0)
			{
				this.CheckPendingPayment();
			}
		}

		private void consumePurchaseFailedEvent(string error)
		{
		}

		public delegate void PaymentPaySuccess(PaymentModel successModels);

		public delegate void PaymentProcessFail(string error);

		public delegate void PaymentQuerySuccess(List<PaymentModel> paymentModels);

		public enum paymentStatusEnum
		{
			NotSupport,
			Inited,
			Processing
		}
	}
}
