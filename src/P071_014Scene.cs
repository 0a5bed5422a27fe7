using UnityEngine;
using DG.Tweening;

/// <summary>
/// Preview screen for the closet mini-game; it sets up the purchase prompt and loads P014 once
/// unlocked.
/// </summary>
public class P071_014Scene : PBaseScene 
{
    private GameObject mOthers;
    private GameObject mTittle;


	public P071_014Scene(): base () {}


	protected override PageNumber GetPageNum()
	{
		return PageNumber.P071_014;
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
        // The socks and shoe are looked up under this node, not under mCenter.
        mOthers = WJUtils.FindGameObjectByName(mCenter, "Others");
        mTittle = WJUtils.FindGameObjectByName(mCenter, "Tittle");
        mTittle.GetComponent<TweenScale>().enabled = false;

       
      
        
    }
    protected void GameStart()
    {       
     
        mTittle.SetActive(true);
        // The title's scale in the scene is the target; it bounces up from zero and then hands
        // over to its NGUI scale loop.
        Vector3 TitleTarget = mTittle.transform.localScale;
        mTittle.transform.localScale= Vector3.zero;
        mTittle.transform.DOScale(TitleTarget, 1f).SetEase(Ease.OutBounce).OnComplete(delegate(){           
            mTittle.GetComponent<TweenScale>().enabled=true;
        });

        Common.PlaySoundEffect("P071:vo-girl-help-lu-to-clean-her-closet");
        //声音
        Common.PlaySoundEffect("P071:014_baby_oho");
     
        GameObject mSocks = WJUtils.FindGameObjectByName(mOthers, "socks_02_2");
        Vector3 Target=mSocks.transform.localScale;
        // The socks pop in from zero scale to their placed scale; no loop follows.
        mSocks.transform.localScale=Vector3.zero;
        mSocks.transform.DOScale(Target, 1f).SetEase(Ease.OutBounce);

        GameObject mShoe = WJUtils.FindGameObjectByName(mOthers, "shoe_05_2");
        Vector3 ShoeTaget = mShoe.transform.localPosition;
        // The shoe and the panda rise from the bottom anchor's height to their placed y over 1s,
        // keeping x.
        mShoe.transform.localPosition = new Vector3(ShoeTaget.x,mBottom.transform.localPosition.y);
        mShoe.transform.DOLocalMoveY(ShoeTaget.y, 1f);

        GameObject mPanda = WJUtils.FindGameObjectByName(mCenter, "panda");
        Vector3 PandaTaget=mPanda.transform.localPosition;
        mPanda.transform.localPosition = new Vector3(PandaTaget.x,mBottom.transform.localPosition.y);
        mPanda.transform.DOLocalMoveY(PandaTaget.y, 1f);

    }

    protected void PopupLockPanel()
    {
        SceneLockPanel.Popup("ClosetCleanup", Store.StoreType.ClosetCleanup, "Icon_P014");
    }
    
    public override void GotoUnlockScene()
    {
        GotoScene("P014", "LoadingScene");
    }
}
