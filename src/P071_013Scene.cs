using UnityEngine;
using DG.Tweening;

/// <summary>
/// Preview screen for the lemon mini-game; it sets up the purchase prompt and loads P013 once
/// unlocked.
/// </summary>
public class P071_013Scene : PBaseScene 
{
    private GameObject mTittle;
    private GameObject mParer;
    private GameObject mKnife;

	public P071_013Scene(): base () {}


	protected override PageNumber GetPageNum()
	{
		return PageNumber.P071_013;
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
        base.SuperDestroy();
	}
	
	protected override void OnFinishLoading()
	{
		base.OnFinishLoading();
	}

    protected void Initialize()
    {
        mTittle = WJUtils.FindGameObjectByName(mCenter, "Tittle");   
        mParer = WJUtils.FindGameObjectByName(mCenter, "parer");
        mParer.GetComponent<TweenPosition>().enabled=false;

        mKnife = WJUtils.FindGameObjectByName(mCenter, "knife");
        // The knife's NGUI scale loop stays off until the DOTween pulse below finishes.
        mKnife.GetComponent<TweenScale>().enabled = false;       
    }
    protected void GameStart()
    {       
       
        mTittle.SetActive(true);
        Common.PlaySoundEffect("P071:vo-girl-baby-lu-wants-to-taste-lemon");
        //声音
        Common.PlaySoundEffect("P071:013_baby_ayideidei");

        Vector3 MachineTarget = mParer.transform.localPosition;
        // The parer drops from 200 units above the top anchor, and its position loop starts only
        // once it has landed.
        mParer.transform.localPosition = new Vector3(MachineTarget.x,mTop.transform.localPosition.y+200f);
        mParer.transform.DOLocalMoveY(MachineTarget.y,0.5f).OnComplete(delegate()
        {
            mParer.GetComponent<TweenPosition>().enabled=true;
        });

        // Shrinks the knife by 0.1 on each axis and back; two Yoyo loops make one full pulse that
        // ends at the original scale.
        mKnife.transform.DOScale(mKnife.transform.localScale - Vector3.one * 0.1F, 0.5f).SetLoops(2,LoopType.Yoyo).OnComplete(delegate()
        {
            mKnife.GetComponent<TweenScale>().enabled=true;
        });
    }

    protected void PopupLockPanel()
    {
        SceneLockPanel.Popup("LemonSnack", Store.StoreType.LemonSnack, "Icon_P013");
    }
    
    public override void GotoUnlockScene()
    {
        GotoScene("P013", "LoadingScene");
    }



}
