/*
 * Exercises the video get-free path. A GetFreeButton counts watched videos against
 * VideoGetFreeTemplate and unlocks once; a LockObject either plays a reward video when tapped or
 * waits for a purchase. Counts are seeded through PlayerPrefs keys before the button starts.
 * Unlocks are observed through WJUtils.IsInAppPurchased, SceneLockPanel.IsUnlock, the static
 * OnGetFreeCallback and the lock being destroyed. WJPlugin reports a played reward video as
 * rewarded at once, so a tap alone completes the lock.
 */
using UnityEngine;
using Xunit;

public class GetFreeTests : StandInTest
{
    /// <summary>
    /// Counts OnGetFreeCallback raises; xUnit builds a new instance for every test, so the count
    /// starts at 0. Each test removes the handler in finally, because the event is static and would
    /// outlive the test.
    /// </summary>
    int mGetFreeEvents;
    void CountGetFree() { mGetFreeEvents++; }

    /// <summary>The get-free button under a store row, set up as GetFreeButton.GenCreate does, started.</summary>
    static GetFreeButton BuildGetFree(string key)
    {
        // The button sits under a row named after the key, with video and connect buttons that
        // each hold text and num labels; the frame starts it.
        GameObject go = Screens.Child(new GameObject(key), "GetFree");
        foreach (string name in new[] { "video", "connect" })
        {
            GameObject button = Screens.Child(go, name, typeof(UIButton));
            Screens.Child(button, "text", typeof(UILabel));
            Screens.Child(button, "num", typeof(UILabel));
        }
        GetFreeButton getFree = go.AddComponent<GetFreeButton>();
        getFree.LockKey = key;
        getFree.Template = VideoGetFreeTemplate.Tem(key);
        UnityStandIn.Frame();
        return getFree;
    }

    /// <summary>A lock over an item named parentName, started and refreshed.</summary>
    static LockObject BuildLock(string parentName, Store.StoreType type, bool needGetFree)
    {
        // The lock gets GetFree and Locked children, and 0.2 s lets it start and choose which to
        // show from NeedGetFree.
        GameObject go = Screens.Child(new GameObject(parentName), "Lock");
        LockObject lockObject = go.AddComponent<LockObject>();
        lockObject.LockType = type;
        lockObject.NeedGetFree = needGetFree;
        lockObject.GetFreeObj = Screens.Child(go, "GetFree");
        lockObject.LockObj = Screens.Child(go, "Locked");
        UnityStandIn.Advance(0.2f);
        return lockObject;
    }

    [Fact]
    public void GetFreeUnlocksOnceWhenTheVideoCountReachesTheTable()
    {
        // With the count one short, num reads "2/3" for a table count of 3 and nothing is bought.
        // Raising the stored count to the table value and waiting 1.1 s lets the button notice it,
        // buy the CarWash IapId, unlock the scene entry and raise the event once.
        int times = VideoGetFreeTemplate.Tem("CarWash").GetFreeTimes;
        string iapId = StoreTemplate.Tem("CarWash").IapId;
        PlayerPrefs.SetInt("_getfreepanel_CarWash", times - 1);
        GetFreeButton.OnGetFreeCallback += CountGetFree;
        try
        {
            GetFreeButton getFree = BuildGetFree("CarWash");
            Assert.Equal((times - 1) + "/" + times, getFree.gameObject.FindComponent<UILabel>("num").text);
            Assert.False(WJUtils.IsInAppPurchased(iapId));

            PlayerPrefs.SetInt("_getfreepanel_CarWash", times);
            UnityStandIn.Advance(1.1f);
            Assert.True(WJUtils.IsInAppPurchased(iapId));
            Assert.True(SceneLockPanel.IsUnlock("CarWash"));
            Assert.Equal(1, mGetFreeEvents);

            UnityStandIn.Advance(3f);
            // Another video closing restarts the poll; the item is not got again.
            getFree.OnNotityGetFree();
            // The count still sits at the table value, yet the event total must stay at 1.
            UnityStandIn.Advance(1.1f);
            Assert.Equal(1, mGetFreeEvents);
        }
        finally { GetFreeButton.OnGetFreeCallback -= CountGetFree; }
        Assert.Empty(UnityStandIn.Exceptions);
    }

    [Fact]
    public void AnItemAlreadyGotFreeIsNotGotAgainByANewButton()
    {
        // VIDEO_Diaper_GetFree marks Diaper as already got, so a full count on a new button raises
        // no event in two seconds.
        PlayerPrefs.SetInt("VIDEO_Diaper_GetFree", 1);
        PlayerPrefs.SetInt("_getfreepanel_Diaper", VideoGetFreeTemplate.Tem("Diaper").GetFreeTimes);
        GetFreeButton.OnGetFreeCallback += CountGetFree;
        try
        {
            BuildGetFree("Diaper");
            UnityStandIn.Advance(2f);
        }
        finally { GetFreeButton.OnGetFreeCallback -= CountGetFree; }
        Assert.Equal(0, mGetFreeEvents);
        Assert.Empty(UnityStandIn.Exceptions);
    }

    [Fact]
    public void TappingALockThatWaitsForAVideoPlaysItAndTheRewardOpensIt()
    {
        LockObject lockObject = BuildLock("Tshirt_06", Store.StoreType.CarWash, true);
        Assert.True(lockObject.GetFreeObj.activeSelf);
        Assert.False(lockObject.LockObj.activeSelf);

        UICamera.currentTouch = new UICamera.MouseOrTouch();
        UICamera.currentTouchID = 0;
        try
        {
            // The press plays the reward video under the lock's GetFreeKey, which WJPlugin.Calls
            // records. It is reported rewarded straight away, so by the next frame the lock is
            // destroyed.
            lockObject.gameObject.SendMessage("OnPress", true);
        }
        finally
        {
            UICamera.currentTouch = null;
            UICamera.currentTouchID = -1;
        }
        Assert.Contains("PlayRewardVideo(" + lockObject.GetFreeKey + ")", WJPlugin.Calls);

        UnityStandIn.Frame();
        Assert.True(lockObject == null);
        Assert.Empty(UnityStandIn.Exceptions);
    }

    [Fact]
    public void WithoutGetFreeAVideoUnlockDoesNotCountButAPurchaseDoes()
    {
        // Without NeedGetFree the Locked child shows. A rewarded get-free video for the same key
        // leaves the lock in place, but marking the CarWash IapId purchased and notifying Store
        // removes it within a frame.
        LockObject lockObject = BuildLock("Tshirt_06", Store.StoreType.CarWash, false);
        Assert.True(lockObject.LockObj.activeSelf);
        Assert.False(lockObject.GetFreeObj.activeSelf);

        WJUtils.PlayGetFreeRewardVideo(lockObject.GetFreeKey, true);
        UnityStandIn.Advance(0.2f);
        Assert.True(lockObject != null && lockObject.LockObj.activeSelf);

        WJUtils.SetInAppPurchased(StoreTemplate.Tem("CarWash").IapId, true);
        Store.NotifyPurchasedCallback();
        UnityStandIn.Frame();
        Assert.True(lockObject == null);
        Assert.Empty(UnityStandIn.Exceptions);
    }
}
