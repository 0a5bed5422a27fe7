/*
 * Checks the reward-video flow in GameUtils. A rewarded video calls its callback once and stores
 * an unlock per key. Closing clears the handlers, and a close without a reward calls nothing.
 */
using UnityEngine;
using Xunit;

public class RewardVideoTests : StandInTest
{
    public RewardVideoTests()
    {
        // The callback and the reward flag are static, so every test starts with them cleared.
        GameUtils.s_GetFreeRewardVideoCallback = null;
        GameUtils.isReward = false;
    }

    [Fact]
    public void ARewardedVideoCallsBackOnceAndUnlocksItsKeyAlone()
    {
        int calls = 0;
        GameUtils.PlayGetFreeRewardVideo("P071_001", () => calls++);

        Assert.Equal(1, calls);
        Assert.True(WJUtils.IsGetFreeUnlocked("P071_001"));
        Assert.False(WJUtils.IsGetFreeUnlocked("P071_004"));
        // The unlock is kept in the prefs and survives a reload.
        UnityStandIn.ReloadPlayerPrefs();
        Assert.True(WJUtils.IsGetFreeUnlocked("P071_001"));
    }

    [Fact]
    public void AfterCloseTheHandlersAreGoneAndASecondCloseCallsNothing()
    {
        int calls = 0;
        GameUtils.PlayGetFreeRewardVideo("P071_001", () => calls++);
        GameUtils.CloseVideoCallback("P071_001", 1);
        Assert.Equal(1, calls);

        // A video played without GameUtils must no longer reach its handlers.
        int stray = 0;
        GameUtils.s_GetFreeRewardVideoCallback = () => stray++;
        WJUtils.PlayGetFreeRewardVideo("P071_004", true);
        Assert.Equal(0, stray);
    }

    [Fact]
    public void AVideoClosedWithoutARewardDoesNotCallBackAndDropsTheCallback()
    {
        int calls = 0;
        GameUtils.s_GetFreeRewardVideoCallback = () => calls++;
        GameUtils.isReward = false;

        // Closing with 0 before any reward drops the callback, so the reward and close that follow
        // call nothing.
        GameUtils.CloseVideoCallback("P071_001", 0);
        GameUtils.RewardVideoCallback("P071_001", 1);
        GameUtils.CloseVideoCallback("P071_001", 1);

        Assert.Equal(0, calls);
    }
}
