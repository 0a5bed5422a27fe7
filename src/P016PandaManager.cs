using UnityEngine;
using DG.Tweening;

public class P016PandaManager : PBasePandaManager
{
    GameObject mFoot;
    GameObject mArms;

    GameObject mLeftFoot;
    GameObject mRightFoot;

    GameObject mEyeBrows;

    override protected void SuperAwake()
    {
        base.SuperAwake();
        Initialize();
    }

    override protected void SuperDestroy()
    {
        base.SuperDestroy();
    }

    override protected void SuperStart()
    {
        base.SuperStart();
    }

    protected void Initialize()
    {
        mFoot = WJUtils.FindGameObjectByName(mBody, "Foot");     
        mArms = WJUtils.FindGameObjectByName(mBody, "Arms");
     
        mLeftFoot = WJUtils.FindGameObjectByName(mFoot, "LeftFoot");
        mRightFoot = WJUtils.FindGameObjectByName(mFoot, "RightFoot");

        mEyeBrows = WJUtils.FindGameObjectByName(mEyes, "EyeBrows");
    }


    public void PandaGameStart()
    {
        // The front arms hide while the back arms show during play; PandaGameEnd swaps them back.
        mArms.SetActive(false);

        WJUtils.FindGameObjectByName(mBody, "ArmsBack").SetActive(true);

        PandaMouth(WJUtils.FindGameObjectByName(mMouthes, "MouthDaze"), WJUtils.FindGameObjectByName(mMouthes, "MouthClose"), true);
        PandaFootFlex();
        PandaBlinkClose();
    }

    public void PandaGameEnd()
    {
        // The mouth blink has to stop before the daze and close mouths are hidden, or it could
        // switch one of them back on.
        StopPandaMouthBlink();

        WJUtils.FindGameObjectByName(mMouthes, "MouthDaze").SetActive(false);
        WJUtils.FindGameObjectByName(mMouthes, "MouthClose").SetActive(false);

        PandaMouth(WJUtils.FindGameObjectByName(mMouthes, "MouthSmile"), WJUtils.FindGameObjectByName(mMouthes, "MouthSmileClose"), true);

        WJUtils.FindGameObjectByName(mBody, "ArmsBack").SetActive(false);

        mArms.SetActive(true);

        // Every arm child is hidden first so that only LeftArm and HandGood show in the cheering
        // pose.
        foreach (Transform child in mArms.transform)
        {
            child.gameObject.SetActive(false);
        }

        BodyPartChange(WJUtils.FindGameObjectByName(mEyeBrows, "EyeBrows_01"));
        WJUtils.FindGameObjectByName(mArms, "LeftArm").SetActive(true);
        WJUtils.FindGameObjectByName(mArms, "HandGood").SetActive(true);
    }

    void PandaFootFlex()
    {
        PandaLeftFootFlex();
        PandaRightFootFlex();
    }
    void PandaLeftFootFlex()
    {
        // Random.Range with two int arguments returns an int in 0..9 with the upper bound
        // excluded, so each foot waits a whole number of seconds, from 0 to 9, before it flexes.
        float delay = UnityEngine.Random.Range(0, 10);
        Invoke("PandaLeftFootFlexDelay", delay);
    }
    void PandaLeftFootFlexDelay()
    {
        // Fades the foot to alpha 0 over 0.1 s, and the single Yoyo loop brings it back, so one
        // flex is a 0.2 s flicker.
        DOTween.ToAlpha(() =>
        {
            return mLeftFoot.GetComponent<UITexture>().color;
        }, x =>
        {
            mLeftFoot.GetComponent<UITexture>().color = x;
        }, 0, 0.1f).SetLoops(2, LoopType.Yoyo).OnComplete(() => {
            // Queues the next flex with a fresh random delay, so the feet keep flexing on their
            // own timers until Invoke is cancelled on this object.
            PandaLeftFootFlex();
            // Forces the foot fully opaque so a flex cut short cannot leave it faded.
            mLeftFoot.GetComponent<UITexture>().color = new Color(1, 1, 1, 1);
        });
    }

    void PandaRightFootFlex()
    {
        // Uses its own random delay, separate from the left foot, so the two feet flex out of
        // step.
        float delay = UnityEngine.Random.Range(0, 10);
        Invoke("PandaRightFootFlexDelay", delay);
    }
    void PandaRightFootFlexDelay()
    {
        DOTween.ToAlpha(() =>
        {
            return mRightFoot.GetComponent<UITexture>().color;
        }, x =>
        {
            mRightFoot.GetComponent<UITexture>().color = x;
        }, 0, 0.1f).SetLoops(2, LoopType.Yoyo).OnComplete(() => {
            PandaRightFootFlex();
            mRightFoot.GetComponent<UITexture>().color = new Color(1, 1, 1, 1);
        });
    }
}
