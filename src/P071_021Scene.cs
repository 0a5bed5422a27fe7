using UnityEngine;
using DG.Tweening;

/// <summary>
/// Preview screen for the diaper mini-game; it sets up the purchase prompt and loads P021 once
/// unlocked.
/// </summary>
public class P071_021Scene : PBaseScene 
{
    private GameObject mTittle;
    private GameObject mPanda;
    private GameObject mEyesClose;
    private GameObject mDiaper;

	public P071_021Scene(): base () {}


	protected override PageNumber GetPageNum()
	{
		return PageNumber.P071_021;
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
        PopupLockPanel();
        HideAds();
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
        mTittle = WJUtils.FindGameObjectByName(mCenter, "Tittle");
        mTittle.GetComponent<TweenScale>().enabled = false;

        mPanda = WJUtils.FindGameObjectByName(mCenter, "panda");
        // The closed-eye overlay is looked up inside the panda node.
        mEyesClose = WJUtils.FindGameObjectByName(mPanda, "panda_eye_close");

        mDiaper = WJUtils.FindGameObjectByName(mCenter, "diaper");
        // The diaper's NGUI scale loop stays off until its bounce-in below finishes.
        mDiaper.GetComponent<TweenScale>().enabled = false;
    }
    protected void GameStart()
    {
        mTittle.SetActive(true);
        Vector3 TitleTarget = mTittle.transform.localScale;
        mTittle.transform.localScale = Vector3.zero;
        mTittle.transform.DOScale(TitleTarget, 1f).SetEase(Ease.OutBounce).OnComplete(delegate()
        {           
            mTittle.GetComponent<TweenScale>().enabled = true;
        });

        PandaBlinkClose();

        Common.PlaySoundEffect("P071:vo-girl-lets-change-her-diaper");
        //声音
        Common.PlaySoundEffect("P071:021_baby_oho");

        GameObject mYellow = WJUtils.FindGameObjectByName(mCenter, "vail_yellow");
        Vector3 YellowTarget = mYellow.transform.localPosition;
        // The yellow vail slides in from the left anchor's x to its placed x, keeping y.
        mYellow.transform.localPosition = new Vector3(mLeft.transform.localPosition.x, YellowTarget.y);
        mYellow.transform.DOLocalMoveX(YellowTarget.x, 0.5f);

        GameObject mBottle = WJUtils.FindGameObjectByName(mCenter, "powder_bottle");
        Vector3 BottleTarget = mBottle.transform.localPosition;
        // The powder bottle drops from the top anchor's height to its placed y.
        mBottle.transform.localPosition = new Vector3(BottleTarget.x,mTop.transform.localPosition.y);
        mBottle.transform.DOLocalMoveY(BottleTarget.y, 0.5f);

        
        // The diaper pops in from zero to its placed scale, then its NGUI scale loop takes over.
        Vector3 DiaperTarget = mDiaper.transform.localScale;
        mDiaper.transform.localScale = Vector3.zero;
        mDiaper.transform.DOScale(DiaperTarget, 1f).SetEase(Ease.OutBounce).OnComplete(delegate()
        {           
            mDiaper.GetComponent<TweenScale>().enabled = true;
        });

      
    }
    protected void PopupLockPanel()
    {
        SceneLockPanel.Popup("Diaper", Store.StoreType.Diaper, "Icon_P021");
    }
    
    public override void GotoUnlockScene()
    {
        GotoScene("P021", "LoadingScene");
    }

    protected void PandaBlinkClose()
    {
        // Each blink waits 1 to 9 whole seconds before starting, then fades in and out over 0.2s
        // each and calls itself again.
        int Rendom = Random.Range(1, 10);
        mEyesClose.SetActive(true);
        mEyesClose.GetComponent<UITexture>().color = new Color(1, 1, 1, 0);
        DOTween.ToAlpha(() => mEyesClose.GetComponent<UITexture>().color, x => mEyesClose.GetComponent<UITexture>().color = x, 1, 0.2f).SetDelay(Rendom).SetTarget(mEyesClose).OnComplete(delegate()
        {
            DOTween.ToAlpha(() => mEyesClose.GetComponent<UITexture>().color, x => mEyesClose.GetComponent<UITexture>().color = x, 0, 0.2f).SetTarget(mEyesClose).OnComplete(PandaBlinkClose);
        });
    }
}
