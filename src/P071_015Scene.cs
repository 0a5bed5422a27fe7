using UnityEngine;
using DG.Tweening;

/// <summary>
/// Preview screen for the floor buffer mini-game; it sets up the purchase prompt and loads P015
/// once unlocked.
/// </summary>
public class P071_015Scene : PBaseScene 
{
    private GameObject mTittle;
    private GameObject mWater;

	public P071_015Scene(): base () {}


	protected override PageNumber GetPageNum()
	{
		return PageNumber.P071_015;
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
        mTittle.GetComponent<TweenScale>().enabled = false;

        // bubble_water is looked up inside the panda, so the panda node must exist under mCenter.
        mWater = WJUtils.FindGameObjectByName(WJUtils.FindGameObjectByName(mCenter,"panda"),"bubble_water");
    }
    protected void GameStart()
    {    
        mTittle.SetActive(true);
        Vector3 TitleTarget = mTittle.transform.localScale;
        // The title starts at zero and bounces to its placed scale; its NGUI scale loop is enabled
        // only after that.
        mTittle.transform.localScale = Vector3.zero;
        mTittle.transform.DOScale(TitleTarget, 1f).SetEase(Ease.OutBounce).OnComplete(delegate()
        {           
            mTittle.GetComponent<TweenScale>().enabled = true;
        });

        Common.PlaySoundEffect("P071:vo-girl-lets-clean-up-room");
        //声音
        Common.PlaySoundEffect("P071:015_machine_work");
        Common.PlaySoundEffect("P071:015_baby_aa");     
    }

    protected void PopupLockPanel()
    {
        SceneLockPanel.Popup("FloorBuffer", Store.StoreType.FloorBuffer, "Icon_P015");
    }

    public override void GotoUnlockScene()
    {
        GotoScene("P015", "LoadingScene");
    }



}
