// Stand-in for the Google in-app billing plug-in (GoogleIAB calls, GoogleIABManager events). It
// answers as a device where nothing is paid: billing is supported, the inventory is empty, every
// purchase fails and every consume fails. Each answer comes on a later frame, never inside the call.
using System;
using System.Collections.Generic;
using UnityEngine;

public static class GoogleIAB
{
    static bool logging;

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
        GoogleIABManager.Post(() => GoogleIABManager.RaiseQueryInventorySucceeded(new List<GooglePurchase>(), new List<GoogleSkuInfo>()));
    }

    public static void purchaseProduct(string sku)
    {
        Log("purchaseProduct " + sku);
        GoogleIABManager.Post(() => GoogleIABManager.RaisePurchaseFailed("purchase of " + sku + " failed: User canceled (response: 1)"));
    }

    public static void consumeProduct(string sku)
    {
        Log("consumeProduct " + sku);
        GoogleIABManager.Post(() => GoogleIABManager.RaiseConsumePurchaseFailed("consume of " + sku + " failed: Item not owned (response: 8)"));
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

    // Never raised: billing is supported, and nothing is ever paid or consumed.
#pragma warning disable CS0067
    public static event Action<string> billingNotSupportedEvent;
    public static event Action<string> queryInventoryFailedEvent;
    public static event Action<string, string> purchaseCompleteAwaitingVerificationEvent;
    public static event Action<GooglePurchase> purchaseSucceededEvent;
    public static event Action<GooglePurchase> consumePurchaseSucceededEvent;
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
