using DG.Tweening;
using UnityEngine;

/// <summary>
/// P012 panda: eats pizza, gets dizzy, then burps bubbles when its stomach is tapped.
/// </summary>
public class P012PandaManager : PBasePandaManager
{
    /// <summary> The panda eyes. </summary>
    private GameObject mEyesBg;
    /// <summary> The default pos of mEyesBg. </summary>
    private Vector3 mEyesBgOriginPos;

    /// <summary> The mArms. </summary>
    private GameObject mArms;

    /// <summary> The stomch. </summary>
    private GameObject mStomch;

    /// <summary> The mEyeLidsUp. </summary>
    private GameObject mEyeLidsUp;
    /// <summary> The mEyeLidsDown. </summary>
    private GameObject mEyeLidsDown;

    private GameObject mEyeBrows;

    private GameObject fingerTip;
    private FingerTip mFingerTip;

    public event CallBack OnPandaBubbleEnd;

    public P012PandaManager()
    {
        
    }

    /// <summary>
    /// Awake this instance.
    /// </summary>
    protected override void SuperAwake()
    {
        base.SuperAwake();
        Initialize();
    }

    /// <summary>
    /// Start this instance.
    /// </summary>
    protected override void SuperStart()
    {
        base.SuperStart();
    }

    /// <summary>
    /// Destroy this instance.
    /// </summary>
    protected override void SuperDestroy()
    {
        base.SuperDestroy();
    }

    /// <summary>
    /// Initialize this instance.
    /// </summary>
    protected void Initialize()
    {
        mEyesBg = WJUtils.FindGameObjectByName(mEyes, "EyesBg");
        mEyesBgOriginPos = mEyesBg.transform.localPosition;
        mEyeBrows = WJUtils.FindGameObjectByName(mEyes, "EyeBrows");

        mStomch = WJUtils.FindGameObjectByName(mBody, "Stomch");
        // The stomach pulse stays off until the stomach has popped back in after eating.
        mStomch.GetComponent<TweenScale>().enabled = false;

        // The finger tip is looked up from the panda's parent, so it must be a sibling hierarchy
        // of the panda.
        fingerTip = WJUtils.FindGameObjectByName(this.transform.parent.gameObject, "FingerTip");
        mFingerTip = fingerTip.GetComponent<FingerTip>();

        NGUIEventDelegate mStomchDel = mStomch.AddComponent<NGUIEventDelegate>();
        // The tap handler is attached now but disabled, so the stomach is not tappable until
        // PandaEatPizzaAfter enables it.
        mStomchDel.enabled = false;
        mStomchDel.OnSingleClick += delegate (NGUIEventDelegate a)
        {
            // The collider is turned off on the first tap so the burp cannot be triggered again.
            mStomch.GetComponent<BoxCollider>().enabled = false;

            Common.PlaySoundEffect("Common:button");

            mFingerTip.EnableTip = false;

            // The burp starts only after the stomach child fades out over 1 s with a 0.2 s delay.
            FadeOut(WJUtils.FindGameObjectByName(mStomch, mStomch.name), 1, 0.2f, PandaBubble);
        };

        mArms = WJUtils.FindGameObjectByName(mBody, "Arms");

        foreach (Transform item in mArms.transform)
        {
            item.gameObject.SetActive(false);
        }

        mEyeLidsUp = WJUtils.FindGameObjectByName(mEyes, "EyeLidsUp");
        mEyeLidsDown = WJUtils.FindGameObjectByName(mEyes, "EyeLidsDown");
    }

    #region Panda Eat Pizza Part
    /// <summary>
    /// Pandas the eating pizza.
    /// </summary>
    public void PandaEatPizzaBefore()
    {
        PandaBlinkClose();
        Debug.Log(WJUtils.FindGameObjectByName(mArms, "ArmsStretch"));
        BodyPartChange(WJUtils.FindGameObjectByName(mArms, "ArmsStretch"));
        BodyPartChange(WJUtils.FindGameObjectByName(mMouthes, "MouthSaliva"));

        // Eyes are lowered by 10 units while drooling; PandaEatingPizza tweens them back to the
        // saved position.
        mEyesBg.transform.localPosition = mEyesBgOriginPos - new Vector3(0, 10, 0);

        ParticleSystem waterMouthPs = WJUtils.FindGameObjectByName(mHead, "water_mouse").GetComponent<ParticleSystem>();
        Debug.Log("waterMouthPs.name ======== " + waterMouthPs.name);
        waterMouthPs.Play();
    }

