/*
 * Checks the purchase queries in Common against the store keys in StoreTemplate. Each store key is
 * mapped to its in-app id and marked bought through WJUtils. PaidBilling sets up restored ids and
 * product lists for the length of a using block. Each check then reads lock state, prices,
 * descriptions and the video-unlock flag.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class PurchaseTests : StandInTest
{
    /// <summary>
    /// The ten per-item unlock checks, held as method groups so one test can count how many return
    /// true.
    /// </summary>
    static readonly Func<bool>[] ItemChecks =
    {
        Common.IsWashingMachinePurchased, Common.IsClosetCleanupPurchased, Common.IsCarWashPurchased,
        Common.IsDiaperPurchased, Common.IsLemonSnackPurchased, Common.IsBambooTreatPurchased,
        Common.IsFloorBufferPurchased, Common.IsElephantShowerPurchased, Common.IsVacuumCleanerPurchased,
        Common.IsMilkDrinkPurchased,
    };

    /// <summary>
    /// Maps a store key such as "CarWash" to the in-app id used for buying it.
    /// </summary>
    static string Iap(string key) { return StoreTemplate.Tem(key).IapId; }

    [Fact]
    public void WithNothingBoughtNothingIsUnlocked()
    {
        Assert.All(ItemChecks, check => Assert.False(check()));
        Assert.False(Common.IsInAppPurchased());
    }

    [Fact]
    public void AnItemsOwnIdUnlocksThatItemAlone()
    {
        WJUtils.SetInAppPurchased(Iap("CarWash"), true);

        Assert.True(Common.IsCarWashPurchased());
        // Exactly one of the ten checks is true, so an item's id unlocks no other item.
        Assert.Single(ItemChecks, check => check());
        Assert.False(Common.IsInAppPurchased());
    }

    [Fact]
    public void GetAllUnlocksEveryItem()
    {
        WJUtils.SetInAppPurchased(Iap("GetAll"), true);

        Assert.All(ItemChecks, check => Assert.True(check()));
        Assert.True(Common.IsInAppPurchased());
    }

    [Fact]
    public void EveryItemBoughtOneByOneCountsAsAllPurchasedWithoutNoAds()
    {
        // Every store key except GetAll and NoAds is bought except the first. Then buying the
        // first makes the whole set count as all purchased.
        string[] items = StoreTemplate.Dic().Keys.Where(k => k != "GetAll" && k != "NoAds").ToArray();
        foreach (string key in items.Skip(1)) WJUtils.SetInAppPurchased(Iap(key), true);
        Assert.False(Common.IsInAppPurchased());

        WJUtils.SetInAppPurchased(Iap(items[0]), true);
        Assert.True(Common.IsInAppPurchased());
    }

    [Fact]
    public void RestoreRecordsWhatTheStoreRestoresAndCallsBackOnlyWhenThereIsSome()
    {
        List<string> answers = new List<string>();
        // With no PaidBilling in place nothing is restored, and the callback is not called.
        WJUtils.InAppRestore(3, (tag, id) => answers.Add(tag + ":" + id));
        Assert.Empty(answers);

        using (PaidBilling billing = new PaidBilling())
        {
            billing.Restored.Add(Iap("GetAll"));
            WJUtils.InAppRestore(3, (tag, id) => answers.Add(tag + ":" + id));
        }
        // One restore of GetAll calls back once with the tag 3 and the id "R", and afterwards
        // everything counts as purchased.
        Assert.Equal(new[] { "3:R" }, answers);
        Assert.True(Common.IsInAppPurchased());
    }

    [Fact]
    public void PricesReadUnknownWithoutProductData()
    {
        Assert.Equal("unknown", Common.GetIapGetAllPrice());
        Assert.Equal("unknown", Common.GetIapNoAdsPrice());
    }

    [Fact]
    public void PriceAndDescriptionAreFoundByIdInTheListGiven()
    {
        List<object> products = new List<object>
        {
            PaidBilling.Product("a", "$1", "first"),
            PaidBilling.Product("b", "$2"),
        };

        Assert.Equal("$2", Common.GetProductPriceByIapId(products, "b"));
        Assert.Equal("unknown", Common.GetProductPriceByIapId(products, "c"));
        Assert.Equal("first", Common.GetProductDescription(products, "a"));
        // A listed product with no description gives an empty string, and an id that is not in the
        // list gives "unknown".
        Assert.Equal(string.Empty, Common.GetProductDescription(products, "b"));
        Assert.Equal("unknown", Common.GetProductDescription(products, "c"));
    }

    [Fact]
    public void StorePricesComeFromTheStoresProductList()
    {
        using (PaidBilling billing = new PaidBilling())
        {
            billing.ProductList.Add(PaidBilling.Product(Iap("GetAll"), "$4.99"));
            billing.ProductList.Add(PaidBilling.Product(Iap("CarWash"), "$0.99"));
            Assert.Equal("$4.99", Common.GetIapGetAllPrice());
            Assert.Equal("$0.99", Common.GetIapIslandPrice("CarWash"));
        }
    }

    /// <summary>
    /// The description's last character decides: "0" disables the video unlock and "1" enables it.
    /// An empty description also enables it.
    /// </summary>
    [Theory]
    [InlineData("Unlock all 0", false)]
    [InlineData("Unlock all 1", true)]
    [InlineData("", true)]
    public void VideoGetFreeFollowsTheLastCharacterOfGetAllsDescription(string description, bool enabled)
    {
        using (PaidBilling billing = new PaidBilling())
        {
            billing.ProductList.Add(PaidBilling.Product(Iap("GetAll"), "$4.99", description));
            Assert.Equal(enabled, Common.IsEnableVideoGetFree());
        }
    }
}
