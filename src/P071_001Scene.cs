using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

/// <summary>
/// Lock preview for P001. The unlock panel pops up, and once unlocked the player goes to the game.
/// </summary>
public class P071_001Scene : PBaseScene
{
    private GameObject mPanel;
    private GameObject mTittle;

    protected override PageNumber GetPageNum()
    {
        return PageNumber.P071_001;
    }
    protected override void SuperAwake()
    {
        base.SuperAwake();
        Initialize();
    }

    protected override void SuperStart()
    {
        base.SuperStart();
        // The panel pops up in Start, after Initialize has found the title in Awake.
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
        mPanel = WJUtils.FindGameObjectByName(mCenter, "Panel");
        mTittle = WJUtils.FindGameObjectByName(mPanel, "Tittle");
    }

    protected void GameStart()
    {
        mTittle.SetActive(true);
        // The scene scale is kept, the title is set to zero and bounces back to it, so the
        // authored scale is the end value.
        Vector3 tempPos = mTittle.transform.localScale;
        mTittle.transform.localScale = Vector3.zero;
        mTittle.transform.DOScale(tempPos, 1f).SetEase(Ease.OutBounce);
        Common.PlaySoundEffect("P071:vo-girl-welcome-to-carwash");
        Common.PlaySoundEffect("P071:001_baby_yiyiyaya");
        Common.PlaySoundEffect("P071:001_air");
        Common.PlaySoundEffect("P071:001_water");
    }

    protected void PopupLockPanel()
    {
        SceneLockPanel.Popup("CarWash", Store.StoreType.CarWash, "Icon_P001");
    }

    /// <summary>
    /// Called once the scene is unlocked; it loads the real game, P001.
    /// </summary>
    public override void GotoUnlockScene()
    {
        Debug.Log("GotoUnlockScene  " + GetPageNum());
        GotoScene("P001", "LoadingScene");
    }
}
