using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

/// <summary>
/// Lock preview for P005. The comb slides in, the photo bounces and the mother panda rises.
/// </summary>
public class P071_005Scene : PBaseScene
{
    private GameObject mPanel;
    private GameObject mOthers;
    private GameObject mTittle;
    private GameObject mPandaMam;

    protected override PageNumber GetPageNum()
    {
        return PageNumber.P071_005;
    }
    protected override void SuperAwake()
    {
        base.SuperAwake();
        Initialize();
        // Unlike the other preview pages, the lock panel pops up in Awake, before the intro
        // animation in Start.
        PopupLockPanel();
    }

    protected override void SuperStart()
    {
        base.SuperStart();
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
        mPanel = WJUtils.FindGameObjectByName(mCenter, "Panel");
        mOthers = WJUtils.FindGameObjectByName(mCenter, "Others");
        mTittle = WJUtils.FindGameObjectByName(mPanel, "Tittle");
        mPandaMam = WJUtils.FindGameObjectByName(mPanel, "panda_mama");
		// The looping TweenScale stays off until the panda has risen into place.
		mPandaMam.GetComponent<TweenScale>().enabled =false;
    }

    protected void GameStart()
    {
        mTittle.SetActive(true);
        Vector3 scaleVec = mTittle.transform.localScale;
        mTittle.transform.localScale = Vector3.zero;
        mTittle.transform.DOScale(scaleVec, 1).SetEase(Ease.OutBounce);
        Common.PlaySoundEffect("P071:vo-girl-can-you-bathe-little-lu");
        Common.PlaySoundEffect("P071:005_mama_huh");
        Common.PlaySoundEffect("P071:005_machine_circle");
        GameObject comb = WJUtils.FindGameObjectByName(mPanel, "comb");
        Vector3 combPos = comb.transform.localPosition;
        // The comb starts at the right anchor's x and slides back to its scene x in 0.5 s.
        comb.transform.localPosition = new Vector3(mRight.transform.localPosition.x, combPos.y);
        comb.transform.DOLocalMoveX(combPos.x, 0.5f);
        GameObject photo = WJUtils.FindGameObjectByName(mPanel, "photo");
        Vector3 photoScale = photo.transform.localScale;
        photo.transform.localScale = Vector3.zero;
        photo.transform.DOScale(photoScale, 0.8f).SetEase(Ease.OutBounce);
        Vector3 pandaPos = mPandaMam.transform.localPosition;
        // The panda starts at the bottom anchor's y and rises to its scene y, and only then does
        // its idle scale loop start.
        mPandaMam.transform.localPosition = new Vector3(pandaPos.x, mBottom.transform.localPosition.y);
        mPandaMam.transform.DOLocalMoveY(pandaPos.y, 0.5f).OnComplete(()=>{
            mPandaMam.GetComponent<TweenScale>().enabled =true;
        });
    }

    protected void PopupLockPanel()
    {
        SceneLockPanel.Popup("WashingMachine", Store.StoreType.WashingMachine, "Icon_P005");
    }

    public override void GotoUnlockScene()
    {
        GotoScene("P005", "LoadingScene");
    }
}
