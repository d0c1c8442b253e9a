// Stand-in for the Google in-app billing plug-in (GoogleIAB calls, GoogleIABManager events). It
// answers as a device where nothing is paid: billing is supported, the inventory is empty, every
// purchase fails and every consume fails. Only a test's own call (TestPaysNext) makes the store know
// a product and answer its next purchase as paid: a purchase signed with the store's key, owned
// (listed by queryInventory) until it is consumed. Each answer comes on a later frame, never inside the call.
// As the store keeps them across starts of the app, the products it knows, the owned purchases and the
// order counter are kept in GoogleIAB.json in the data folder (Application.persistentDataPath), read on first use.
using System;
using System.Collections.Generic;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using System.Text.Json;
using UnityEngine;

public static class GoogleIAB
{
    // The signing key the game-server stand-in checks a receipt's signature with.
    const string StoreKey = "google-billing-stand-in";

    sealed class Kept
    {
        public int orders { get; set; }
        public Dictionary<string, GoogleSkuInfo> known { get; set; } = new Dictionary<string, GoogleSkuInfo>();
        public List<GooglePurchase> owned { get; set; } = new List<GooglePurchase>();
    }

    static bool logging;
    static Kept kept;
    static readonly HashSet<string> paidNext = new HashSet<string>();

    static string KeptPath
    {
        get { return Path.Combine(Application.persistentDataPath, "GoogleIAB.json"); }
    }

    static Kept Store
    {
        get
        {
            if (kept == null)
            {
                kept = File.Exists(KeptPath) ? JsonSerializer.Deserialize<Kept>(File.ReadAllText(KeptPath)) : new Kept();
            }
            return kept;
        }
    }

    static void Save()
    {
        File.WriteAllText(KeptPath, JsonSerializer.Serialize(Store));
    }

    // Test only: the store knows this product at this price (yen), and answers its next purchase as paid.
    public static void TestPaysNext(string sku, int priceYen)
    {
        Store.known[sku] = new GoogleSkuInfo { productId = sku, title = sku, description = sku, price = "¥" + priceYen, priceCurrencyCode = "JPY", priceAmountMicros = priceYen * 1000000L };
        Save();
        paidNext.Add(sku);
    }

    public static void enableLogging(bool shouldEnable)
    {
        logging = shouldEnable;
    }

    public static void setAutoVerifySignatures(bool shouldVerify)
    {
        Log("setAutoVerifySignatures " + shouldVerify);
    }

    public static void init(string publicKey)
    {
        Log("init");
        GoogleIABManager.Post(GoogleIABManager.RaiseBillingSupported);
    }

    public static void queryInventory(string[] skus)
    {
        Log("queryInventory " + string.Join(",", skus ?? new string[0]));
        List<GoogleSkuInfo> details = new List<GoogleSkuInfo>();
        foreach (string sku in skus ?? new string[0])
        {
            if (Store.known.ContainsKey(sku))
            {
                details.Add(Store.known[sku]);
            }
        }
        List<GooglePurchase> purchases = new List<GooglePurchase>(Store.owned);
        GoogleIABManager.Post(() => GoogleIABManager.RaiseQueryInventorySucceeded(purchases, details));
    }

    public static void purchaseProduct(string sku)
    {
        Log("purchaseProduct " + sku);
        if (!paidNext.Remove(sku))
        {
            GoogleIABManager.Post(() => GoogleIABManager.RaisePurchaseFailed("purchase of " + sku + " failed: User canceled (response: 1)"));
            return;
        }
        string orderId = "GPA.0000-" + (++Store.orders);
        string originalJson = JsonSerializer.Serialize(new Dictionary<string, object>
        {
            { "orderId", orderId },
            { "productId", sku },
            { "purchaseTime", DateTimeOffset.UtcNow.ToUnixTimeMilliseconds() }
        });
        GooglePurchase purchase = new GooglePurchase { orderId = orderId, productId = sku, originalJson = originalJson, signature = Sign(originalJson) };
        Store.owned.Add(purchase);
        Save();
        GoogleIABManager.Post(() => GoogleIABManager.RaisePurchaseSucceeded(purchase));
    }

