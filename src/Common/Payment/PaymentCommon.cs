/*
 * Wraps the GoogleIAB billing plugin in a single component. Instance creates it, subscribes to the
 * GoogleIABManager events and starts billing. billingSupportedEvent then sets the static status to
 * Inited, which StartPay requires. Inventory results fill models by product id. Each purchase
 * reported, whether new or found unconsumed in the inventory, is recorded in pendingPayments and
 * passed to the pay-success callback for server checking. ConsumePaymentAfterServer consumes it,
 * and the consume-success event removes it and replays the next pending one. StartPay sets the
 * status to Processing, and a purchase success or failure sets it back to Inited.
 */
using System;
using System.Collections.Generic;


using UnityEngine;

namespace Game.Common.Payment
{
    public class PaymentCommon : MonoBehaviour
    {

        /// <summary>
        /// Static and shared by all instances; it starts at NotSupport, the enum's zero value, so
        /// StartPay refuses until billing reports support.
        /// </summary>
        public static paymentStatusEnum paymentStatus
        {
            get { return _paymentStatus; }
            set { _paymentStatus = value; }
        }
        static paymentStatusEnum _paymentStatus;
        /// <summary>
        /// Set by Init and called by purchaseFailedEvent without a null check, so Init must run
        /// before any purchase can fail.
        /// </summary>
        public PaymentProcessFail paymentProcessFail;
        /// <summary>
        /// Private, so instances come only from AddComponent inside Instance.
        /// </summary>
        private PaymentCommon()
        {
     
        }
        /// <summary>
        /// Product models keyed by productId; an entry added from a sku list is never replaced by
        /// later queries.
        /// </summary>
        private Dictionary<string, PaymentModel> models = new Dictionary<string, PaymentModel>();
        /// <summary>
        /// Purchases received but not yet confirmed consumed, at most one per productId.
        /// </summary>
        public Dictionary<string, GooglePurchase> pendingPayments = new Dictionary<string, GooglePurchase>();
        private PaymentQuerySuccess queryProductInfoSuccess;
        private PaymentPaySuccess startPaySuccess;
        private static PaymentCommon _instance;
        private static string key =
            "YOUR_GOOGLE_PLAY_LICENSE_KEY";

        /// <summary>
        /// Event registration and billing init happen only on the first call; with a parent the
        /// component goes on that object, otherwise on the SDKTool instance's object.
        /// </summary>
        public static PaymentCommon Instance(GameObject parent=null)
        {
            if (_instance == null)
            {
                if (null != parent)
                    _instance = parent.AddComponent<PaymentCommon>();
                else
                {
                    var go = new GameObject();
                    go.name = "PaymentCommon";
                    _instance = Manager.SDKTool.Instance().gameObject.AddComponent<PaymentCommon>();
                }
                _instance.RegistEvent();
                GoogleIAB.enableLogging(true);
                // Signatures are not checked by the plugin; the purchase signature is instead
                // carried to the server by the charge verify request.
                GoogleIAB.setAutoVerifySignatures(false);
                GoogleIAB.init(key);
            }
            return _instance;
        }

        /// <summary>
        /// Inits the specified product identifier version.
        /// </summary>
        /// <param name="productIDs">Product identifiers.</param>
        /// <param name="paySuccess">Success callback.</param>
        public void Init(string[] productIDs, PaymentPaySuccess paySuccess, PaymentProcessFail processFail, PaymentQuerySuccess querySuccess=null)
        {
            // querySuccess is optional and is stored before the query, so the asynchronous
            // inventory result can reach it.
            queryProductInfoSuccess = querySuccess;
            startPaySuccess = (paySuccess);
            paymentProcessFail = processFail;
            QueryProductInfo(productIDs);
        }

        /// <summary>
        /// Queries the product info.
        /// </summary>
        /// <param name="productIDs">Product identifiers.</param>
        public bool QueryProductInfo(string[] productIDs)
        {
            // The query is asynchronous; results arrive through queryInventorySucceededEvent, so
            // true only means the query was sent.
            GoogleIAB.queryInventory(productIDs);
            return true;
        }



