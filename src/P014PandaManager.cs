using UnityEngine;
using DG.Tweening;

public class P014PandaManager : PBasePandaManager
{
    private GameObject mArms;
    private GameObject mFoot;
    private GameObject mLeftFoot;
    private GameObject mRightFoot;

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
        mArms = WJUtils.FindGameObjectByName(mBody, "Arms");
        mFoot = WJUtils.FindGameObjectByName(mBody, "Foot");
        // The feet are searched under mFoot, so it must be found first.
        mLeftFoot = WJUtils.FindGameObjectByName(mFoot, "LeftFoot");
        mRightFoot = WJUtils.FindGameObjectByName(mFoot, "RightFoot");

    }

    public void PandaGameEnd()
    {
        // arms
        WJUtils.FindGameObjectByName(mArms, "LeftArm").SetActive(true);
        WJUtils.FindGameObjectByName(mArms, "HandGood").SetActive(true);

        //eyes
        WJUtils.FindGameObjectByName(mEyes, "EyeLidsDown").SetActive(true);

        //mouth
        PandaMouth(
            WJUtils.FindGameObjectByName(mMouthes, "MouthSmile"),
            WJUtils.FindGameObjectByName(mMouthes, "MouthSmileClose")
            , true);

        //blink
        PandaBlinkClose();

        //foot 
        PandaFootFlex();
    }

    void PandaFootFlex()
    {
        PandaLeftFootFlex();
        PandaRightFootFlex();
    }

    void PandaLeftFootFlex()
    {
        // Integer overload, so the delay is a whole number of seconds from 0 to 9, never 10.
        float delayTime = Random.Range(0, 10);
        // Invoked by method name as a string, so renaming the target method silently stops the
        // flicker.
        Invoke("PandaLeftFootFlexDelay", delayTime);
    }

    void PandaLeftFootFlexDelay()
    {
        // Yoyo with two loops fades to alpha 0 in 0.1s and back in 0.1s, 0.2s in all.
        DOTween.ToAlpha(() => mLeftFoot.GetComponent<UITexture>().color,
                            x => mLeftFoot.GetComponent<UITexture>().color = x, 0, 0.1f)
        .SetLoops(2, LoopType.Yoyo)
        .OnComplete(() =>
        {
            // Each completion schedules the next flicker, so the loop never ends on its own;
            // calling PandaGameEnd again starts a second chain per foot.
            PandaLeftFootFlex();
            mLeftFoot.GetComponent<UITexture>().color = new Color(1, 1, 1, 1);
        });
    }

    void PandaRightFootFlex()
    {
        float delayTime = Random.Range(0, 10);
        Invoke("PandaRightFootFlexDelay", delayTime);
    }

    void PandaRightFootFlexDelay()
    {
        DOTween.ToAlpha(() => mRightFoot.GetComponent<UITexture>().color,
                            x => mRightFoot.GetComponent<UITexture>().color = x, 0, 0.1f)
        .SetLoops(2, LoopType.Yoyo)
        .OnComplete(() =>
        {
            PandaRightFootFlex();
            mRightFoot.GetComponent<UITexture>().color = new Color(1, 1, 1, 1);
        });
    }
}
