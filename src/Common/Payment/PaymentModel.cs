using System;

namespace Game.Common.Payment
{
	#if UNITY_ANDROID
	public class PaymentModel
	{
		public string productID = string.Empty;
		public string title = string.Empty;
		public string description = string.Empty;
		public int price;
		public string formatePrice = string.Empty;
		public string currency = string.Empty;
		public string Receipt = string.Empty;
		public string transactionIdentifier = string.Empty;
		public string purchaseToken = string.Empty;
		public string signature = string.Empty;
		public string orderId;
		
		public PaymentModel(){}

		public PaymentModel (GoogleSkuInfo sku, GooglePurchase purchase) {
			productID = sku.productId;
			title = sku.title;
			description = sku.description;
			price = (int)(sku.priceAmountMicros / 1000000);
			formatePrice = sku.price;
			purchaseToken = purchase.originalJson;
			signature = purchase.signature;
			currency = sku.priceCurrencyCode;
            orderId = purchase.orderId;
		}
		
		public PaymentModel (GoogleSkuInfo sku) {
			productID = sku.productId;
			title = sku.title;
			description = sku.description;
			price = (int)(sku.priceAmountMicros / 1000000);
			formatePrice = sku.price;
			currency = sku.priceCurrencyCode;
		}

		public string GetBase64PurchaseToken () {
						byte[] buffer = System.Text.Encoding.UTF8.GetBytes (purchaseToken);
						return System.Convert.ToBase64String (buffer);
		}

	}
	#endif
}
