using Game.Common.Payment;
using UnityEngine;

/// <summary>
/// A MonoBehaviour that drives PaymentCommon by hand: Start initializes it for one product id, and
/// two public handlers, StartPayClick and ConsumePaymentClick, begin a payment and consume one.
/// </summary>
public class TestGUI : MonoBehaviour {

    /// <summary>
    /// Stays null until the first callback passed to Init delivers a PaymentModel.
    /// </summary>
    PaymentModel payProduct;
    string productID = "YOUR_PRODUCT_ID";

    void Start () {
        // The three lambdas store a received PaymentModel, log an error, and log the productID and
        // price of each model in a returned collection.
        PaymentCommon.Instance().Init(new[]{productID},
            pid => { payProduct = pid; }, error => { Debug.Log(error); },
            paymentModels => {
                foreach (var paymentModel in paymentModels)
                {
                    Debug.Log(paymentModel.productID);
                    Debug.Log(paymentModel.price);
                }
            });
    }
	
	void Update () {
        
    }

    public void StartPayClick()
    {
        // Passes the same productID given to Init, with a count of 1.
        PaymentCommon.Instance().StartPay(productID, 1);
    }

    public void ConsumePaymentClick()
    {
        // If payProduct is still null because that callback has not fired, this line throws a
        // NullReferenceException.
        Debug.Log(payProduct.productID);
        PaymentCommon.Instance().ConsumePaymentAfterServer(payProduct.productID);
    }
}
