/*
 * Carries one store product's display data and, after a purchase, its token and signature for
 * server verification. The SKU-only constructor is used for query results, and
 * purchaseSucceededEvent fills in the token and signature later.
 */
using System;
using System.Text;

namespace SDKTool.Payment
{
	public class PaymentModel
	{
		public string productID = string.Empty;

		public string title = string.Empty;

		public string description = string.Empty;

		public string formatePrice = string.Empty;

		public int price;

		public string currency = string.Empty;

		public string Receipt = string.Empty;

		public string purchaseToken = string.Empty;

		public string signature = string.Empty;

		public string transactionIdentifier = string.Empty;

		public PaymentModel()
		{
		}

		public PaymentModel(GoogleSkuInfo sku, GooglePurchase purchase)
		{
			this.productID = sku.productId;
			this.title = sku.title;
			this.description = sku.description;
			// Micros are millionths and integer division truncates: 1990000 gives 1, 120000000
			// gives 120.
			this.price = (int)(sku.priceAmountMicros / 1000000L);
			this.formatePrice = sku.price;
			this.purchaseToken = purchase.originalJson;
			this.signature = purchase.signature;
			this.currency = sku.priceCurrencyCode;
		}

		public PaymentModel(GoogleSkuInfo sku)
		{
			this.productID = sku.productId;
			this.title = sku.title;
			this.description = sku.description;
			this.price = (int)(sku.priceAmountMicros / 1000000L);
			this.formatePrice = sku.price;
			this.currency = sku.priceCurrencyCode;
		}

		/// <summary>
		/// Base64 of the token's UTF-8 bytes.
		/// </summary>
		public string GetBase64PurchaseToken()
		{
			byte[] bytes = Encoding.UTF8.GetBytes(this.purchaseToken);
			return Convert.ToBase64String(bytes);
		}
	}
}
