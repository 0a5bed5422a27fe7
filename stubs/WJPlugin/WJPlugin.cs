// Stand-in for WJPlugin, the device platform (billing, ads, notifications, rating, more games,
// sharing, analytics). Billing answers unpaid: a purchase or restore reports failure and the
// product list has no prices. A banner is recorded as shown or hidden; a reward video is ready
// and, played, reports rewarded and then closed. The rest is recorded and printed; nothing is sent.
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>The platform's store. The stand-in's own answers unpaid; only test code puts another in its place.</summary>
public interface IWJBilling
{
    /// <summary>Asks the store to buy iapId; done(true) when it was paid.</summary>
    void Purchase(string iapId, Action<bool> done);
    /// <summary>Asks the store for earlier purchases; done with the ids it restored.</summary>
    void Restore(Action<List<string>> done);
    /// <summary>Product entries: dictionaries with productID, productPrice and productDescription.</summary>
    List<object> Products();
}

public static class WJPlugin
{
    public enum AndroidFuncID
    {
        AFID_SdkStart = 1,
        AFID_ShowChartboost = 2,
    }

    class UnpaidBilling : IWJBilling
    {
        public void Purchase(string iapId, Action<bool> done) { done(false); }
        public void Restore(Action<List<string>> done) { done(new List<string>()); }
        public List<object> Products() { return new List<object>(); }
    }

    public static IWJBilling Billing = new UnpaidBilling();

    /// <summary>Every call handed to the platform, in order, as "Name(arguments)".</summary>
    public static readonly List<string> Calls = new List<string>();
    public static readonly List<string> Notifications = new List<string>();
    public static bool BannerVisible { get; private set; }

    static void Record(string name, params object[] args)
    {
        string call = name + "(" + string.Join(", ", args) + ")";
        Calls.Add(call);
        Debug.Log("[WJPlugin] " + call);
    }

    public static void CallAction(int funcId, string arg) { Record("CallAction", (AndroidFuncID)funcId, arg); }

    public static void InAppPurchase(string iapId, Action<bool> done)
    {
        Record("InAppPurchase", iapId);
        Billing.Purchase(iapId, paid => { Record("InAppPurchaseResult", iapId, paid ? "paid" : "failed"); done(paid); });
    }
    public static void InAppRestore(Action<List<string>> done)
    {
        Record("InAppRestore");
        Billing.Restore(ids => { Record("InAppRestoreResult", ids.Count); done(ids); });
    }
    public static List<object> GetProductInfoList() { return Billing.Products(); }

    public static void ShowBanner(string adId, char size, int x, int y) { Record("ShowBanner", adId, size, x, y); BannerVisible = true; }
    public static void HideBanner() { Record("HideBanner"); BannerVisible = false; }
    /// <summary>The banner's size in pixels for an ads size code; nothing when none is shown.</summary>
    public static Vector2 BannerSize(char size) { return BannerVisible ? new Vector2(Screen.width, 90f) : Vector2.zero; }

    public static void PrepareInterstitial(string adId) { Record("PrepareInterstitial", adId); }
    public static bool IsRewardVideoReady() { return true; }
    /// <summary>Plays the video: it reports rewarded, then closed.</summary>
    public static void PlayRewardVideo(string key, Action<string, int> rewarded, Action<string, int> closed)
    {
        Record("PlayRewardVideo", key);
        rewarded(key, 1);
        closed(key, 1);
    }

    public static void ClearLocalNotifications() { Record("ClearLocalNotifications"); Notifications.Clear(); }
    public static void AddLocalNotification(string text, int days)
    {
        Record("AddLocalNotification", days, text);
        Notifications.Add(text);
    }
    public static void RegisterNotification() { Record("RegisterNotification"); }

    public static void Call(string name, params object[] args) { Record(name, args); }

    public static bool IsMoreGameEnabled() { return true; }
    /// <summary>Shows the more-games dialog: it reports "Show", and as nobody picks a game, "Close".</summary>
    public static void ShowMoreGameDialog(string appId, string defaultUrl, Action<string> events)
    {
        Record("ShowMoreGameDialog", appId, defaultUrl);
        events("Show");
        events("Close");
    }
}
