// Stand-in for the FOX install and LTV tracking plug-in (FoxPlugin, ConversionData): nothing is
// tracked or sent; each call only writes a log line.
using UnityEngine;

public class FoxPlugin : MonoBehaviour
{
    public ConversionData conversionData;

    public static void sendStartSession()
    {
        Debug.Log("FoxPlugin: sendStartSession");
    }

    public static void registerForRemoteNotifications(string senderId)
    {
        Debug.Log("FoxPlugin: registerForRemoteNotifications " + senderId);
    }

    public static void sendLtv(int cvId)
    {
        Debug.Log("FoxPlugin: sendLtv " + cvId);
    }

    public static void addParameter(string name, string value)
    {
        Debug.Log("FoxPlugin: addParameter " + name + "=" + value);
    }

    public static void sendEventPurchase(string eventName, string action, string label, string orderId, string sku, string itemName, double price, int quantity, string currency)
    {
        Debug.Log("FoxPlugin: sendEventPurchase " + eventName + " order=" + orderId + " sku=" + sku + " item=" + itemName + " price=" + price + " x" + quantity + " " + currency);
    }
}

public class ConversionData
{
    public readonly string urlScheme;

    public ConversionData(string urlScheme)
    {
        this.urlScheme = urlScheme;
        Debug.Log("FoxPlugin: ConversionData " + urlScheme);
    }
}
