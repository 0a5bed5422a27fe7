/*
 * Checks the seven-day sign-in. A saved date and streak decide which day is offered, and
 * collecting saves today with the streak one longer and adds that day's coins. Each test writes
 * the sign info first and then drops the container's static copy. Only after that does it build
 * the sign-in screen, so the screen parses what was just saved.
 */
using System;
using UnityEngine;
using Xunit;

public class SignInTests : StandInTest
{
    static GameProgressDate Progress { get { return Singleton<GameProgressDate>.Instance; } }

    static string SignInfo(DateTime day, int streak)
    {
        // Builds the saved form without zero padding: 1 January 1970 with streak 0 gives
        // "1970/1/1_0".
        return day.Year + "/" + day.Month + "/" + day.Day + "_" + streak;
    }

    /// <summary>Saves the sign-in and drops the copy read earlier, as leaving the sign-in screen (its SignInContaiter destroyed) does.</summary>
    static void SaveSignIn(DateTime day, int streak)
    {
        Progress.SaveSignInfo(SignInfo(day, streak));
        UnityEngine.Object.Destroy(new GameObject("SignDays", typeof(SignInContaiter)));
        // The frame carries out the Destroy before the caller reads the sign info again.
        UnityStandIn.Frame();
    }

    /// <summary>
    /// The sign-in screen as P040 holds it, its days set up by InitSignDays. The hint and the coin
    /// effect stay inactive (their animation clips and particles are prefab data); the coin effect
    /// is given the gold box that its Awake would find.
    /// </summary>
    static SignInContaiter OpenSignIn()
    {
        GameObject uiRoot = new GameObject("UI Root");
        GameObject goldBox = Screens.Child(Screens.Child(uiRoot, "Screen_Top"), "GoldBox");
        Screens.Child(goldBox, "Gold");
        GameObject center = Screens.Child(uiRoot, "Screen_Center");
        GameObject effect = Screens.Child(center, "GameEndEffect");
        effect.SetActive(false);
        GameEndEffect coinEffect = effect.AddComponent<GameEndEffect>();
        // The coin effect is pointed at Screen_Top and its GoldBox.
        coinEffect.mScreenTop = goldBox.transform.parent.gameObject;
        coinEffect.goldBox = goldBox;
        Screens.Child(Screens.Child(center, "CoinManager"), "Gold").SetActive(false);
        Screens.Child(Screens.Child(Screens.Child(center, "Others"), "button_collect", typeof(BoxCollider)), "FiveStarPs", typeof(ParticleSystem));
        GameObject hint = Screens.Child(center, "FingerTip", typeof(UIPanel));
        hint.SetActive(false);
        hint.AddComponent<FingerTip>();
        GameObject days = Screens.Child(center, "SignDaysContaiter");
        // The loop makes seven days, named day_00 to day_06.
        for (int i = 0; i < 7; i++)
        {
            GameObject day = Screens.Child(days, "day_0" + i);
            Screens.Child(day, "Signed_Normal");
            Screens.Child(day, "Signed_Yes").SetActive(false);
            Screens.Child(day, "Signed_Today", typeof(UIButton)).SetActive(false);
            GameObject labels = Screens.Child(day, "labels");
            Screens.Child(labels, "coinLabel", typeof(UILabel));
            Screens.Child(labels, "dayLabel", typeof(UILabel));
        }
        SignInContaiter signIn = days.AddComponent<SignInContaiter>();
        // An empty handler gives the container something to call after a tap.
        signIn.onButtonClick = () => { };
        signIn.InitSignDays();
        return signIn;
    }

    /// <summary>The day offered today, its reward as shown, and how many days are ticked.</summary>
    static string Offered(SignInContaiter signIn, out string reward, out int ticked)
    {
        string offered = null;
        reward = null;
        ticked = 0;
        foreach (Transform day in signIn.transform)
        {
            if (day.Find("Signed_Yes").gameObject.activeSelf) ticked++;
            if (!day.Find("Signed_Today").gameObject.activeSelf) continue;
            // At most one day may be offered at once.
            Assert.Null(offered);
            offered = day.name;
            reward = day.gameObject.FindComponent<UILabel>("coinLabel").text;
        }
        return offered;
    }

