/*
 * Acts as a single entry point over PaymentCommon. GetInstance creates a "Payment Manager" object,
 * optionally parented, and attaches PaymentCommon to it. Init passes productsID to PaymentCommon
 * with three callbacks: a purchased product is stored in payProduct and verified through
 * CommonChargeVerifyRequest, product lists go to FetchProductListHandler, and failures are only
 * logged. ChargeRepeatRequest resends the verification until the static counter passes
 * maxRequestTime.
 */
using UnityEngine;
using LitJson;
using Game.Common.Request;
using Game.Common.Payment.CheckLogic;
using Game.Common.CommonConstants;
using System.Collections.Generic;

namespace Game.Common.Payment
{
    public class PaymentManager : MonoBehaviour
    {
        public PaymentFetchProductsIDDelegate FetchProductsIDHandler;
        public ChargeCheckErrorDelegate ChargeCheckErrorCallBack;
        public ChargeResultDelegate ChargeResultCallBack;
        public FetchProductListDelegate FetchProductListHandler;
        static PaymentManager _instance;
        PaymentModel payProduct;
        /// <summary>
        /// Static and only incremented in this class, so the retry limit counts attempts across all
        /// products.
        /// </summary>
        public static int currentRequestTime;
        //设置请求的最大次数
        static int maxRequestTime =5;

        /// <summary>
        /// The products I d. Note: This could be get before purchase
        /// </summary>
        public  string []productsID;

        /// <summary>
        /// A configured value of 0 keeps the default of 5; GetInstance builds a new child object
        /// instead of reusing this component when no instance exists yet.
        /// </summary>
        public void Start()
        {
            // read from the json file
            maxRequestTime = ConstantsManager.GetInstance().maxRequestTime == 0 ? maxRequestTime : ConstantsManager.GetInstance().maxRequestTime;
            GetInstance(this.gameObject);
        }

        /// <summary>
        /// Gets the instance.
        /// </summary>
        /// <returns>The instance.</returns>
        /// <param name="parent">Parent.</param>
        public static PaymentManager GetInstance(GameObject parent = null)
        {
            // Created once; parent has an effect only on the first call.
            if (null == _instance)
            {
                GameObject go = new GameObject();
                go.name = "Payment Manager";
                _instance = go.AddComponent<PaymentManager>();
                
                if (null != parent)
                {
                    _instance.gameObject.transform.SetParent(parent.gameObject.transform);
                }
                PaymentCommon.Instance(_instance.gameObject);
            }

            return _instance;
        }

        public void Init()
        {
            // Nothing happens until productsID has been set.
            if (productsID == null)
            {
                return;
            }

            PaymentCommon.Instance().Init(productsID, (PaymentModel paymentModel) =>
            {
                payProduct = paymentModel;
                ChargeRequest();
            },
                (string error) =>
                {
                    Debug.Log("purches the coin is not success . . . " + error);
                },
                (List<PaymentModel> paymentModels) =>
                {

                    if (FetchProductListHandler != null)
                    {
                        FetchProductListHandler(paymentModels);
                    }
                });
        }

        public void StartPay(string productID)
        {
            PaymentCommon.Instance().StartPay(productID);
        }

        public void CheckPendingPayment()
        {
            PaymentCommon.Instance().CheckPendingPayment();
        }

        public void ConsumePaymentAfterServer(string productID)
        {
            PaymentCommon.Instance().ConsumePaymentAfterServer(productID);
        }

        /// <summary>
        /// Reuses the verifier component or adds one, and copies the current ChargeResultCallBack
        /// onto it on every call before sending payProduct.
        /// </summary>
        public void ChargeRequest()
        {
            var checker = GetComponent<CommonChargeVerifyRequest>();
            if (checker == null)
            {
                checker = this.gameObject.AddComponent<CommonChargeVerifyRequest>();
            }
            checker.ChargeResultCallBack = ChargeResultCallBack;
            checker.ChargeVerifyRequest(payProduct);
        }
        /// <summary>
        /// 在发送Charge的时候没有回调，由于网络原因的请求错误重复请求
        /// </summary>
        public void ChargeRepeatRequest()
        {
            //设置请求的次数为累加次数
            currentRequestTime++;
            // With the limit at 5, calls one to five resend and the sixth and later only log an
            // error.
            if (currentRequestTime > maxRequestTime)
            {
                Debug.LogError("you have request " + maxRequestTime + " times, but always falure. we have stop request continue!");
                
                return;
            }
            //请求
            ChargeRequest();

        }

        #region delegate
        public delegate string[] PaymentFetchProductsIDDelegate();

        public delegate void ChargeCheckErrorDelegate(string error);

        public delegate void ChargeResultDelegate(string code, string content,PaymentModel productModel);

        public delegate void FetchProductListDelegate(List<PaymentModel> paymentModels);
        #endregion

    }

}
