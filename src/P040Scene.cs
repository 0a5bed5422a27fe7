using UnityEngine;
using DG.Tweening;
using System;

public class P040Scene : PBaseScene
{
    private DateTime mNowDay;
    private DayOfWeek mNowDayOfWeek;
    private GameObject mSignDaysContaiter;
    private SignInContaiter mSignContaiter;

    private GameObject mCollect;
    private GameObject mOthers;
    private ParticleSystem fiveStarPs;

    private GameObject fingerTip;
    private FingerTip mFingerTip;

    protected override PageNumber GetPageNum()
    {
        return PageNumber.P040;
    }

    protected override void SuperAwake()
    {
        base.SuperAwake();
        Initialize();
        InitParticles();
    }

    protected override void SuperStart()
    {
        base.SuperStart();
        GameStart();
    }

    protected override void SuperDestroy()
    {
        base.SuperDestroy();
    }

    protected override void OnFinishLoading()
    {
        base.OnFinishLoading();
    }

    private void Initialize()
    {
        // The finger tip is created before InitSignDays, because SignToday looks it up by the name
        // "FingerTip" under the parent.
        fingerTip = WJUtils.InstantiatePrefab("UI/Prefab/FingerTip", mCenter);
        fingerTip.name = "FingerTip";
        FingerTip.Generate(fingerTip, "HandClick", false, 3, false);
        mFingerTip = fingerTip.GetComponent<FingerTip>();

        mSignDaysContaiter = WJUtils.FindGameObjectByName(mCenter, "SignDaysContaiter");
		mSignContaiter = mSignDaysContaiter.GetComponent<SignInContaiter>();
		// InitSignDays can call SignToday, which needs both the finger tip and the container to
		// already exist.
		mSignContaiter.InitSignDays();

        mSignContaiter.onButtonClick += GotoHome;

        mOthers = WJUtils.FindGameObjectByName(mCenter, "Others");
        // Every decoration starts hidden; GameStart turns on the collect button and the panda
        // parts.
        foreach (Transform child in mOthers.transform)
        {
            child.gameObject.SetActive(false);
        }

        mCollect = WJUtils.FindGameObjectByName(mOthers, "button_collect");
        UIButton mCollectButton = mCollect.AddComponent<UIButton>();
        mCollect.AddComponent<BoxCollider>().size = new Vector3(mCollect.GetComponent<UISprite>().width, mCollect.GetComponent<UISprite>().height);
        mCollectButton.onClick.Add(new EventDelegate(() =>
        {
            // The collider is turned off on the first tap so the reward can't be collected twice
            // from this button.
            mCollectButton.GetComponent<BoxCollider>().enabled = false;
            Common.PlaySoundEffect("Common:button");
            mSignContaiter.OnButtonClicked();
        }));

        UILabel text = WJUtils.FindGameObjectByName(mCollect, "text").GetComponent<UILabel>();
        text.text = StringsTemplate.Tem("P040_collect").text;
    }

    void InitParticles()
    {
        // The particle system is parented to the collect button, and OnButtonClicked later finds
        // it there by the name "FiveStarPs".
        fiveStarPs = Common.ShowParticles("Particles/p040/fivestar_p040", WJUtils.FindGameObjectByName(mOthers, "button_collect"), -1, false);
        fiveStarPs.gameObject.name = "FiveStarPs";
        fiveStarPs.transform.localEulerAngles = new Vector3(-90, 0, 0);
    }

    protected void GameStart()
    {
        // The visit is marked as done as soon as the screen starts, before any coins are
        // collected.
        Singleton<GameProgressDate>.Instance.RunSignSceneToday();
        Common.PlaySoundEffect("P040:baby_mama");
        Common.PlaySoundEffect("P040:vo-girl-come-back-everday-and-get-more-coins");
        mCollect.SetActive(true);
        WJUtils.FindGameObjectByName(mOthers, "panda_hand_four_left").SetActive(true);
        WJUtils.FindGameObjectByName(mOthers, "panda_hand_four_right").SetActive(true);
        GameObject panda = WJUtils.FindGameObjectByName(mOthers, "panda");
        panda.SetActive(true);
        var localPos = panda.transform.localPosition;
        // The panda starts 200 units below its layout position and slides up to it over one
        // second.
        panda.transform.localPosition = localPos - new Vector3(0, 200, 0);
        panda.transform.DOLocalMoveY(localPos.y, 1);
    }

    protected void GotoHome()
    {
        GotoScene("P051", "LoadingScene");
    }
}
