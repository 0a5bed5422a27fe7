using System;
using UnityEngine;
using Xunit;

public class SignInTests : StandInTest
{
    static GameProgressDate Progress { get { return Singleton<GameProgressDate>.Instance; } }

    static string SignInfo(DateTime day, int streak)
    {
        return day.Year + "/" + day.Month + "/" + day.Day + "_" + streak;
    }

    /// <summary>Saves the sign-in and drops the copy read earlier, as leaving the sign-in screen (its SignInContaiter destroyed) does.</summary>
    static void SaveSignIn(DateTime day, int streak)
    {
        Progress.SaveSignInfo(SignInfo(day, streak));
        UnityEngine.Object.Destroy(new GameObject("SignDays", typeof(SignInContaiter)));
        UnityStandIn.Frame();
    }

    [Fact]
    public void TheStreakIsKeptOnlyWhenTheSavedDayWasYesterday()
    {
        SaveSignIn(DateTime.Today.AddDays(-1), 4);
        Assert.Equal(DateTime.Today.AddDays(-1), SignInContaiter.mSignInfo.mTime);
        Assert.Equal(4, SignInContaiter.mSignInfo.mSignTimes);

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
        P050Scene.ChangeDays();
        Assert.Equal(SignInfo(DateTime.Today, 0), Progress.GetSignInfo());
    }
}
