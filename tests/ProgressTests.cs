/*
 * Checks GameProgressDate, the singleton that keeps the game's progress in PlayerPrefs. Every
 * setter's value must read back after the prefs are reloaded. The step-wise changes save by
 * themselves, and the first and second completion checks each hold at one exact count.
 */
using UnityEngine;
using Xunit;

public class ProgressTests : StandInTest
{
    /// <summary>
    /// A shortcut to the singleton that every test reads and writes.
    /// </summary>
    static GameProgressDate Progress { get { return GameProgressDate.Instance; } }

    [Fact]
    public void EverythingStoredIsReadBackFromTheFileAfterSave()
    {
        Progress.DisenableFirstRunMainScene();
        Progress.DisenableFirstRunMiniGame();
        Progress.DisenableFirstRunAchieceScene();
        Progress.DisenableFirstLanuchGame();
        Progress.ClickPlayRunMainScene();
        Progress.RunSignSceneToday();
        Progress.SaveCoins(120);
        Progress.PurchasedByCoin("P003");
        // Sign info is a date and a streak count joined by an underscore.
        Progress.SaveSignInfo("2026/12/18_3");
        Progress.SaveExperience(75);
        Progress.SaveLevel(4);
        Progress.SetDress("Hat", "hat_02");
        Progress.ChangeShaverHair("hair1");
        Progress.SetIsChangedHair();
        Progress.SetHairAngle("hair1", "(0,0,30)");
        Progress.SetHairPosition("hair1", "(1,2,0)");
        Progress.SetHairMeshVertices("hair1", "(0,0,0)/(0,1,0)/(1,0,0)");
        Progress.SetHairMeshuv("hair1", "(0,0)/(0,1)/(1,0)");
        Progress.SetHairMeshTriangles("hair1", "0_1_2");
        Progress.AchievedAward("Achieve1");
        Progress.SetAwardPosition("Achieve1", "(3,4,0)");
        Progress.AddCompleteGameTimes();
        // Save writes the prefs and the reload reads them back, so each getter below reads what
        // was stored, not a value held in memory.
        PlayerPrefs.Save();
        UnityStandIn.ReloadPlayerPrefs();

        Assert.False(Progress.IsFirstRunMainScene());
        Assert.False(Progress.IsFirstRunMiniGame());
        Assert.False(Progress.IsFirstRunAchieveScene());
        Assert.False(Progress.IsFirstLanuchGame());
        Assert.True(Progress.IsClickPlayRunMainScene());
        Assert.True(Progress.IsRunnedSignSceneToday());
        Assert.Equal(120, Progress.GetCoins());
        Assert.True(Progress.IsPurchasedByCoin("P003"));
        Assert.False(Progress.IsPurchasedByCoin("P004"));
        Assert.Equal("2026/12/18_3", Progress.GetSignInfo());
        Assert.Equal(75, Progress.GetExperience());
        Assert.Equal(4, Progress.GetLevel());
        Assert.Equal("hat_02", Progress.GetDress("Hat"));
        Assert.True(Progress.IsShaverHair("hair1"));
        Assert.False(Progress.IsShaverHair("hair2"));
        // The changed-hair flag reads back as the int 1.
        Assert.Equal(1, Progress.GetIsChangedHair());
        Assert.Equal("(0,0,30)", Progress.GetHairAngle("hair1"));
        Assert.Equal("(1,2,0)", Progress.GetHairPosition("hair1"));
        Assert.Equal("(0,0,0)/(0,1,0)/(1,0,0)", Progress.GetHairMeshVertices("hair1"));
        Assert.Equal("(0,0)/(0,1)/(1,0)", Progress.GetHairMeshuv("hair1"));
        Assert.Equal("0_1_2", Progress.GetHairMeshTriangles("hair1"));
        Assert.True(Progress.IsAchieve("Achieve1"));
        Assert.Equal("(3,4,0)", Progress.GetAwardPostion("Achieve1"));
        Assert.True(Progress.IsCompleteFirstGame());
    }

    [Fact]
    public void CoinsLevelAndExperienceChangeByTheirStepAndAreSavedAtOnce()
    {
        Progress.SaveCoins(10);
        Progress.ChangeCoins(5);
        Progress.ChangeCoins(-3);
        Progress.ChangeExperience(40);
        Progress.ChangeLevel(2);
        // No Save comes before the reload, so the Change methods must store their values
        // themselves.
        UnityStandIn.ReloadPlayerPrefs();

        // Coins are 10 + 5 - 3 = 12. Experience and level start from fresh progress, so they are 0
        // + 40 and 0 + 2.
        Assert.Equal(12, Progress.GetCoins());
        Assert.Equal(40, Progress.GetExperience());
        Assert.Equal(2, Progress.GetLevel());
    }

    [Fact]
    public void FirstAndSecondCompletionHoldOnlyAtThoseExactCounts()
    {
        Assert.False(Progress.IsCompleteFirstGame());
        Progress.AddCompleteGameTimes();
        Assert.True(Progress.IsCompleteFirstGame());
        Assert.False(Progress.IsCompleteSecondGame());
        Progress.AddCompleteGameTimes();
        // After the second completion the first check turns false.
        Assert.False(Progress.IsCompleteFirstGame());
        Assert.True(Progress.IsCompleteSecondGame());
        Progress.AddCompleteGameTimes();
        // At three completions neither check holds.
        Assert.False(Progress.IsCompleteFirstGame());
        Assert.False(Progress.IsCompleteSecondGame());
    }
}
