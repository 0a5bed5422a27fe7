/*
 * Drives the store screen that Screens.BuildStore makes from item keys. Each test clicks a row's
 * buy button by sending it OnClick. It then checks what WJUtils records, how often the static
 * OnStorePurchasedCallback fires and how the rows look. With the default billing a purchase fails.
 * PaidBilling swaps in a store that answers paid and puts the old billing back on Dispose. The
 * static event is always unsubscribed in a finally block so a failing test leaves no handler for
 * later tests.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class StoreTests : StandInTest
{
    /// <summary>
    /// xUnit makes a new class instance for each test, so this count starts at zero every time.
    /// </summary>
    int mPurchasedEvents;
    void CountPurchased() { mPurchasedEvents++; }

    static void ClickBuy(Store store, string key)
    {
        // The button is a child named buy under the row named after the item key.
        store.gameObject.FindGameObjectByName(key).FindGameObjectByName("buy").SendMessage("OnClick");
    }

    [Fact]
    public void AnUnpaidPurchaseRecordsNothing()
    {
        Store store = Screens.BuildStore("CarWash");
        string iapId = StoreTemplate.Tem("CarWash").IapId;
        Store.OnStorePurchasedCallback += CountPurchased;
        try
        {
            ClickBuy(store, "CarWash");
        }
        finally { Store.OnStorePurchasedCallback -= CountPurchased; }

        // With the default billing the plugin logs a failed result, and nothing is recorded.
        Assert.Contains("InAppPurchaseResult(" + iapId + ", failed)", WJPlugin.Calls);
        Assert.False(WJUtils.IsInAppPurchased(iapId));
        Assert.Equal(0, mPurchasedEvents);
    }

    [Fact]
    public void APaidPurchaseRecordsTheIdRaisesThePurchasedEventAndShowsTheRowBought()
    {
        Store store = Screens.BuildStore("CarWash", "Diaper");
        GameObject row = store.gameObject.FindGameObjectByName("CarWash");
        Store.OnStorePurchasedCallback += CountPurchased;
        try
        {
            // PaidBilling is in place only for the click; leaving the using block restores the
            // previous billing.
            using (new PaidBilling())
                ClickBuy(store, "CarWash");
        }
        finally { Store.OnStorePurchasedCallback -= CountPurchased; }

        Assert.True(WJUtils.IsInAppPurchased(StoreTemplate.Tem("CarWash").IapId));
        Assert.False(WJUtils.IsInAppPurchased(StoreTemplate.Tem("Diaper").IapId));
        Assert.Equal(1, mPurchasedEvents);

        // The row's Purchased and buy objects are checked only after one frame has run.
        UnityStandIn.Frame();
        Assert.True(row.FindGameObjectByName("Purchased").activeSelf);
        Assert.False(row.FindGameObjectByName("buy").activeSelf);

        // One item bought leaves the store open.
        UnityStandIn.Advance(3f);
        Assert.True(store != null && store.gameObject.activeSelf);
        Assert.Empty(UnityStandIn.Exceptions);
    }

    [Fact]
    public void BuyingEverythingClosesTheStoreTwoSecondsLater()
    {
        new GameObject("PBase");
        Store store = Screens.BuildStore("GetAll", "CarWash");
        using (new PaidBilling())
            ClickBuy(store, "GetAll");
        Assert.True(Common.IsInAppPurchased());

        // The store is still open at 1.9 s and gone at 2.9 s, so it closes between the two, about
        // two seconds after the purchase.
        UnityStandIn.Advance(1.9f);
        Assert.True(store != null && store.gameObject.activeSelf);
        UnityStandIn.Advance(1f);
        Assert.True(store == null);
        Assert.Empty(UnityStandIn.Exceptions);
    }

    [Fact]
    public void ARestoreRefreshesTheStoreOnlyWhenItRestoredSomething()
    {
        Store store = Screens.BuildStore("CarWash");
        Store.OnStorePurchasedCallback += CountPurchased;
        try
        {
            // With RESTORE_TAG, the test expects CarWash's IAP id as the second argument to raise
            // no purchased event, and the value R to raise exactly one.
            store.OnNotifyIapCallback(Store.RESTORE_TAG, StoreTemplate.Tem("CarWash").IapId);
            Assert.Equal(0, mPurchasedEvents);
            store.OnNotifyIapCallback(Store.RESTORE_TAG, "R");
            Assert.Equal(1, mPurchasedEvents);
        }
        finally { Store.OnStorePurchasedCallback -= CountPurchased; }
    }

    [Fact]
    public void AfterItsFirstFrameTheStoreShowsTheBoughtRowBoughtAndTheOthersPricedAndBuyable()
    {
        // The purchase is recorded before the store is built, so the rows are checked without a
        // Frame call.
        WJUtils.SetInAppPurchased(StoreTemplate.Tem("CarWash").IapId, true);
        Store store = Screens.BuildStore("CarWash", "Diaper");

        GameObject bought = store.gameObject.FindGameObjectByName("CarWash");
        Assert.True(bought.FindGameObjectByName("Purchased").activeSelf);
        Assert.False(bought.FindGameObjectByName("buy").activeSelf);
        GameObject other = store.gameObject.FindGameObjectByName("Diaper");
        Assert.False(other.FindGameObjectByName("Purchased").activeSelf);
        Assert.True(other.FindGameObjectByName("buy").activeSelf);
        // The price label must match what Common reports for the Diaper IAP id.
        Assert.Equal(Common.GetProductPriceByIapId(StoreTemplate.Tem("Diaper").IapId), other.FindComponent<UILabel>("Price").text);
        Assert.Equal(StoreTemplate.Tem("Diaper").Icon, other.FindComponent<UISprite>("icon").spriteName);
    }
}