        /// <summary>
        /// Starts the pay.
        /// </summary>
        /// <param name="count">Count.</param>
        public bool StartPay(string productID, int count = 1)
        {
            // Refuses unless Inited, i.e. billing is supported and no purchase is in progress.
            if (paymentStatus != paymentStatusEnum.Inited)
                return false;

            // An unknown product triggers a query, but the purchase goes ahead without waiting for
            // it.
            if (!models.ContainsKey(productID))
            {
                QueryProductInfo(new string[] { productID });
            }
            // When a pending purchase exists, CheckPendingPayment replays it instead of buying
            // productID; the replay resets the status to Inited synchronously, and the method
            // still returns true.
            paymentStatus = paymentStatusEnum.Processing;
            if (CheckPendingPayment())
                GoogleIAB.purchaseProduct(productID);
            return true;
        }

        /// <summary>
        /// Checks the pending payment. if any unconsume-product is in the list, start purchase it
        /// </summary>
        public bool CheckPendingPayment()
        {
            // Only when both dictionaries are non-empty, the first pending purchase in enumeration
            // order is replayed through purchaseSucceededEvent and false tells the caller not to
            // start a new purchase.
            if (pendingPayments.Count > 0 && models.Count > 0)
            {
                var values = new GooglePurchase[pendingPayments.Values.Count];
                pendingPayments.Values.CopyTo(values, 0);
                purchaseSucceededEvent(values[0]);
                return false;
            }
            
            return true;
        }

        /// <summary>
        /// Consumes the payment after server. Remove the pending consume payments
        /// </summary>
        /// <param name="productID">Product identifier.</param>
        public void ConsumePaymentAfterServer(string productID)
        {
            // Ids not in pendingPayments are ignored; the entry itself is removed later, in
            // consumePurchaseSucceededEvent.
            if (!pendingPayments.ContainsKey(productID))
                return;

            GoogleIAB.consumeProduct(productID);
        }

        /// <summary>
        /// Called once from Instance; UnRegistEvent removes exactly these handlers.
        /// </summary>
        private void RegistEvent()
        {
            GoogleIABManager.billingSupportedEvent += billingSupportedEvent;
            GoogleIABManager.billingNotSupportedEvent += billingNotSupportedEvent;
            GoogleIABManager.queryInventorySucceededEvent += queryInventorySucceededEvent;
            GoogleIABManager.queryInventoryFailedEvent += queryInventoryFailedEvent;
            GoogleIABManager.purchaseCompleteAwaitingVerificationEvent += purchaseCompleteAwaitingVerificationEvent;
            GoogleIABManager.purchaseSucceededEvent += purchaseSucceededEvent;
            GoogleIABManager.purchaseFailedEvent += purchaseFailedEvent;
            GoogleIABManager.consumePurchaseSucceededEvent += consumePurchaseSucceededEvent;
            GoogleIABManager.consumePurchaseFailedEvent += consumePurchaseFailedEvent;
        }

        private void UnRegistEvent()
        {
            GoogleIABManager.billingSupportedEvent -= billingSupportedEvent;
            GoogleIABManager.billingNotSupportedEvent -= billingNotSupportedEvent;
            GoogleIABManager.queryInventorySucceededEvent -= queryInventorySucceededEvent;
            GoogleIABManager.queryInventoryFailedEvent -= queryInventoryFailedEvent;
            GoogleIABManager.purchaseCompleteAwaitingVerificationEvent -= purchaseCompleteAwaitingVerificationEvent;
            GoogleIABManager.purchaseSucceededEvent -= purchaseSucceededEvent;
            GoogleIABManager.purchaseFailedEvent -= purchaseFailedEvent;
            GoogleIABManager.consumePurchaseSucceededEvent -= consumePurchaseSucceededEvent;
            GoogleIABManager.consumePurchaseFailedEvent -= consumePurchaseFailedEvent;
        }

        #region google event
        void billingSupportedEvent()
        {
            paymentStatus = paymentStatusEnum.Inited;
        }

