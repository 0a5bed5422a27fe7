using UnityEngine;
using DG.Tweening;
using System;

public class P050Scene : PBaseScene
{
    private GameObject mOthers;
    private GameObject mUIManager;
    private DateTime mLogDateTime;
    private bool isFirstLogToday;

    protected override PageNumber GetPageNum()
    {
        return PageNumber.P050;
    }

    protected override void SuperAwake()
    {
        base.SuperAwake();
        Initialize();
    }

    protected override void SuperStart()
    {
        base.SuperStart();
        GameStart();
        HideAds();
    }

    protected override void SuperDestroy()
    {
        base.SuperDestroy();
    }

    protected override void OnFinishLoading()
    {
        base.OnFinishLoading();
    }

    protected void Initialize()
    {
        // This is decided once at Awake, before the start button is tapped.
        isFirstLogToday = IsFirstLogToday();

        mOthers = WJUtils.FindGameObjectByName(mCenter, "Others");
        mUIManager = WJUtils.FindGameObjectByName(mCenter, "UI");

        /*************** Right *********************/
        var mStartButtonObj = WJUtils.FindGameObjectByName(mUIManager, "button_start");
        UIButton mPlayButton = mStartButtonObj.AddComponent<UIButton>();
        mStartButtonObj.AddComponent<BoxCollider>().size = new Vector3(mStartButtonObj.GetComponent<UISprite>().width, 
            mStartButtonObj.GetComponent<UISprite>().height);
        mPlayButton.onClick.Add(new EventDelegate(() =>
        {
            // Tapping start always calls ClickPlayRunMainScene. The sign-in screen P040 opens only
            // on the first visit of the day; otherwise the game goes straight to P051.
            Singleton<GameProgressDate>.Instance.ClickPlayRunMainScene();
            Common.PlaySoundEffect("Common:button");
            Debug.Log("<color=yellow>isFirstLogToday     ===== </color>" + isFirstLogToday);
            if (isFirstLogToday)
                GotoScene("P040", "LoadingScene");
            else
                GotoScene("P051", "LoadingScene");
        }));

        /********************* Left ********************/
        GameObject mBall = WJUtils.FindGameObjectByName(WJUtils.FindGameObjectByName(mOthers, "bg_ball"), "ball");
        var targetPos = mBall.transform.localPosition;
        UIButton mBallButton = mBall.AddComponent<UIButton>();
        mBallButton.onClick.Add(new EventDelegate(() =>
        {
            // A tap doesn't restart a sound that is already playing, so fast taps don't stack
            // copies of it.
            if (!Common.IsPlaySoundEffect("P050:click_ball"))
                Common.PlaySoundEffect("P050:click_ball");
            // Stopping first makes a repeated tap replay the ball animation from the start.
            if (mBall.GetComponent<Animation>().isPlaying)
                mBall.GetComponent<Animation>().Stop();
            mBall.GetComponent<Animation>().Play();
        }));
        GameObject mBottle = WJUtils.FindGameObjectByName(mOthers, "bg_bottle");
        UIButton mBottleButton = mBottle.AddComponent<UIButton>();
        mBottleButton.onClick.Add(new EventDelegate(() =>
        {
            if (!Common.IsPlaySoundEffect("P050:click_milkbottle"))
                Common.PlaySoundEffect("P050:click_milkbottle");
            // The running tween is killed and the scale reset, so fast taps don't leave the bottle
            // shrunk.
            mBottle.transform.DOKill();
            mBottle.transform.localScale = Vector3.one;
            // It shrinks to 95% over 0.5s and yoyos back, for one second in all.
            mBottle.transform.DOScale(Vector3.one * 0.95f, 0.5f).SetLoops(2, LoopType.Yoyo);
        }));

        GameObject mPanda = WJUtils.FindGameObjectByName(mCenter, "panda");
        mPanda.AddComponent<BoxCollider>().size = mPanda.GetComponent<UITexture>().localSize;
        UIButton mPandaButton = mPanda.AddComponent<UIButton>();
        mPandaButton.onClick.Add(new EventDelegate(() =>
        {
            if (!Common.IsPlaySoundEffect("P050:click_baby"))
                Common.PlaySoundEffect("P050:click_baby");
        }));
    }

