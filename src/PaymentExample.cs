using UnityEngine;
using Game.Common.Payment;

using Game.Common.Model;
using System.Collections.Generic;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Game.Common.CommonConstants;
using Game.Common.Payment.CheckLogic;

/// <summary>
/// Sample wiring of a buy button to PaymentManager.
/// </summary>
public class PaymentExample : MonoBehaviour
{
    PaymentManager paymentManager;
    public Button purches;
    ConstantsManager constantsManager = ConstantsManager.GetInstance();

    void Start()
    {
        //这里就是创建一个Button，然后添加购买的监听，
        purches.onClick.AddListener(PurchesClick);
        Init();
    }

    public void Init()
    {

    }

    /// <summary>
    /// Call Back of purchase  . test Use 
    /// </summary>
    public void PurchesClick()
    {
        var productModel = new ProductModel();
        // paymentManager has to be assigned before a click reaches this.
        paymentManager.StartPay(productModel.productID);
    }

    /// <summary>
    /// Call Back of api return
    /// </summary>
    /// <param name="error">Error.</param>
    public void AgeCheckErrorHandler(string error)
    {
        Debug.Log("age check api return false!");

    }

    /// <summary>
    /// call back of Purchese ID List got
    /// </summary>
    /// <returns>The products identifier handler.</returns>
    public string[] FetchProductsIDHandler()
    {
        Debug.Log("read the products form csv");
        // Returns no product ids, so this handler leads to no product query.
        return new string[] { };
    }

    

    /// <summary>
    /// Fetches the product list handler.
    /// </summary>
    /// <param name="paymentModels">Payment models.</param>
    public void FetchProductListHandler(List<PaymentModel> paymentModels)
    {
        Debug.Log("read the return products list from the third party");
    }


}
