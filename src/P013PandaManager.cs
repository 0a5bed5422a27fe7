using UnityEngine;
using System;
using DG.Tweening;
using UnityEngine.UI;

public class P013PandaManager : PBasePandaManager
{
    private GameObject mArms;
    private GameObject mEyeBrows;
    private GameObject mEyesBg;
    private Vector3 mEyesBgOriginPos;
    private GameObject mEyesSm;
    private Vector3 mEyesSmOriginPos;

    private GameObject mEyeLidsUp;
    private GameObject mEyeLidsDown;


    private GameObject mArmsStretch;//拉伸的那个手臂
    private GameObject mEyesClose1;

    private Vector3 mArmsStretchOriginAngel;//拉伸手臂的初始角度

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
        mArmsStretch.transform.DOKill();
        base.SuperDestroy();
    }

    protected void Initialize()
    {
        mArms = WJUtils.FindGameObjectByName(mBody, "Arms");
        mEyeBrows = WJUtils.FindGameObjectByName(mEyes, "EyeBrows");
        mEyesBg = WJUtils.FindGameObjectByName(mEyes, "EyesBg");
        mEyesSm = WJUtils.FindGameObjectByName(mEyes, "EyesSm");
        // Origin positions are captured before any tween moves these objects, so later moves can
        // return to them.
        mEyesBgOriginPos = mEyesBg.transform.localPosition;
        mEyesSmOriginPos = mEyesSm.transform.localPosition;
        mEyesClose1 = WJUtils.FindGameObjectByName(mEyes, "EyesClose_1");
        mEyeLidsUp = WJUtils.FindGameObjectByName(mEyes, "EyeLidsUp");
        mEyeLidsDown = WJUtils.FindGameObjectByName(mEyes, "EyeLidsDown");
        // Every arm pose starts hidden so only the one chosen later is shown.
        foreach (Transform item in mArms.transform)
        {
            item.gameObject.SetActive(false);
        }

        mArmsStretch = WJUtils.FindGameObjectByName(mArms, "ArmsStretch");
        // Saved so the rocking rotation can be offset from it and reset to it later.
        mArmsStretchOriginAngel = mArmsStretch.transform.localEulerAngles;
    }

    /// <summary>
    /// 吃柠檬前 
    /// </summary>
    public void PandaEatLemonBefore()
    {
        PandaBlinkClose();

        // Drops the large eyes 10 units; PandaEatLemonAfter moves them back to the saved origin.
        mEyesBg.transform.DOLocalMoveY(mEyesBgOriginPos.y - 10, 0.2f);

        BodyPartChange(WJUtils.FindGameObjectByName(mEyeBrows, "EyeBrows_01"));
        BodyPartChange(WJUtils.FindGameObjectByName(mArms, "Arms_01"));
        BodyPartChange(WJUtils.FindGameObjectByName(mMouthes, "MouthClose"));

    }

    /// <summary>
    /// 吃柠檬
    /// </summary>
    public void PandaEatLemon()
    {
        BodyPartChange(WJUtils.FindGameObjectByName(mArms, "Arms_02"));
    }

    public void PandaEatLemonAfter()
    {
        WJUtils.FindGameObjectByName(mArms, "Arms_02").SetActive(false);
        mArmsStretch.SetActive(true);
        // Infinite yoyo rocks the arm 5 degrees on Z and back; it keeps running until DOKill in
        // PandaDrinkJuiceBefore.
        mArmsStretch.transform.DOLocalRotate(mArmsStretchOriginAngel + new Vector3(0, 0, 5), 1).
            SetEase(Ease.Linear).SetLoops(-1, LoopType.Yoyo);

        Common.PlaySoundEffect("P013:vo-girl-oops-it-was-too-sour");
        Common.PlaySoundEffect("P013:baby_dedadedededa");

        GameObject mFaceThriller = WJUtils.FindGameObjectByName(mHead, "FaceThriller");
        mFaceThriller.SetActive(true);

        String path1 = "p000_panda/panda_layer_thriller1";
        String path2 = "p000_panda/panda_layer_thriller2";
        TextureChange(mFaceThriller.GetComponent<UITexture>(), path1, path2, 20);

        mEyeLidsDown.SetActive(true);
        // 闭嘴
        WJUtils.FindGameObjectByName(mMouthes, "MouthClose").SetActive(false);
        WJUtils.FindGameObjectByName(mHead, "FaceUnhappy").SetActive(true);

        // The eyes only return to their origin height here; once the move ends the large eyes and
        // brows are hidden and the small eyes take over.
        mEyesBg.transform.DOLocalMoveY(mEyesBgOriginPos.y, 0.3f).OnComplete(() =>
        {
            mEyesBg.SetActive(false);
            mEyesSm.SetActive(true);
            mEyeBrows.SetActive(false);
        }); ;

    }

    void TextureChange(UITexture mTexture, String path1, String path2, int times = 4, CallBack callBack = null)
    {
        // A count of zero hides the texture object and runs the optional callback; a negative
        // count never reaches zero and keeps recursing.
        if (times == 0)
        {
            mTexture.gameObject.SetActive(false);

            if (callBack != null)
            {
                callBack();
            }

            return;
        }
        // Even counts load path1 and odd counts path2, so with 20 the face alternates starting on
        // path1 and shows each texture ten times.
        if (times % 2 == 0)
        {
            mTexture.mainTexture = Resources.Load(Singleton<GameProgressDate>.Instance.GetTextureFilePath() + "/" + path1) as Texture;
        }
        else
        {
            mTexture.mainTexture = Resources.Load(Singleton<GameProgressDate>.Instance.GetTextureFilePath() + "/" + path2) as Texture;
        }
        // Tweening the captured counter down by one over 0.1 s acts as a timer; OnComplete then
        // recurses with the decremented value, so each texture shows for about 0.1 s.
        DOTween.To(() => { return times; }, x => times = x, times - 1, 0.1f).OnComplete(() =>
        {
            TextureChange(mTexture, path1, path2, times);
        });

    }
    /// <summary>
    ///  喝果汁
    /// </summary>
    public void PandaDrinkJuiceBefore()
    {
        mEyeLidsDown.SetActive(false);

        // Stops the endless yoyo rotation started after the lemon before the arm angle is reset
        // below.
        mArmsStretch.transform.DOKill();

        GameObject mTongue = WJUtils.FindGameObjectByName(WJUtils.FindGameObjectByName(mHead, "FaceUnhappy"), "tongue");
        mTongue.SetActive(false);
        mEyesSm.transform.DOLocalMove(new Vector3(-10, -27), 0.2f);

        mArmsStretch.transform.localEulerAngles = mArmsStretchOriginAngel;
        WJUtils.FindGameObjectByName(mArms, "ArmsStretchFlex").SetActive(true);

        ArmStretchFlex();

    }

    void ArmStretchFlex()
    {
        mArmsStretch.GetComponent<UITexture>().color = new Color(1, 1, 1, 1);
        // Fades the stretched arm to transparent after a 0.2 s delay, then restarts at full
        // opacity, giving an endless blink until a DOKill on this transform's tween target stops
        // it.
        DOTween.ToAlpha(() => mArmsStretch.GetComponent<UITexture>().color, x => mArmsStretch.GetComponent<UITexture>().color = x, 0, 0.2f).SetDelay(0.2f).SetTarget(mArmsStretch.transform).OnComplete(() =>
        {
            ArmStretchFlex();
        });
    }

    public void PandaDrinkJuice()
    {
        mEyesClose1.SetActive(true);
        WJUtils.FindGameObjectByName(mHead, "FaceUnhappy").SetActive(false);

        mArmsStretch.transform.DOKill();
        WJUtils.FindGameObjectByName(mArms, "ArmsStretch").SetActive(false);
        WJUtils.FindGameObjectByName(mArms, "ArmsStretchFlex").SetActive(false);
        BodyPartChange(WJUtils.FindGameObjectByName(mArms, "ArmsCross"));

        mEyesSm.transform.DOLocalMove(mEyesSmOriginPos, 0.2f);

        mEyeBrows.SetActive(true);
        BodyPartChange(WJUtils.FindGameObjectByName(mEyeBrows, "EyeBrows_02"));

        BodyPartChange(WJUtils.FindGameObjectByName(mMouthes, "MouthDrink"));

        WJUtils.FindGameObjectByName(mHead, "FaceSwell").SetActive(true);
        FadeOut(mEyesSm, 1f, 0.2f);
        FadeIn(mEyesBg, 0.2f);
    }


    public void PandaGameEnd()
    {
        FadeOut(mEyesClose1, 1f, 0.2f);
        mEyeLidsDown.SetActive(true);
        BodyPartChange(WJUtils.FindGameObjectByName(mArms, "Arms_06"));

        // The mouth and swollen face are swapped only when the eyelid fade finishes, so the happy
        // mouth appears after the eyes open.
        FadeOut(mEyeLidsDown, 1f, 0.2f, 0.2f, delegate
        {
            WJUtils.FindGameObjectByName(mMouthes, "MouthDrink").SetActive(false);
            PandaMouth(WJUtils.FindGameObjectByName(mMouthes, "MouthHappy"), WJUtils.FindGameObjectByName(mMouthes, "MouthSmile"), true);
            WJUtils.FindGameObjectByName(mHead, "FaceSwell").SetActive(false);
        });

    }
}
