using UnityEngine;
using System.Xml.Serialization;
using System.Net.Sockets;
using DG.Tweening;

public class P010PandaManager : PBasePandaManager {

    private GameObject mEyeBrows;
    private GameObject mEyesBg;
    private Vector3 mEyesBgOriginPos;
    private GameObject mEyeBlood_1;
    private GameObject mEyeBlood_2;
    private GameObject mFoot;
    private GameObject leftFoot;
    private GameObject rightFoot;
    private Vector3 leftFootOriginAngle;
    private Vector3 rightFootOriginAngle;
    #region Awake && Start
    protected override void SuperStart()
    {
        base.SuperStart();
    }

    protected override void SuperAwake()
    {
        base.SuperAwake();
        Initialize();
    }

    protected override void SuperDestroy()
    {
        base.SuperDestroy();
    }
    #endregion

    #region CustomEvent
    public delegate void PandaEatAfter();
    public event PandaEatAfter OnPandaEatAfter;
    #endregion
    /// <summary>
    /// 初始化参数
    /// </summary>
    protected void Initialize()
    {
        mEyeBrows = WJUtils.FindGameObjectByName(mEyes, "EyeBrows");
        // Every brow variant starts hidden, so only the one activated later is visible.
        foreach (Transform t in mEyeBrows.transform)
        {
            t.gameObject.SetActive(false);
        }

        mEyesBg = WJUtils.FindGameObjectByName(mEyes, "EyesBg");
        mEyesBgOriginPos = mEyesBg.transform.localPosition;

        mEyeBlood_1 = WJUtils.FindGameObjectByName(mEyes, "EyeBlood_1");
        mEyeBlood_2 = WJUtils.FindGameObjectByName(mEyes, "EyeBlood_2");

        mFoot = WJUtils.FindGameObjectByName(mBody, "Foot");
        leftFoot = WJUtils.FindGameObjectByName(mFoot, "LeftFoot");
        rightFoot = WJUtils.FindGameObjectByName(mFoot, "RightFoot");

        // The foot stamp tweens stay off until PandaHot enables them.
        leftFoot.GetComponent<TweenRotation>().enabled = false;
        rightFoot.GetComponent<TweenRotation>().enabled = false;
        // Rest angles are captured while the rotation tweens are off, so they are the pose
        // PandaWipeFoam restores.
        leftFootOriginAngle = leftFoot.transform.localEulerAngles;
        rightFootOriginAngle = rightFoot.transform.localEulerAngles;
    }

    /// <summary>
    /// 开始眨眼
    /// </summary>
    public void PandaGameStart()
    {
        WJUtils.FindGameObjectByName(mEyeBrows, "EyeBrows_03").SetActive(true);
        FadeIn(WJUtils.FindGameObjectByName(mEyes, "EyeLidsDown"), 0.3f);
        FadeIn(WJUtils.FindGameObjectByName(mEyes, "EyeLidsUp_01"), 0.3f);
        // The eyes glance 17 units along local X over 0.2 s as play starts.
        mEyesBg.transform.DOLocalMoveX(mEyesBgOriginPos.x + 17, 0.2f);
    }

    /// <summary>
    /// 吃辣前睁眼皱眉张嘴
    /// </summary>
    public void EatPepperBefore()
    {
        // Snap back to the origin first, so the +17 X offset from PandaGameStart does not add to
        // this -12 Y move.
        mEyesBg.transform.localPosition = mEyesBgOriginPos;
        mEyesBg.transform.DOLocalMoveY(mEyesBgOriginPos.y - 12f, 0.2f).SetEase(Ease.Linear);
        WJUtils.FindGameObjectByName(mEyes, "EyeLidsUp_01").SetActive(false);
        BodyPartChange(WJUtils.FindGameObjectByName(mEyeBrows, "EyeBrows_04"));
        UITexture mEyeBroesUITex = WJUtils.FindGameObjectByName(mEyeBrows, "EyeBrows_04").GetComponent<UITexture>();

        // The worried brow fades to alpha 0.3 over 0.5 s, then the default EyeBrows_03 brow is
        // shown again.
        DOTween.ToAlpha(() => mEyeBroesUITex.color, x => mEyeBroesUITex.color = x, 0.3f, 0.5f).OnComplete(() =>
        {
            BodyPartChange(WJUtils.FindGameObjectByName(mEyeBrows, "EyeBrows_03"));
        });

        WJUtils.FindGameObjectByName(mBody, "Arms_01").SetActive(false);
        WJUtils.FindGameObjectByName(mBody, "Arms_02").SetActive(true);
    }

