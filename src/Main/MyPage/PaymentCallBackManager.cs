/*
 * Handles store purchases for the payment manager: MyPage assigns these methods as its product
 * fetch, result and error callbacks. A result with code "OK" has its JSON parsed, and
 * receipt_status then chooses the next step: full completion with player, coin and tracking
 * updates, a repeat request, or a consume only.
 */
using System.Collections.Generic;
using LitJson;
using Game.Common.Api.Model;
using Game.Common.Data;
using Game.Common.GlobalData;
using Game.Common.MasterEntities;
using Game.Common.Payment;
using Game.Common.Scene;
using UnityEngine;

namespace Game.Main.MyPage
{
    public class PaymentCallBackManager : MonoBehaviour
    {
        public string[] FetchProductsIDHandler()
        {
            // Takes product ids from master products in group 1 for "android", keeping their
            // order. An empty list yields an empty array.
            List<MProduct> products = MasterData.GetProductByGroupAndPlatform(1, "android");
            string[] productsIDs = new string[products.Count];
            for (int i = 0; i < products.Count; i++)
            {
                productsIDs[i] = products[i].product_id;
            }

            return productsIDs;
        }

        /// <summary>
        /// Codes other than "OK" do nothing. Status 1 resets the request time, consumes the
        /// purchase, stores the returned player and sets the header coins to coin plus free_coin
        /// (100 and 30 show 130). Statuses 2 and 3 only retry or only consume, and other values are
        /// ignored. The token read first is used by the KPI pay call.
        /// </summary>
        public void ChargeResultCallBack(string code, string obj, PaymentModel productModel)
        {
            string playerBase64Receipt = productModel.GetBase64PurchaseToken();
            if (code == "OK")
            {
                BELResponse packageData = JsonMapper.ToObject<BELResponse>(obj);
                if (packageData.API_INFO.receipt_status == 1)
                {
                    PaymentManager.currentRequestTime = 0;
                    PaymentManager.GetInstance(null).ConsumePaymentAfterServer(productModel.productID);
                    PlayerDataSetter.SetPlayer(packageData.UPDATE_INFO.player);
                    SceneConstant.sceneContainer.header.SetCoinNum(packageData.UPDATE_INFO.player.coin + packageData.UPDATE_INFO.player.free_coin);
                    FoxSend(productModel);
                    KPICustomManager.GetInstance(null).pay(playerBase64Receipt, productModel.price.ToString());
                }
                else if (packageData.API_INFO.receipt_status == 2)
                {
                    PaymentManager.GetInstance(null).ChargeRepeatRequest();
                }
                else if (packageData.API_INFO.receipt_status == 3)
                {
                    PaymentManager.GetInstance(null).ConsumePaymentAfterServer(productModel.productID);
                }
            }
            else
            {
            }
        }

        /// <summary>
        /// Every check error, whatever its text, triggers a repeat request.
        /// </summary>
        public void ChargeCheckErrorCallBack(string error)
        {
            PaymentManager.GetInstance(null).ChargeRepeatRequest();
        }

        /// <summary>
        /// A null model sends nothing. Otherwise it adds sku, price and currency parameters, sends
        /// an LTV event with a fixed id, and sends a purchase event with a quantity of 1.
        /// </summary>
        private void FoxSend(PaymentModel paymentModel)
        {
            if (paymentModel == null)
            {
                return;
            }

            FoxPlugin.addParameter("_sku", paymentModel.productID);
            FoxPlugin.addParameter("_price", paymentModel.price.ToString());
            FoxPlugin.addParameter("currency", paymentModel.currency);
            FoxPlugin.sendLtv(6187);
            FoxPlugin.sendEventPurchase(paymentModel.productID, string.Empty, string.Empty, paymentModel.orderId,
                                paymentModel.productID, paymentModel.title, paymentModel.price, 1, paymentModel.currency);
        }
    }
}
