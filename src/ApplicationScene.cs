/*
 * Runs the splash scene: on awake it initialises the platform helpers, plays the title sound,
 * tweens two logo objects into view and schedules the first game scene three seconds later. On
 * lifecycle events it reschedules reminder notifications when the app goes to the background.
 * After a long enough absence it also refreshes cross-promotion data, rechecks the rating prompt
 * and forces an interstitial on return. mIsPlayed and mEnterBackgroundTime together decide what
 * counts as a long absence.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.SceneManagement;

public class ApplicationScene : WJApplication
{
    private const string FIRST_SCENE_NAME = "P050";
    private const float SPLASH_WAIT_TIME = 3f;
    /// <summary>
    /// Set after a long-absence return is handled, and only while it is true does the next
    /// background event record a new timestamp; until then returns are measured from the last
    /// recorded time, which starts as the object's creation time.
    /// </summary>
    private bool mIsPlayed = false;
    private System.DateTime mEnterBackgroundTime = System.DateTime.Now;


    protected override void SuperOnAwake()
    {
        base.SuperOnAwake();
        Initialize();

        WJSound2D.PlayEffect("titlesound", false, 1f, 0f);
        ShowLibiigame("Libiigame", 1f);
        ShowLibiigame("Libiigame_1", -1f);
        // Invoke finds the method by its name string, so renaming LoadFirstScene stops the scene
        // change without a compile error.
        Invoke("LoadFirstScene", SPLASH_WAIT_TIME);

        // Requires an active object named Splash; GameObject.Find returns null otherwise and the
        // next line would throw.
        GameObject root = GameObject.Find("Splash");
        if (root.GetComponent<UIRootCamera>() == null)
        {
            root.AddComponent<UIRootCamera>();
        }
    }
    
    public override void ApplicationDidEnterBackground()
    {
        base.ApplicationDidEnterBackground();
        if(mIsPlayed)
        {
            mEnterBackgroundTime = System.DateTime.Now;
            mIsPlayed = false;
        }
        WJUtils.ClearAllLocalNotifications();
        WJUtils.AddCommonLocalNotifications(MessageTemplate.Tem("notify:nextday").Text, 
                             MessageTemplate.Tem("notify:thirdday").Text,
                             MessageTemplate.Tem("notify:fourthday").Text);
        UnityEngine.Debug.Log("进入后台开启本地通知");
        UnityEngine.Debug.Log("ApplicationDidEnterBackground");
    }
    
    public override void ApplicationWillEnterForeground()
    {
        base.ApplicationWillEnterForeground();
        // Example: backgrounded at time t and resumed at t+100 s passes the 90-second check, while
        // a return at t+60 s only clears notifications.
        if ((System.DateTime.Now - mEnterBackgroundTime).TotalSeconds > 90)
        {
            WJUtils.UpdateMoreGameData(Common.THIS_APP_ID);
            WJUtils.CheckRatingOnStartup(Common.RATE_TITLE, Common.RATE_MESSAGE, Common.RATE_URL, Common.RATE_NEW_VERSION_RATE_AGAIN);
            Common.ShowChartBoost(true, false, WJUtils.ChartboostLocation.HomeScreen);
            mIsPlayed = true;
        }
        WJUtils.ClearAllLocalNotifications();

		UnityEngine.Debug.Log ("ApplicationWillEnterForeground");
    }
    
    public override void OnMoreGameEvent(WJApplication.MoreGameEvent e)
    {
        switch (e)
        {
            case WJApplication.MoreGameEvent.Show:
            case WJApplication.MoreGameEvent.Selected:
                Common.PlaySoundEffectOneShot("Common:popup");
                break;
            case WJApplication.MoreGameEvent.Close:
                Common.PlaySoundEffectOneShot("Common:close");
                break;
        }
    }
    
#region Functions
    
    // 全局初始化
    private void Initialize()
    {
        WJUtils.s_started = true;

        WJUtils.CallAction_Void(WJPlugin.AndroidFuncID.AFID_SdkStart);

        WJUtils.SyncHuaWeiStorePlist();
        //应用间交叉推广初始化

        WJUtils.UpdateMoreGameData(Common.THIS_APP_ID);  
        //评价这个应用初始化
        WJUtils.CheckRatingOnStartup(Common.RATE_TITLE, Common.RATE_MESSAGE, Common.RATE_URL, Common.RATE_NEW_VERSION_RATE_AGAIN);
        //预加载插页广告资源
        WJUtils.PrepareAdsFullScreen(Common.GOODLE_ADS_ID_INTERSTITIAL);
    }
    
    // 显示Libiigame动画
    private void ShowLibiigame(string icon, float scaleY)
    {
        GameObject goIcon = GameObject.Find(icon);
        // Scales Y to scaleY over 0.6 s with OutBack easing, which overshoots before settling; a
        // scaleY of -1 leaves that logo flipped vertically.
        goIcon.transform.DOScale(new Vector3(1.0f, scaleY, 1.0f), 0.6f).
            SetEase(Ease.OutBack);
    }
    
    private void LoadFirstScene()
    {
        SceneManager.LoadScene(FIRST_SCENE_NAME);
    }
    
#endregion
}