    /// <summary>
    /// 吃辣时
    /// </summary>
    public void EatPepper()
    {
        WJUtils.FindGameObjectByName(mMouthes, "MouthClose").SetActive(false);
        PandaMouth(WJUtils.FindGameObjectByName(mMouthes, "MouthSmile"), WJUtils.FindGameObjectByName(mMouthes, "MouthSmileClose"), false);
        // Invoke looks up the method by its string name, so renaming EatPepperAfter without
        // updating this string silently stops the sequence.
        Invoke("EatPepperAfter", 2f);
    }

    /// <summary>
    /// 吃辣后
    /// </summary>
    public void EatPepperAfter()
    {
        StopPandaMouthBlink();
        WJUtils.FindGameObjectByName(mMouthes, "MouthSmile").SetActive(false);
        WJUtils.FindGameObjectByName(mMouthes, "MouthSmileClose").SetActive(false);
        BodyPartChange(WJUtils.FindGameObjectByName(mMouthes, "MouthClose"));
        // This is an absolute local position of (-7, 1, 0), not an offset from mEyesBgOriginPos.
        mEyesBg.transform.DOLocalMove(new Vector3(-7, 1f), 0.2f);
        WJUtils.FindGameObjectByName(mBody, "Arms_02").SetActive(false);
        WJUtils.FindGameObjectByName(mBody, "ArmsCross").SetActive(true);
        GameObject mHeadWater = WJUtils.FindGameObjectByName(mHead, "FaceSwell");
        mHeadWater.SetActive(true);
        Common.PlaySoundEffect("P010:babybaby_gargle");
        // The two cheek halves each shrink to 95% and back over 0.2 s per leg. 12 yoyo loops make
        // 6 full pulses, about 2.4 s. The second half starts 0.1 s later so the cheeks pulse out
        // of step.
        mHeadWater.transform.GetChild(0).transform.DOScale(mHeadWater.transform.GetChild(0).transform.localScale * 0.95f, 0.2f).SetLoops(12, LoopType.Yoyo);
        // This OnComplete is on the delayed half, so it fires last, at about 2.5 s, once both
        // cheeks have settled.
        mHeadWater.transform.GetChild(1).transform.DOScale(mHeadWater.transform.GetChild(1).transform.localScale * 0.95f, 0.2f).SetDelay(0.1f).SetLoops(12, LoopType.Yoyo).OnComplete(() =>
        {
            Common.StopSoundEffect("P010:babybaby_gargle");
            Common.PlaySoundEffect("P010:baby_yiyiyaya");
            BodyPartChange(WJUtils.FindGameObjectByName(mEyeBrows, "EyeBrows_04"));
            WJUtils.FindGameObjectByName(mEyes, "EyeLidsDown").SetActive(false);
            // EyesBg is moved back to its origin before it is hidden, so the FadeIn in
            // PandaWipeFoam shows it at its original place.
            mEyesBg.transform.DOLocalMove(mEyesBgOriginPos, 0.2f).OnComplete(() => {
                //把原本的眨眼面板隐藏
                mEyesBg.SetActive(false);
                WJUtils.FindGameObjectByName(mEyes, "EyesSm").SetActive(true);
                WJUtils.FindGameObjectByName(mEyes, "EyeLidsDown").SetActive(true);
            });

            //眼泪出现的动画
            GameObject mEyeTear = WJUtils.FindGameObjectByName(mEyes, "EyeTear");
            mEyeTear.SetActive(true);

            // The tears start fully transparent so the 0.2 s fade below always runs from 0 to 1.
            WJUtils.FindGameObjectByName(mEyeTear, "EyeTearLeft").GetComponent<UITexture>().color = new Color(1, 1, 1, 0);
            WJUtils.FindGameObjectByName(mEyeTear, "EyeTearRight").GetComponent<UITexture>().color = new Color(1, 1, 1, 0);

            DOTween.ToAlpha(() => WJUtils.FindGameObjectByName(mEyeTear, "EyeTearLeft").GetComponent<UITexture>().color,
                x => WJUtils.FindGameObjectByName(mEyeTear, "EyeTearLeft").GetComponent<UITexture>().color = x, 1f, 0.2f);
            DOTween.ToAlpha(() => WJUtils.FindGameObjectByName(mEyeTear, "EyeTearRight").GetComponent<UITexture>().color,
                x => WJUtils.FindGameObjectByName(mEyeTear, "EyeTearRight").GetComponent<UITexture>().color = x, 1f, 0.2f);

            //于脸红之前出现，以免在睁眼睛之间页面睁开了眼但是脸还没有红
            Invoke("PandaHotBefore", 2f);
        });
    }