    protected void GameStart()
    {
        GameObject mTitle = WJUtils.FindGameObjectByName(mOthers, "text_video_ads");
        var targetPos = mTitle.transform.localPosition;
        // The title starts 200 units above the top anchor and drops into place after 0.5s with an
        // OutBack overshoot.
        mTitle.transform.localPosition = new Vector3(targetPos.x, mTop.transform.localPosition.y + 200);
        mTitle.transform.DOLocalMove(targetPos, 1).SetDelay(0.5f).OnPlay(() =>
        {
            Common.PlaySoundEffect("P050:title");
        }).SetEase(Ease.OutBack,2);
        mTitle.AddComponent<BoxCollider>().size = (Vector3)mTitle.GetComponent<UITexture>().localSize;
        mTitle.AddComponent<UIButton>().onClick.Add(new EventDelegate(() =>
        {
            if (!Common.IsPlaySoundEffect("P050:click_title"))
                Common.PlaySoundEffect("P050:click_title");
        }));

        GameObject mPandaMom = WJUtils.FindGameObjectByName(mCenter, "panda_mama");
        UIButton mPandaMomButotn = mPandaMom.AddComponent<UIButton>();
        mPandaMom.AddComponent<BoxCollider>().size = (Vector3)mPandaMom.GetComponent<UITexture>().localSize;
        mPandaMomButotn.onClick.Add(new EventDelegate(() =>
        {
            Debug.Log("mPandaMomButotn.onClick ");
            if (!Common.IsPlaySoundEffect("P050:click_mama"))
                Common.PlaySoundEffect("P050:click_mama");
        }));
        Vector3 mPandaMomPos = mPandaMom.transform.localPosition;
        // Panda mama starts 430 units to the left of the left anchor and slides in after a one
        // second delay.
        mPandaMom.transform.localPosition = new Vector3(mLeft.transform.localPosition.x - 430, mPandaMomPos.y);
        mPandaMom.transform.DOLocalMove(mPandaMomPos, 1).SetDelay(1).SetEase(Ease.Linear);

    }

    private bool IsFirstLogToday()
    {
        Debug.Log("<color=yellow>SignInContaiter.mSignInfo.mTime   ==== </color>" + SignInContaiter.mSignInfo.mTime);
        Debug.Log("<color=yellow>System.DateTime.Today   ==== </color>" + System.DateTime.Today);
        
        // When the saved sign-in date isn't today, the "sign scene run today" flag is cleared, so
        // the first visit of a new day counts as a first visit.
        if (SignInContaiter.mSignInfo.mTime != System.DateTime.Today)
            Singleton<GameProgressDate>.Instance.DisenableRunSignSceneToday();
        if (Singleton<GameProgressDate>.Instance.IsRunnedSignSceneToday())
        {
            return false;
        }
        return true;
    }

    public static void ChangeDays()
    {
        // The saved count is the days signed in the streak, today's included. It goes up only if
        // the last sign-in was yesterday; otherwise a new streak starts with today, count 1.
        if (System.DateTime.Today == SignInContaiter.mSignInfo.mTime.AddDays(1))
        {
            // After day 7 (count 6) the count wraps: (6+1)%7 = 0.
            int signedDay = (SignInContaiter.mSignInfo.mSignTimes + 1) % 7;
            // The date is saved without zero padding, for example "2016/8/27_5", in the same
            // format the mSignInfo getter splits on '/' and '_'.
            Singleton<GameProgressDate>.Instance.SaveSignInfo(System.DateTime.Today.Year + "/"
                                                                                         + System.DateTime.Today.Month + "/" + System.DateTime.Today.Day + "_" + signedDay);
            Debug.Log("ChangeDays ===== true   ====== " + System.DateTime.Today.Year + "/"
                                                                 + System.DateTime.Today.Month + "/" + System.DateTime.Today.Day + "_" + signedDay);
        }
        else
        {
            Singleton<GameProgressDate>.Instance.SaveSignInfo(System.DateTime.Today.Year + "/"
                                                                                         + System.DateTime.Today.Month + "/" + System.DateTime.Today.Day + "_" + 1);
            Debug.Log("ChangeDays ===== false   ====== " + System.DateTime.Today.Year + "/"
                                                                 + System.DateTime.Today.Month + "/" + System.DateTime.Today.Day + "_" + 1);
        }
    }
}
