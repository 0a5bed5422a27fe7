using UnityEngine;
using DG.Tweening;
using System;
using UnityEngine.UI;

/// <summary>
/// Lock preview for P004, with a dropping elephant and a blinking panda.
/// </summary>
public class P071_004Scene : PBaseScene
{
    private GameObject mOthers;
    private GameObject mElephant;
    private GameObject mEyesClose;
    private GameObject mPanda;
    private GameObject mTittle;

    protected override PageNumber GetPageNum()
    {
        return PageNumber.P071_004;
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
        PopupLockPanel();
    }

    protected override void SuperDestroy()
    {
        DOTween.Kill(mEyesClose);
        base.SuperDestroy();
    }

    protected override void OnFinishLoading()
    {
        base.OnFinishLoading();
    }

    protected void Initialize()
    {
        mPanda = WJUtils.FindGameObjectByName(mCenter, "panda");
        mOthers = WJUtils.FindGameObjectByName(mCenter, "Others");
        mElephant = WJUtils.FindGameObjectByName(mOthers, "elephant");
        mEyesClose = WJUtils.FindGameObjectByName(mPanda, "panda_eye_circle_close");
        mTittle = WJUtils.FindGameObjectByName(mCenter, "Tittle");
        // The looping TweenScale is held off until the intro bounce has finished, so the two scale
        // tweens never fight.
        mTittle.GetComponent<TweenScale>().enabled =false;
    }

    protected void GameStart()
    {
        mTittle.SetActive(true);
        Vector3 tempPos = mTittle.transform.localScale;
        mTittle.transform.localScale = Vector3.zero;
        mTittle.transform.DOScale(tempPos, 1).SetEase(Ease.OutBounce).OnComplete(()=>{
            mTittle.GetComponent<TweenScale>().enabled =true;
        });
        Common.PlaySoundEffect("P071:vo-girl-can-you-bath-elephant-sarah");
        Common.PlaySoundEffect("P071:004_click_baby");
        Vector3 tempElephantPos = mElephant.transform.localPosition;
        // The elephant starts 200 units above the top anchor and drops to its scene position over
        // 1 s.
        mElephant.transform.localPosition = new Vector3(tempElephantPos.x, mTop.transform.localPosition.y + 200);
        mElephant.transform.DOLocalMoveY(tempElephantPos.y, 1).SetEase(Ease.Linear);

        PandaBlinkClose();
    }

    protected void PopupLockPanel()
    {
        SceneLockPanel.Popup("ElephantShower", Store.StoreType.ElephantShower, "Icon_P004");
    }

    public override void GotoUnlockScene()
    {
        GotoScene("P004", "LoadingScene");
    }

    /// <summary>
    /// Blinks forever: after a random 1 to 9 s wait (the int Range excludes 10), the closed eyes
    /// fade in for 0.2 s and out for 0.2 s, then this method runs again. The chain is killed when
    /// the scene is destroyed.
    /// </summary>
    protected void PandaBlinkClose()
    {
        int delayTime = UnityEngine.Random.Range(1, 10);
        mEyesClose.SetActive(true);
        mEyesClose.GetComponent<UITexture>().color = new Color(1, 1, 1, 0);
        DOTween.ToAlpha(() => mEyesClose.GetComponent<UITexture>().color, x => mEyesClose.GetComponent<UITexture>().color = x, 1, 0.2f).SetDelay(delayTime).SetTarget(mEyesClose).OnComplete(delegate ()
        {
            DOTween.ToAlpha(() => mEyesClose.GetComponent<UITexture>().color, x => mEyesClose.GetComponent<UITexture>().color = x, 0, 0.2f).SetTarget(mEyesClose).OnComplete(PandaBlinkClose);
        });
    }
}