    /// <summary>Taps today's day and lets the coins fly.</summary>
    static void Collect(SignInContaiter signIn, string day)
    {
        signIn.gameObject.FindGameObjectByName(day).FindGameObjectByName("Signed_Today").SendMessage("OnClick");
        // One second lets the coin effect finish before the coins are checked.
        UnityStandIn.Advance(1f);
    }

    [Fact]
    public void ANewStreakOffersTheFirstDayAndSavesCountOneAndTheNextDayOffersTheSecond()
    {
        // A date far in the past with streak 0 starts a new streak.
        SaveSignIn(new DateTime(1970, 1, 1), 0);
        SignInContaiter signIn = OpenSignIn();
        string reward;
        int ticked;
        Assert.Equal("day_00", Offered(signIn, out reward, out ticked));
        Assert.Equal(0, ticked);
        Collect(signIn, "day_00");
        Assert.Equal(SignInfo(DateTime.Today, 1), Progress.GetSignInfo());
        Assert.Equal(200, Progress.GetCoins());

        // The first screen is removed and a frame runs before yesterday's sign-in with streak 1 is
        // saved.
        UnityEngine.Object.Destroy(signIn.transform.root.gameObject);
        UnityStandIn.Frame();
        SaveSignIn(DateTime.Today.AddDays(-1), 1);
        signIn = OpenSignIn();
        Assert.Equal("day_01", Offered(signIn, out reward, out ticked));
        Assert.Equal(1, ticked);
        Collect(signIn, "day_01");
        Assert.Equal(SignInfo(DateTime.Today, 2), Progress.GetSignInfo());
        // The second day adds 350, so the coins are 200 + 350 = 550.
        Assert.Equal(200 + 350, Progress.GetCoins());
        Assert.Empty(UnityStandIn.Exceptions);
    }

    [Fact]
    public void AfterAMissedDayTheFirstDayIsOfferedAgainWithItsReward()
    {
        // Three days ago with streak 4 is too old, so the streak starts again at day_00 and its
        // reward of 200.
        SaveSignIn(DateTime.Today.AddDays(-3), 4);
        SignInContaiter signIn = OpenSignIn();
        string reward;
        int ticked;
        Assert.Equal("day_00", Offered(signIn, out reward, out ticked));
        Assert.Equal("200", reward);
        Assert.Equal(0, ticked);

        Collect(signIn, "day_00");
        Assert.Equal(200, Progress.GetCoins());
        Assert.Equal(SignInfo(DateTime.Today, 1), Progress.GetSignInfo());
        Assert.Empty(UnityStandIn.Exceptions);
    }

    [Fact]
    public void TheStreakIsKeptOnlyWhenTheSavedDayWasYesterday()
    {
        SaveSignIn(DateTime.Today.AddDays(-1), 4);
        Assert.Equal(DateTime.Today.AddDays(-1), SignInContaiter.mSignInfo.mTime);
        Assert.Equal(4, SignInContaiter.mSignInfo.mSignTimes);

        // A save from two days ago keeps its date, but its streak is read as 0.
        SaveSignIn(DateTime.Today.AddDays(-2), 4);
        Assert.Equal(DateTime.Today.AddDays(-2), SignInContaiter.mSignInfo.mTime);
        Assert.Equal(0, SignInContaiter.mSignInfo.mSignTimes);
    }

    [Fact]
    public void ChangeDaysSavesTodayWithTheStreakOneLongerStartingAgainAfterSevenDays()
    {
        SaveSignIn(DateTime.Today.AddDays(-1), 4);
        P050Scene.ChangeDays();
        Assert.Equal(SignInfo(DateTime.Today, 5), Progress.GetSignInfo());

        SaveSignIn(DateTime.Today.AddDays(-1), 6);
        // Yesterday with streak 6 gives 6 + 1 = 7, and the streak starts again at 0.
        P050Scene.ChangeDays();
        Assert.Equal(SignInfo(DateTime.Today, 0), Progress.GetSignInfo());
    }
}
