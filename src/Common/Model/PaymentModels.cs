/*
 * Plain field holders for a purchase's platform, device, currency, price and signed receipt data,
 * and for a product ID with an int flag.
 */
namespace Game.Common.Model
{
    public class PaymentModels
    {
        public int platform;
        public string Device_ID;
        public string UUID;
        public string currency;
        public float price;
        public string signed_data;
        public string signature;
        public string receipt;
    }
    
    public class ProductModel
    {
        public string productID;
        public int jp_account;
    }
}