        void billingNotSupportedEvent(string error)
        {
            paymentStatus = paymentStatusEnum.NotSupport;
        }

        /// <summary>
        /// Unseen skus are added first, then the query callback receives every known model, not
        /// only this query's, and finally each owned purchase is replayed as a success so that
        /// unconsumed purchases go back to the server check.
        /// </summary>
        void queryInventorySucceededEvent(List<GooglePurchase> purchases, List<GoogleSkuInfo> skus)
        {
            Debug.Log(string.Format("queryInventorySucceededEvent. total purchases: {0}, total skus: {1}", purchases.Count, skus.Count));
            Prime31.Utils.logObject(purchases);
            Prime31.Utils.logObject(skus);

            //save the models to dic
            foreach (var sDetail in skus)
            {
                if (!models.ContainsKey(sDetail.productId))
                {
                    models.Add(sDetail.productId, (new PaymentModel(sDetail)));
                }
            }

            if (queryProductInfoSuccess != null)
            {
                var producInfos = new PaymentModel[models.Values.Count];
                models.Values.CopyTo(producInfos, 0);
                var list = new List<PaymentModel>();
                list.AddRange(producInfos);
                queryProductInfoSuccess(list);
            }

            //handler first move the payment
            foreach (var purchase in purchases)
            {
                purchaseSucceededEvent(purchase);
            }
        }

        void queryInventoryFailedEvent(string error)
        {
           
        }

        void purchaseCompleteAwaitingVerificationEvent(string purchaseData, string signature)
        {

            Debug.Log("purchaseCompleteAwaitingVerificationEvent. purchaseData: " + purchaseData + ", signature: " + signature);
        }

        /// <summary>
        /// The product must already be in models when a callback is set, since the indexer is used
        /// without a check; the first purchase stored per productId is kept.
        /// </summary>
        void purchaseSucceededEvent(GooglePurchase purchase)
        {
            Debug.Log("purchaseSucceededEvent: " + purchase);
            // the modul can add the pending product. should be run before call back
            if (!pendingPayments.ContainsKey(purchase.productId))
            {
                pendingPayments.Add(purchase.productId, purchase);
            }
            // run call back to client send the products to check receipt server
            if (startPaySuccess != null)
            {
                // The purchase data JSON is stored as the token, which CommonChargeVerifyRequest
                // sends base64-encoded.
                models[purchase.productId].signature = purchase.signature;
                models[purchase.productId].purchaseToken = purchase.ToDataJson();
                startPaySuccess(models[purchase.productId]);
            }
           
            // Reset to Inited even when no callback is set.
            paymentStatus = paymentStatusEnum.Inited;
        }

        void purchaseFailedEvent(string error)
        {
            paymentProcessFail("purchaseFailedEvent: " + error);
            paymentStatus = paymentStatusEnum.Inited;

        }

        /// <summary>
        /// After removing the consumed purchase, any remaining pending purchase is replayed.
        /// </summary>
        void consumePurchaseSucceededEvent(GooglePurchase purchase)
        {
            Debug.Log("consumePurchaseSucceededEvent: " + purchase);
            pendingPayments.Remove(purchase.productId);
            if (pendingPayments.Count > 0)
                CheckPendingPayment();
        }

        void consumePurchaseFailedEvent(string error)
        {
          
        }
        #endregion

        #region Delegate
        /// <summary>
        /// product config load call back
        /// </summary>
        /// <param name="paymentModels">Payment models.</param>
        public delegate void PaymentQuerySuccess(List<PaymentModel> paymentModels);

        /// <summary>
        /// payment verification success
        /// </summary>
        /// <param name="successModels">Success models.</param>
        public delegate void PaymentPaySuccess(PaymentModel successModels);
        /// <summary>
        /// Cases the payment error.
        /// </summary>
        /// <param name="error">Error.</param>
        public delegate void PaymentProcessFail(string error);

       /// <summary>
       /// NotSupport is first, so it is the value before any billing event.
       /// </summary>
       public enum paymentStatusEnum
        {
            NotSupport,
            Inited,
            Processing
        }
        #endregion
    }
}
