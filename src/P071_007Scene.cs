using UnityEngine;
using DG.Tweening;

/// <summary>
/// Preview screen for one locked mini-game: animates its props in, opens the purchase prompt and
/// loads the mini-game once unlocked.
/// </summary>
public class P071_007Scene : PBaseScene 
{

    private GameObject mEyesClose;
    private GameObject mTittle;
    private GameObject mVail;

	public P071_007Scene(): base () {}


	protected override PageNumber GetPageNum()
	{
		return PageNumber.P071_007;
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
        mEyesClose = WJUtils.FindGameObjectByName(mCenter, "panda_eye_close");      

        mTittle = WJUtils.FindGameObjectByName(mCenter, "Tittle");
        // The looping NGUI scale tween stays off until the DOTween intro ends, so the two never
        // drive the same scale at once.
        mTittle.GetComponent<TweenScale>().enabled = false;

        mVail = WJUtils.FindGameObjectByName(mCenter, "vail");
        mVail.GetComponent<TweenPosition>().enabled = false;       
    }

    protected void GameStart()
    {
        mTittle.SetActive(true);
        // The scale set in the scene is the target; the title starts at zero and bounces up to it.
        Vector3 TitleTarge = mTittle.transform.localScale;
        mTittle.transform.localScale = Vector3.zero;
        mTittle.transform.DOScale(TitleTarge, 1f).SetEase(Ease.OutBounce).OnComplete(delegate()
        {           
            mTittle.GetComponent<TweenScale>().enabled = true;
        });

        Common.PlaySoundEffect("P071:vo-girl-its-feeding-time");
        PandaBlinkClose();      

        GameObject mBlender = WJUtils.FindGameObjectByName(mCenter, "blender");
        Vector3 BlenderTarget = mBlender.transform.localPosition;
        // The blender starts 100 units above the top anchor and drops to its placed height; x is
        // kept.
        mBlender.transform.localPosition = new Vector3(BlenderTarget.x, mTop.transform.localPosition.y+100f);
        mBlender.transform.DOLocalMoveY(BlenderTarget.y, 0.5f);

        Vector3 VailTarget = mVail.transform.localPosition;
        mVail.transform.localPosition = new Vector3(VailTarget.x, mBottom.transform.localPosition.y);
        // The vail rises from the bottom anchor; its NGUI position loop only starts after it
        // lands, so the loop runs from the final spot.
        mVail.transform.DOLocalMoveY(VailTarget.y, 0.5f).OnComplete(delegate()
        {
            mVail.GetComponent<TweenPosition>().enabled = true;
        });

    }

    protected void PandaBlinkClose()
    {
        // Random.Range with ints excludes the upper bound, so the wait before each blink is 1 to 9
        // whole seconds.
        int Rendom = Random.Range(1, 10);
        mEyesClose.SetActive(true);
        mEyesClose.GetComponent<UITexture>().color = new Color(1, 1, 1, 0);
        // Fades the closed-eye overlay in over 0.2s and back out, then calls itself again, so the
        // blink repeats for the life of the scene.
        DOTween.ToAlpha(() => mEyesClose.GetComponent<UITexture>().color, x => mEyesClose.GetComponent<UITexture>().color = x, 1, 0.2f).SetDelay(Rendom).SetTarget(mEyesClose).OnComplete(delegate()
        {
            DOTween.ToAlpha(() => mEyesClose.GetComponent<UITexture>().color, x => mEyesClose.GetComponent<UITexture>().color = x, 0, 0.2f).SetTarget(mEyesClose).OnComplete(PandaBlinkClose);
        });
    }

    protected void PopupLockPanel()
    {
        // The string key, store type and icon name must match each other for this mini-game's
        // purchase.
        SceneLockPanel.Popup("BambooTreat", Store.StoreType.BambooTreat, "Icon_P007");
    }
    public override void GotoUnlockScene()
    {
        GotoScene("P007", "LoadingScene");
    }

                     

    
}
