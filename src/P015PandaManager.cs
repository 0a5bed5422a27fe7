using DG.Tweening;
using UnityEngine;

public class P015PandaManager : PBasePandaManager
{
    #region ProtectedMethod
    GameObject mFoot;
    GameObject mArms;
    GameObject mLeftFoot;
    GameObject mRightFoot;

    protected override void SuperAwake()
    {
        base.SuperAwake();
        Initialize();
    }

    protected override void SuperStart()
    {
        base.SuperStart();
    }

    protected override void SuperDestroy()
    {
        base.SuperDestroy();
    }

    protected void Initialize()
    {
        // Needs "Arms" and "Foot" under mBody, and both feet under "Foot". The flex tweens and the
        // end pose look these up.
        mArms = WJUtils.FindGameObjectByName(mBody, "Arms");
        mFoot = WJUtils.FindGameObjectByName(mBody, "Foot");
        mLeftFoot = WJUtils.FindGameObjectByName(mFoot, "LeftFoot");
        mRightFoot = WJUtils.FindGameObjectByName(mFoot, "RightFoot");
    }
    #endregion

    /// <summary>
    /// Pose for the drying phase: a dazed mouth, eyes closing and both feet twitching on their own
    /// random timers.
    /// </summary>
    public void PandaWaterDryer()
    {
        PandaMouth(WJUtils.FindGameObjectByName(mMouthes, "MouthDaze"),
            WJUtils.FindGameObjectByName(mMouthes, "MouthClose"), true);

        PandaBlinkClose();
        WJUtils.FindGameObjectByName(mEyes, "EyeLidsDown").SetActive(true);

        PandaFootFlex();
    }

    public void PandaGameEnd()
    {
        // Stops the drying-phase mouth and blink before the smile is set, so the two animations do
        // not both drive the mouth.
        StopPandaMouthBlink();
        WJUtils.FindGameObjectByName(mEyes, "HappyBrows").SetActive(true);
        WJUtils.FindGameObjectByName(mMouthes, "MouthDaze").SetActive(false);
        WJUtils.FindGameObjectByName(mMouthes, "MouthClose").SetActive(false);
        PandaMouth(WJUtils.FindGameObjectByName(mMouthes, "MouthSmile"),
            WJUtils.FindGameObjectByName(mMouthes, "MouthSmileClose"), true);

        WJUtils.FindGameObjectByName(mArms, "RightArm").SetActive(false);
        WJUtils.FindGameObjectByName(mArms, "HandGood").SetActive(true);
    }

    private void PandaFootFlex()
    {
        PandaLeftFootFlex();
        PandaRightFootFlex();
    }

    private void PandaLeftFootFlex()
    {
        // The int overload of Random.Range gives a whole-second delay from 0 to 9, with 10
        // excluded.
        float delayTime = Random.Range(0, 10);
        Invoke("PandaLeftFootFlexDelay", delayTime);
    }

    private void PandaLeftFootFlexDelay()
    {
        // Fades the foot to alpha 0 in 0.1 s and back again (2 yoyo loops). It then schedules the
        // next flex, so this repeats for as long as the object lives.
        DOTween.ToAlpha(() => mLeftFoot.GetComponent<UITexture>().color, x => mLeftFoot.GetComponent<UITexture>().color = x, 0, 0.1f).SetLoops(2, LoopType.Yoyo).OnComplete(() =>
        {
            PandaLeftFootFlex();
            // Integer division makes each 255 / 255 equal 1, so the foot goes back to fully opaque
            // white.
            mLeftFoot.GetComponent<UITexture>().color = new Color(255 / 255, 255 / 255, 255/ 255, 1);
        });
    }

    private void PandaRightFootFlex()
    {
        float delayTime = Random.Range(0, 10);
        Invoke("PandaRightFootFlexDelay", delayTime);
    }

    private void PandaRightFootFlexDelay()
    {
        // Same cycle as the left foot, but on its own random delay so the feet move out of step.
        DOTween.ToAlpha(() => mRightFoot.GetComponent<UITexture>().color, x => mRightFoot.GetComponent<UITexture>().color = x, 0, 0.1f).SetLoops(2, LoopType.Yoyo).OnComplete(() => 
        {
            PandaRightFootFlex();
            mRightFoot.GetComponent<UITexture>().color = new Color(255 / 255, 255 / 255, 255 / 255, 1);
        });
    }
}
