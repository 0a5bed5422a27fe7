using UnityEngine;
using DG.Tweening;

/// <summary>
/// Preview screen for the milk mini-game; unlike the others, it opens the purchase prompt before
/// the intro starts.
/// </summary>
public class P071_018Scene : PBaseScene 
{
    private GameObject mTittle;

	public P071_018Scene(): base () {}


	protected override PageNumber GetPageNum()
	{
		return PageNumber.P071_018;
	}

	protected override void SuperAwake()
	{
		base.SuperAwake();
        Initialize();
	}

	protected override void SuperStart()
	{
        base.SuperStart();      
        // The prompt opens before GameStart, so the title animation and sounds start with the
        // panel already shown.
        PopupLockPanel();

        GameStart();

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
    }
    protected void GameStart()
    {       
      
        mTittle.SetActive(true);
        // The voice line and the crying sound start together.
        Common.PlaySoundEffect("P071:vo-girl-lu-is-hungry2");
        Common.PlaySoundEffect("P071:018_baby_cry");
        Vector3 TitleTarget = mTittle.transform.localScale;
        // The title bounces up from zero to its placed scale, then its NGUI scale loop is turned
        // on.
        mTittle.transform.localScale = Vector3.zero;
        mTittle.transform.DOScale(TitleTarget, 1f).SetEase(Ease.OutBounce).OnComplete(delegate()
        {           
            mTittle.GetComponent<TweenScale>().enabled = true;
        });

    }

    protected void PopupLockPanel()
    {
        SceneLockPanel.Popup("MilkDrink", Store.StoreType.MilkDrink, "Icon_P018");
    }

    public override void GotoUnlockScene()
    {
        GotoScene("P018", "LoadingScene");
    }
}
