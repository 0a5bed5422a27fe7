/*
 * Checks startup by building the splash scene by hand and adding ApplicationScene last. The Splash
 * object gets a camera child, and two logo objects start at zero scale. The first test follows the
 * splash: title sound playing, UIRootCamera added to Splash, logos grown by 2.9 s, then P050
 * loaded and Splash gone after three seconds. The second test checks that going to the background
 * schedules three reminder notifications. On return, a long absence triggers the plugin refresh
 * calls, while a short one only clears notifications.
 */
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

public class StartTests : StandInTest
{
    static ApplicationScene StartSplash()
    {
        GameObject splash = new GameObject("Splash");
        new GameObject("Camera", typeof(Camera)).transform.SetParent(splash.transform, false);
        // The test expects the splash to tween both logos from zero to full size, the second
        // mirrored on Y.
        new GameObject("Libiigame").transform.localScale = Vector3.zero;
        new GameObject("Libiigame_1").transform.localScale = Vector3.zero;
        return new GameObject("Application").AddComponent<ApplicationScene>();
    }

    [Fact]
    public void SplashPlaysTitleTweensLogosAndAsksForTheMenuAfterThreeSeconds()
    {
        ApplicationScene app = StartSplash();

        AudioSource title = GameObject.Find("WJSound2D").GetComponents<AudioSource>().Single(s => s.clip != null && s.clip.name == "titlesound");
        Assert.True(title.isPlaying);
        Assert.NotNull(GameObject.Find("Splash").GetComponent<UIRootCamera>());

        UnityStandIn.Advance(2.9f);
        Assert.Equal(new Vector3(1, 1, 1), GameObject.Find("Libiigame").transform.localScale);
        Assert.Equal(new Vector3(1, -1, 1), GameObject.Find("Libiigame_1").transform.localScale);
        Assert.Empty(UnityStandIn.LoadedScenes);

        // 2.9 s plus 0.2 s crosses the three-second mark, when P050 is loaded and Splash
        // destroyed.
        UnityStandIn.Advance(0.2f);
        Assert.Equal(new[] { "P050" }, UnityStandIn.LoadedScenes);
        Assert.Null(GameObject.Find("Splash"));
        // The comparison with null uses Unity's destroyed-object check, so this also shows the app
        // survived the scene load.
        Assert.True(app != null && WJApplication.AppInstance == app);
        Assert.Empty(UnityStandIn.Exceptions);
    }

    [Fact]
    public void BackgroundSchedulesRemindersAndOnlyALongAbsenceRefreshesOnReturn()
    {
        ApplicationScene app = StartSplash();
        UnityStandIn.Advance(0.1f);

        UnityStandIn.SendToBackground();
        Assert.Equal(new[] { MessageTemplate.Tem("notify:nextday").Text, MessageTemplate.Tem("notify:thirdday").Text, MessageTemplate.Tem("notify:fourthday").Text },
                     WJPlugin.Notifications);

        // The absence is measured on the device clock, so the test sets the recorded time back.
        typeof(ApplicationScene).GetField("mEnterBackgroundTime", BindingFlags.Instance | BindingFlags.NonPublic)
            .SetValue(app, DateTime.Now.AddSeconds(-100));
        // Calls are cleared so the assertions see only what the return to the foreground
        // triggered.
        WJPlugin.Calls.Clear();
        UnityStandIn.ReturnToForeground();
        Assert.Contains(WJPlugin.Calls, c => c.StartsWith("UpdateMoreGameData"));
        Assert.Contains(WJPlugin.Calls, c => c.StartsWith("CheckRatingOnStartup"));
        Assert.Contains("CallAction(AFID_ShowChartboost, )", WJPlugin.Calls);
        Assert.Empty(WJPlugin.Notifications);

        // This second trip has no recorded time set back, so it is a short absence, and returning
        // only clears local notifications.
        UnityStandIn.SendToBackground();
        WJPlugin.Calls.Clear();
        UnityStandIn.ReturnToForeground();
        Assert.Equal(new[] { "ClearLocalNotifications()" }, WJPlugin.Calls);
    }
}