    /// <summary>
    /// Pandas the eating pizza.
    /// </summary>
    public void PandaEatingPizza()
    {
        WJUtils.FindGameObjectByName(mHead, "water_mouse").GetComponent<ParticleSystem>().Stop();

        Common.PlaySoundEffect("P012:baby_eat");
        BodyPartChange(WJUtils.FindGameObjectByName(mArms, "Arms_03"));
        BodyPartChange(WJUtils.FindGameObjectByName(mMouthes, "MouthClose"));

        mEyesBg.transform.DOLocalMoveY(mEyesBgOriginPos.y, 0.2f);

        GameObject mClose = WJUtils.FindGameObjectByName(mMouthes, "MouthClose");

        WJUtils.FindGameObjectByName(mHead, "FaceSwell").SetActive(true);
        // Ten yoyo loops of 0.5 s each move the mouth up 5 units and back for 5 s of chewing; the
        // last loop returns it to its start.
        mClose.transform.DOLocalMoveY(mClose.transform.localPosition.y + 5, 0.5f).SetLoops(10, LoopType.Yoyo).OnComplete(PandaEatPizzaAfter);
    }

    /// <summary>
    /// Pandas the eat pizza after.
    /// </summary>
    public void PandaEatPizzaAfter()
    {
        Common.StopSoundEffect("P012:baby_eat");
        Common.PlaySoundEffect("P012:baby_stun");
        BodyPartChange(WJUtils.FindGameObjectByName(mMouthes, "MouthSpoof"));
        BodyPartChange(WJUtils.FindGameObjectByName(mArms, "Arms_04"));

        WJUtils.FindGameObjectByName(mHead, "FaceSwell").SetActive(false);

        WJUtils.FindGameObjectByName(mHead, "HeadStar").SetActive(true);

        mEyeLidsUp.SetActive(true);
        mEyeLidsDown.SetActive(true);

        BodyPartChange(WJUtils.FindGameObjectByName(mEyeBrows, "EyeBrows_03"));

        mStomch.gameObject.SetActive(true);
        var mStochOriginScale = mStomch.transform.localScale;
        // Scales from zero back to the stored size for an elastic pop-in; the size must be read
        // before it is zeroed.
        mStomch.transform.localScale = Vector3.zero;
        mStomch.transform.DOScale(mStochOriginScale, 1).SetEase(Ease.OutElastic).OnComplete(delegate ()
        {
            mStomch.GetComponent<TweenScale>().enabled = true;

            mFingerTip.transform.position = mStomch.transform.position;
            FingerTip.Generate(fingerTip, "HandClick");
            mFingerTip.EnableTip = true;

            mStomch.GetComponent<NGUIEventDelegate>().enabled = true;
        });
    }

    /// <summary>
    /// Pandas the bubble.
    /// </summary>
    public void PandaBubble()
    {
        WJUtils.FindGameObjectByName(mHead, "HeadStar").SetActive(false);
        mEyeLidsUp.SetActive(false);
        mEyeLidsDown.SetActive(false);

        BodyPartChange(WJUtils.FindGameObjectByName(mEyeBrows, "EyeBrows_01"));

        WJUtils.FindGameObjectByName(mHead, "BubbleMouthPs").GetComponent<ParticleSystem>().Play();
        Common.PlaySoundEffect("P012:baby_burp2");


        BodyPartChange(WJUtils.FindGameObjectByName(mArms, "Arms_02"));
        BodyPartChange(WJUtils.FindGameObjectByName(mMouthes, "MouthFear"));

        // Bubbles play for 2 s; the method is called by name, so it must keep that name.
        Invoke("OnDelayPandaBubbleEnd", 2);
    }

    protected void OnDelayPandaBubbleEnd()
    {
        WJUtils.FindGameObjectByName(mHead, "BubbleMouthPs").GetComponent<ParticleSystem>().Stop();
        // Raised without a null check, so a subscriber is required.
        OnPandaBubbleEnd();
    }
    #endregion

    /// <summary>
    /// Pandas the end.
    /// </summary>
    public void PandaGameEnd()
    {
        BodyPartChange(WJUtils.FindGameObjectByName(mMouthes, "MouthSmile"));
        BodyPartChange(WJUtils.FindGameObjectByName(mArms, "Arms_05"));
    }
}