    /// <summary>
    /// 脸红前的一小段表情
    /// </summary>
    protected void PandaHotBefore()
    {
        WJUtils.FindGameObjectByName(mEyes, "EyeLidsDown").SetActive(false);
        WJUtils.FindGameObjectByName(mEyes, "EyeTear").SetActive(false);

        WJUtils.FindGameObjectByName(mBody, "ArmsCross").SetActive(false);
        WJUtils.FindGameObjectByName(mHead, "FaceSwell").SetActive(false);
        GameObject mMouthHot = WJUtils.FindGameObjectByName(mMouthes, "MouthFear");
        BodyPartChange(mMouthHot);
        mEyeBlood_1.SetActive(true);
        mEyeBlood_2.SetActive(true);
        // SetLoops(-1) keeps the mouth pulsing until the tween is killed.
        mMouthHot.transform.DOScale(mMouthHot.transform.localScale * 0.95f, 0.1f).SetLoops(-1, LoopType.Yoyo);

        GameObject tongueRed = WJUtils.FindGameObjectByName(mMouthHot, "MouthFear_2");
        // The red tongue starts at alpha 0, then pulses between 0 and 1 every 0.5 s with no end.
        tongueRed.GetComponent<UIWidget>().alpha = 0;
        DOTween.To(() => tongueRed.GetComponent<UIWidget>().alpha, x => tongueRed.GetComponent<UIWidget>().alpha = x, 1, 0.5f).SetLoops(-1, LoopType.Yoyo);

        Common.PlaySoundEffect("P010:vo-girl-oh-no");
        Common.PlaySoundEffect("P010:train_didi");

        // Raised only after the fear mouth, eye blood and sounds are set, so listeners see the
        // panda already reacting.
        OnPandaEatAfter();
    }

    /// <summary>
    /// 脸红
    /// </summary>
    public void PandaHot()
    {
        GameObject mFaceHot = WJUtils.FindGameObjectByName(mHead, "FaceHot");
        mFaceHot.SetActive(true);
        // The red face fades to alpha 0 and back every 0.4 s, looping with no end.
        DOTween.ToAlpha(() => mFaceHot.GetComponent<UITexture>().color, x => mFaceHot.GetComponent<UITexture>().color = x, 0, 0.4f).SetLoops(-1, LoopType.Yoyo);

        WJUtils.FindGameObjectByName(mBody, "ArmsStretch").SetActive(true);
        //身体脚部旋转展现烫
        leftFoot.GetComponent<TweenRotation>().enabled = true;
        rightFoot.GetComponent<TweenRotation>().enabled = true;
    }

    /// <summary>
    /// 泡沫出现后的表情变化
    /// </summary>
    public void PandaFoam()
    {
        mEyeBlood_1.SetActive(false);
        mEyeBlood_2.SetActive(false);
    }

    /// <summary>
    /// 擦掉泡沫后
    /// </summary>
    public void PandaWipeFoam()
    {
        FadeOut(WJUtils.FindGameObjectByName(mBody, "ArmsStretch"), 1, 0.3f);
        leftFoot.GetComponent<TweenRotation>().enabled = false;
        rightFoot.GetComponent<TweenRotation>().enabled = false;
        // Disabling a TweenRotation leaves the foot at its last angle, so the captured rest angle
        // is written back.
        leftFoot.transform.localEulerAngles = leftFootOriginAngle;
        rightFoot.transform.localEulerAngles = rightFootOriginAngle;
        WJUtils.FindGameObjectByName(mBody, "Arms_01").SetActive(true);
        BodyPartChange(WJUtils.FindGameObjectByName(mMouthes, "MouthDaze"));

        WJUtils.FindGameObjectByName(mHead, "FaceHot").SetActive(false);
        WJUtils.FindGameObjectByName(mEyes, "EyesSm").SetActive(false);
        // EyesBg was hidden when the squinting eyes replaced it, so it fades back in here along
        // with the upper lid.
        FadeIn(mEyesBg, 1f);
        FadeIn(WJUtils.FindGameObjectByName(mEyes, "EyeLidsUp_01"), 1f);
    }

    /// <summary>
    /// 游戏过关时的表情动作
    /// </summary>
    public void PandaGameEnd()
    {
        BodyPartChange(WJUtils.FindGameObjectByName(mMouthes, "MouthClose"));
        BodyPartChange(WJUtils.FindGameObjectByName(mEyeBrows, "EyeBrows_02"));

        WJUtils.FindGameObjectByName(mBody, "Arms_01").SetActive(false);
        WJUtils.FindGameObjectByName(mBody, "ArmsCross").SetActive(true);

        WJUtils.FindGameObjectByName(mEyes, "EyeLidsUp_01").SetActive(false);
    }
}
