using UnityEngine;
using DG.Tweening;

/// <summary>
/// Preview screen for the vacuum cleaner mini-game, with blinking eyes, mouth and feet on the
/// panda.
/// </summary>
public class P071_017Scene : PBaseScene 
{
    private GameObject mTittle;
    private GameObject mPanda;
    private GameObject mMouthOpen;
    private GameObject mMouthClose;
    private GameObject mLeftFoot;
    private GameObject mRightFoot;
    private GameObject mEyesClose;

	public P071_017Scene(): base () {}


	protected override PageNumber GetPageNum()
	{
		return PageNumber.P071_017;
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
        // The names are matched as they are in the scene, spelling included, so renaming them in
        // the scene breaks these lookups.
        mMouthOpen = WJUtils.FindGameObjectByName(mPanda, "panda_mouse");
        mMouthClose = WJUtils.FindGameObjectByName(mPanda, "panda_mouse_close");
        mLeftFoot = WJUtils.FindGameObjectByName(mPanda, "panda_food_left_normal");
        mRightFoot= WJUtils.FindGameObjectByName(mPanda,"panda_food_right_normal");
        mEyesClose = WJUtils.FindGameObjectByName(mPanda, "panda_close");

        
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
        PandaMouthDelay();
        PandaFootFlex();

        Common.PlaySoundEffect("P071:vo-girl-can-you-tidy-up-this-mess");
        //声音
        Common.PlaySoundEffect("P071:017_baby_oho");

        GameObject mTrash = WJUtils.FindGameObjectByName(mCenter, "trash");
        Vector3 TrashTarget = mTrash.transform.localPosition;
        // The trash starts 100 units below the bottom anchor; OutBack with overshoot 1 lets it
        // pass its target a little before it settles.
        mTrash.transform.localPosition = new Vector3(TrashTarget.x,mBottom.transform.localPosition.y - 100F);
        mTrash.transform.DOLocalMoveY(TrashTarget.y, 1f).SetEase(Ease.OutBack,1);

        GameObject mBottle = WJUtils.FindGameObjectByName(mCenter, "bottle_clean");
        Vector3 BottleTarget = mBottle.transform.localPosition;
        mBottle.transform.localPosition = new Vector3(BottleTarget.x, mTop.transform.localPosition.y);
        mBottle.transform.DOLocalMoveY(BottleTarget.y, 0.5f);
       
        GameObject mCleaner = WJUtils.FindGameObjectByName(mCenter, "cleaner");
        Vector3 CleanerTarget = mCleaner.transform.localPosition;
        // The cleaner slides in from the right anchor's x to its placed x, keeping y.
        mCleaner.transform.localPosition=new Vector3(mRight.transform.localPosition.x,CleanerTarget.y);
        mCleaner.transform.DOLocalMoveX(CleanerTarget.x, 1f);
    }

    protected void PopupLockPanel()
    {
        SceneLockPanel.Popup("VacuumCleaner", Store.StoreType.VacuumCleaner, "Icon_P017");
    }

    public override void GotoUnlockScene()
    {
        GotoScene("P017", "LoadingScene");
    }


    protected void PandaBlinkClose()
    {
        // The whole-second delay before each blink is 1 to 9, because the upper bound is excluded.
        int Rendom = Random.Range(1, 10);
        mEyesClose.SetActive(true);
        mEyesClose.GetComponent<UITexture>().color = new Color(1, 1, 1, 0);
        DOTween.ToAlpha(() => mEyesClose.GetComponent<UITexture>().color, x => mEyesClose.GetComponent<UITexture>().color = x, 1, 0.2f).SetDelay(Rendom).SetTarget(mEyesClose).OnComplete(delegate()
        {
            DOTween.ToAlpha(() => mEyesClose.GetComponent<UITexture>().color, x => mEyesClose.GetComponent<UITexture>().color = x, 0, 0.2f).SetTarget(mEyesClose).OnComplete(PandaBlinkClose);
        });
    }
    protected void PandaMouthDelay()
    {
        // The delay is a whole number of seconds from WJUtils.RandomInt, stored as a float for
        // Invoke.
        float Randome = WJUtils.RandomInt(10);
        Invoke("PandaMouthBlink",Randome);
    }

    protected void PandaMouthBlink()
    {
        // Once StopPandaMouthBlink clears mMouthClose, the next call does nothing and the mouth
        // loop ends.
        if (mMouthClose != null)
        {
            mMouthClose.SetActive(true);
            mMouthClose.GetComponent<UITexture>().color = new Color(1, 1, 1, 0);
            // The closed mouth fades in over 0.3s, is hidden, and the next delay is scheduled.
            DOTween.ToAlpha(() => mMouthClose.GetComponent<UITexture>().color, x => mMouthClose.GetComponent<UITexture>().color = x, 1, 0.3f).OnComplete(delegate()
            {
                mMouthClose.SetActive(false);
                PandaMouthDelay();
            });
        }
    }
    protected void StopPandaMouthBlink()
    {
        // This cancels invokes by the name "PandaMouthDelay", while the scheduled method is
        // "PandaMouthBlink"; the null field below is what stops the loop.
        CancelInvoke("PandaMouthDelay");
        mMouthClose = null;
    }
    private void PandaFootFlex()
    {
        PandaLeftFootFlex();
        PandaRightFootFlex();
    }
    private void PandaLeftFootFlex()
    {
        // The float overload of Random.Range is used here, so the delay is any value from 0 to 10
        // seconds, not only whole numbers.
        float Randome = Random.Range(0, 10);
        Invoke("PandaLeftFootFlexDelay",Randome);
    }

    private void PandaLeftFootFlexDelay()
    {
        // Fades the foot out over 0.1s and back in; full alpha is set again after the loop, and
        // the next flex is scheduled on its own random delay.
        DOTween.ToAlpha(() => mLeftFoot.GetComponent<UITexture>().color, x => mLeftFoot.GetComponent<UITexture>().color = x, 0, 0.1f).SetLoops(2, LoopType.Yoyo).OnComplete(delegate()
        {
            PandaLeftFootFlex();
            mLeftFoot.GetComponent<UITexture>().color = new Color(1f, 1f, 1f, 1f);
        });
    }
    private void PandaRightFootFlex()
    {
        float Randome = Random.Range(0, 10);
        Invoke("PandaRightFootFlexDelay", Randome);
    }
    private void PandaRightFootFlexDelay()
    {
        DOTween.ToAlpha(() => mRightFoot.GetComponent<UITexture>().color, x => mRightFoot.GetComponent<UITexture>().color= x, 0, 0.1f).SetLoops(2, LoopType.Yoyo).OnComplete(delegate()
        {
            PandaRightFootFlex();
            mRightFoot.GetComponent<UITexture>().color = new Color(1f, 1f, 1f, 1f);
        });
    }

    
}