    public static void consumeProduct(string sku)
    {
        Log("consumeProduct " + sku);
        GooglePurchase purchase = Store.owned.Find(p => p.productId == sku);
        if (purchase == null)
        {
            GoogleIABManager.Post(() => GoogleIABManager.RaiseConsumePurchaseFailed("consume of " + sku + " failed: Item not owned (response: 8)"));
            return;
        }
        Store.owned.Remove(purchase);
        Save();
        GoogleIABManager.Post(() => GoogleIABManager.RaiseConsumePurchaseSucceeded(purchase));
    }

    static string Sign(string originalJson)
    {
        using (SHA256 sha = SHA256.Create())
        {
            return Convert.ToBase64String(sha.ComputeHash(Encoding.UTF8.GetBytes(StoreKey + originalJson)));
        }
    }

    static void Log(string message)
    {
        if (logging)
        {
            Debug.Log("GoogleIAB: " + message);
        }
    }
}

// Holds the plug-in's events and fires the queued answers from a hidden MonoBehaviour on a
// DontDestroyOnLoad GameObject (made on first use, and again if it was destroyed).
public class GoogleIABManager : MonoBehaviour
{
    public static event Action billingSupportedEvent;
    public static event Action<List<GooglePurchase>, List<GoogleSkuInfo>> queryInventorySucceededEvent;
    public static event Action<string> purchaseFailedEvent;
    public static event Action<string> consumePurchaseFailedEvent;
    public static event Action<GooglePurchase> purchaseSucceededEvent;
    public static event Action<GooglePurchase> consumePurchaseSucceededEvent;

    // Never raised: billing is supported, the inventory query never fails, and a paid purchase is answered by purchaseSucceededEvent alone.
#pragma warning disable CS0067
    public static event Action<string> billingNotSupportedEvent;
    public static event Action<string> queryInventoryFailedEvent;
    public static event Action<string, string> purchaseCompleteAwaitingVerificationEvent;
#pragma warning restore CS0067

    static GoogleIABManager instance;
    static readonly List<KeyValuePair<int, Action>> pending = new List<KeyValuePair<int, Action>>();

    // Queues an answer for the next frame.
    internal static void Post(Action answer)
    {
        if (instance == null)
        {
            GameObject go = new GameObject("GoogleIABManager");
            DontDestroyOnLoad(go);
            instance = go.AddComponent<GoogleIABManager>();
            // Answers left from before the old object was destroyed belong to a world that is gone.
            pending.Clear();
        }
        // Posted between frames (by a test), it belongs to the frame just run.
        int frame = EngineHost.InFrame ? Time.frameCount : Time.frameCount - 1;
        pending.Add(new KeyValuePair<int, Action>(frame, answer));
    }

    internal static void RaiseBillingSupported()
    {
        if (billingSupportedEvent != null)
        {
            billingSupportedEvent();
        }
    }

    internal static void RaiseQueryInventorySucceeded(List<GooglePurchase> purchases, List<GoogleSkuInfo> skus)
    {
        if (queryInventorySucceededEvent != null)
        {
            queryInventorySucceededEvent(purchases, skus);
        }
    }

    internal static void RaisePurchaseFailed(string error)
    {
        if (purchaseFailedEvent != null)
        {
            purchaseFailedEvent(error);
        }
    }

    internal static void RaisePurchaseSucceeded(GooglePurchase purchase)
    {
        if (purchaseSucceededEvent != null)
        {
            purchaseSucceededEvent(purchase);
        }
    }

    internal static void RaiseConsumePurchaseSucceeded(GooglePurchase purchase)
    {
        if (consumePurchaseSucceededEvent != null)
        {
            consumePurchaseSucceededEvent(purchase);
        }
    }

    internal static void RaiseConsumePurchaseFailed(string error)
    {
        if (consumePurchaseFailedEvent != null)
        {
            consumePurchaseFailedEvent(error);
        }
    }

    void Update()
    {
        int frame = Time.frameCount;
        List<KeyValuePair<int, Action>> due = pending.FindAll(p => p.Key < frame);
        pending.RemoveAll(p => p.Key < frame);
        foreach (var answer in due)
        {
            try
            {
                answer.Value();
            }
            catch (Exception e)
            {
                EngineHost.ReportException(e);
            }
        }
    }
}
