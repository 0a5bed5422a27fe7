using DG.Tweening;
using UnityEngine;

/// <summary>
/// P011 panda manager.
/// </summary>
public class P011PandaManager : PBasePandaManager
{
    private GameObject mArms;
    private GameObject mHands;
    private GameObject mEyeBrows;

    private GameObject arms_01;
    private GameObject arms_02;

    private GameObject eyeLidsDown;

    public P011PandaManager()
    {

    }

    #region panda callback
    public delegate void PandaCallBack();

    public event PandaCallBack OnPandaDrinked;
    public event PandaCallBack OnPandaTouchMouthAfter;
    #endregion

    #region super function
    protected override void SuperAwake()
    {
        base.SuperAwake();
        // Caches the arm, hand, brow and eyelid objects that the drink sequence below toggles;
        // runs once from SuperAwake, before any sequence method is called.
        Initalize();
    }

    protected override void SuperStart()
    {
        base.SuperStart();
    }

    protected override void SuperDestroy()
    {
        base.SuperDestroy();
    }
    #endregion

    /// <summary>
    /// Initalize this instance.
    /// </summary>
    protected void Initalize()
    {
        mArms = WJUtils.FindGameObjectByName(mBody, "Arms");

        mHands = WJUtils.FindGameObjectByName(mBody, "Hands");
        // Hands stay hidden until PandaDrink shows them, so the idle pose never shows them holding
        // the soda.
        mHands.SetActive(false);

        mEyeBrows = WJUtils.FindGameObjectByName(mEyes, "EyeBrows");

        arms_01 = WJUtils.FindGameObjectByName(mArms, "Arms_01");
        arms_02 = WJUtils.FindGameObjectByName(mArms, "Arms_02");

        eyeLidsDown = WJUtils.FindGameObjectByName(mEyes, "EyeLidsDown");
    }


    /// <summary>
    /// Pandas the game start.
    /// </summary>
    public void PandaGameStart()
    {
        PandaBlinkClose();
        BodyPartChange(WJUtils.FindGameObjectByName(mMouthes, "MouthDaze"));

        arms_02.SetActive(true);
    }

    /// <summary>
    /// Pandas the drink.
    /// </summary>
    public void PandaDrink()
    {
        arms_01.SetActive(true);
        arms_02.SetActive(false);

        eyeLidsDown.SetActive(true);

        mHands.SetActive(true);

        BodyPartChange(WJUtils.FindGameObjectByName(mMouthes, "MouthDrink"));

        BodyPartChange(WJUtils.FindGameObjectByName(mEyeBrows, "EyeBrows_02"));

        // Invoke looks the method up by name, so renaming PandaDrinkAfter silently breaks the
        // chain without a compile error.
        Invoke("PandaDrinkAfter", 2.5f);
    }

    /// <summary>
    /// Pandas the drink after.
    /// </summary>
    protected void PandaDrinkAfter()
    {
        // Fades the closed lids to alpha 0 over 0.5 s, then hides them; PandaGameEnd later
        // restores alpha to 1 because this tween leaves it at 0.
        DOTween.ToAlpha(() => eyeLidsDown.GetComponent<UITexture>().color, x => eyeLidsDown.GetComponent<UITexture>().color = x, 0f, 0.5f).OnComplete(delegate ()
        {
            eyeLidsDown.SetActive(false);
        });

        GameObject eyeLid = WJUtils.FindGameObjectByName(mEyes, "EyeLidsDown_01");
        FadeIn(eyeLid, 0.5f);

        GameObject mFaceSwell = WJUtils.FindGameObjectByName(mHead, "FaceSwell");
        FadeIn(mFaceSwell, 0.5f);

        // The 1 s wait lets the 0.5 s fades of the swollen face and half lids finish before the
        // scene is told the drink is done.
        Invoke("PandaTouchMouthBefore", 1f);
    }

    /// <summary>
    /// Pandas the touch mouth before.
    /// </summary>
    protected void PandaTouchMouthBefore()
    {
        // Raises the event without a null check, so a subscriber must be attached before this
        // runs; P011Scene attaches one in its own Awake.
        OnPandaDrinked();
    }

    /// <summary>
    /// Pandas the touch mouth.
    /// </summary>
    public void PandaTouchMouth()
    {
        mHands.SetActive(false);

        WJUtils.FindGameObjectByName(mHead, "BubblePurplePs").GetComponent<ParticleSystem>().Play();
        BodyPartChange(WJUtils.FindGameObjectByName(mMouthes, "MouthFear"));

        // Two yoyo loops tilt the body to 5 degrees and back, ending at the starting rotation
        // after 1 s.
        transform.DOLocalRotate(new Vector3(0, 0, 5), 0.5f).SetLoops(2, LoopType.Yoyo);

        // down
        WJUtils.FindGameObjectByName(mEyes, "EyeLidsDown_01").SetActive(false);
        eyeLidsDown.SetActive(false);

        // head
        WJUtils.FindGameObjectByName(mHead, "FaceSwell").SetActive(false);

        // Purple bubbles play for 1.5 s before PandaTouchMouthAfter stops them.
        Invoke("PandaTouchMouthAfter", 1.5f);
    }

    /// <summary>
    /// Pandas the touch mouth after.
    /// </summary>
    protected void PandaTouchMouthAfter()
    {
        WJUtils.FindGameObjectByName(mHead, "FaceRed").SetActive(true);
        BodyPartChange(WJUtils.FindGameObjectByName(mMouthes, "MouthDaze"));
        WJUtils.FindGameObjectByName(mHead, "BubblePurplePs").GetComponent<ParticleSystem>().Stop();

        // Starts the bubble popping in the scene; like OnPandaDrinked it needs a subscriber.
        OnPandaTouchMouthAfter();
    }

    /// <summary>
    /// Pandas the game end.
    /// </summary>
    public void PandaGameEnd()
    {
        PandaMouth(WJUtils.FindGameObjectByName(mMouthes, "MouthOpen"), WJUtils.FindGameObjectByName(mMouthes, "MouthClose"), true);

        WJUtils.FindGameObjectByName(mHead, "FaceRed").SetActive(false);

        eyeLidsDown.SetActive(true);
        // Alpha is reset to 1 because the fade in PandaDrinkAfter left these lids transparent.
        eyeLidsDown.GetComponent<UITexture>().color = new Color(1, 1, 1, 1);
        BodyPartChange(WJUtils.FindGameObjectByName(mEyeBrows, "EyeBrows_01"));

        arms_01.SetActive(false);
        WJUtils.FindGameObjectByName(mArms, "Arms_03").SetActive(true);
    }
}
