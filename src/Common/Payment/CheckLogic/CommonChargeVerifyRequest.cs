/*
 * Sends a completed purchase to the game server for verification. It builds a JSON body of
 * currency, price, base64 purchase token and signature, and posts it as a coroutine to SERVER_IP
 * plus CHARGE_VERIFY_API. The response is forwarded together with the purchased product to
 * ChargeResultCallBack.
 */
using UnityEngine;
using Game.Common.Model;
using Game.Common.Payment;
using Game.Common.CommonConstants;
using Game.Common.Request;
using LitJson;

namespace Game.Common.Payment.CheckLogic
{
    public class CommonChargeVerifyRequest : MonoBehaviour
    {
        /// <summary>
        /// paymentModels is the configured payment 
        /// </summary>
        private PaymentModels container;
        private ConstantsManager constantsManager;
        public PaymentManager.ChargeResultDelegate ChargeResultCallBack;
        /// <summary>
        /// Kept so the response can be paired with its purchase; a second request before the first
        /// answers replaces it.
        /// </summary>
        private PaymentModel product;

        public void ChargeVerifyRequest(PaymentModel paymentModel)
        {
            product = paymentModel;
            var body = new JsonData();
            constantsManager = ConstantsManager.GetInstance();

            body["currency"] = paymentModel.currency;
            body["price"] = paymentModel.price;
            body["signed_data"] = paymentModel.GetBase64PurchaseToken();
            body["signature"] = paymentModel.signature;

            string ChargeVerifyRequestUrl = constantsManager.SERVER_IP + constantsManager.CHARGE_VERIFY_API;
            string paramsData = body.ToJson();
            StartCoroutine(HttpRequest.Post(ChargeVerifyRequestUrl, paramsData, HttpResponse));
        }

        /// <summary>
        /// The response is dropped when no callback is set.
        /// </summary>
        public void HttpResponse(string status, string contents)
        {
            if (ChargeResultCallBack != null)
            {
                ChargeResultCallBack(status, contents, product);
            }
        }



    }
}
