// Stand-ins for the Google in-app billing plug-in's data types (a purchase, a product's store
// details) and its Prime31.Utils.logObject helper.
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Text;
using System.Text.Json;
using UnityEngine;

public class GooglePurchase
{
    public string orderId { get; set; }
    public string productId { get; set; }
    public string originalJson { get; set; }
    public string signature { get; set; }

    // The purchase as JSON, as the game sends it to its server for checking.
    public string ToDataJson()
    {
        return JsonSerializer.Serialize(new Dictionary<string, string>
        {
            { "orderId", orderId },
            { "productId", productId },
            { "originalJson", originalJson },
            { "signature", signature }
        });
    }
}

public class GoogleSkuInfo
{
    public string productId { get; set; }
    public string title { get; set; }
    public string description { get; set; }
    public string price { get; set; }
    public string priceCurrencyCode { get; set; }
    public long priceAmountMicros { get; set; }
}

namespace Prime31
{
    public static class Utils
    {
        // Logs an object's public properties, or each item's for a list.
        public static void logObject(object obj)
        {
            IEnumerable list = obj as IEnumerable;
            if (list == null || obj is string)
            {
                Debug.Log(Describe(obj));
                return;
            }
            int count = 0;
            foreach (object item in list)
            {
                Debug.Log(Describe(item));
                count++;
            }
            Debug.Log("(" + count + " items)");
        }

        static string Describe(object obj)
        {
            if (obj == null || obj is string)
            {
                return obj == null ? "null" : (string)obj;
            }
            StringBuilder text = new StringBuilder(obj.GetType().Name).Append(" {");
            foreach (PropertyInfo property in obj.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance))
            {
                if (property.GetIndexParameters().Length > 0)
                {
                    continue;
                }
                text.Append(' ').Append(property.Name).Append('=').Append(property.GetValue(obj)).Append(';');
            }
            return text.Append(" }").ToString();
        }
    }
}
