/*
 * Base for each game page: Awake creates shared UI under "UI Root" (popup menu, snapshot viewer,
 * hidden watermark, a full-screen touch mask) and subscribes to purchase and reward-video events.
 * Start shows ads and starts two polling timers, one hiding the mask and calling OnFinishLoading
 * once loading ends, one keeping UI anchors in step with ad visibility. Photo taking runs
 * hide-ads, capture, watermark, then show through overridable hooks. Subclasses supply GetPageNum
 * and may override the notification hooks; destroy unsubscribes, kills all tweens and stops
 * sounds.
 */
using UnityEngine;
using Common;
using DG.Tweening;

public abstract class PBase : MonoBehaviour {

	#region Private member variables
    protected Snapshot mSnapshot;
    protected GameObject mSnapshotWaterMark;
    /// <summary>
    /// Full-screen panel whose collider swallows touches; active means the scene is blocked.
    /// </summary>
    protected UIPanel mEventMask;
    protected GameObject mGameMenu;
    /// <summary>
    /// Must be set before base SuperAwake runs, because AutoInitTopAnchor reads it to pick the top
    /// or bottom anchor.
    /// </summary>
    protected AdsPosition mAdPos;
    protected UIAnchor mAdsReferenceAnchor;

	#endregion

	#region Private member methods
    protected abstract PageNumber GetPageNum();
	#endregion

	#region Native Service Code
    /// <summary>
    /// A GUILayer is added to the main camera only when an "FPS Counter" object exists and the
    /// camera lacks one.
    /// </summary>
    void Awake() {
        if (GameObject.Find("FPS Counter") != null && Camera.main.gameObject.GetComponent<GUILayer>() == null) {
            Camera.main.gameObject.AddComponent<GUILayer>();
        }
        SuperAwake();
	}

    void Start() {
        SuperStart();
    }
    void OnDestroy() {
        SuperDestroy();
    }

    /// <summary>
    /// Multi-touch is switched off on every UICamera before the menu and overlays are built.
    /// </summary>
    protected virtual void SuperAwake() {
        //create game menu
        CloseTheMultiTouch();
        AutoInitGameMenu();
        AutoInitSnapShot();
        AutoInitSnapShotWatermark();
        AutoInitEventMask();
        AutoInitTopAnchor();
        WJUtils.OnGetFreeRewardVideoClose += OnNotityGetFree;
        Store.OnStorePurchasedCallback += OnNotityPurchased;
    }
    protected virtual void SuperStart() {
        ShowAds();

        // The loading check runs every 0.1 s until loading ends, then cancels itself; the ad check
        // runs every 0.25 s for the page's lifetime.
        InvokeRepeating("OnCheckAdTimer", 0.1f, 0.25f);
        InvokeRepeating("OnIsLoadingCheck", 0.1f, 0.1f);
        // UI camera clip range is forced to -10 to 10 on every page.
        UICamera.mainCamera.nearClipPlane = -10;
        UICamera.mainCamera.farClipPlane = 10;
    }


    protected virtual void OnFinishLoading() {
    }

    protected virtual void SuperDestroy(){
        Store.OnStorePurchasedCallback -= OnNotityPurchased;
        WJUtils.OnGetFreeRewardVideoClose -= OnNotityGetFree;
        DOTween.KillAll();
        WJSound2D.StopAllEffect();
    }
    protected void AutoInitTopAnchor() { 
        mAdsReferenceAnchor = GameObject.Find(mAdPos == AdsPosition.TOP ? "UI Root/Screen_Top" : "UI Root/Screen_Bottom")
            .GetComponent<UIAnchor>();
    }
    protected void AutoInitEventMask(){
        if (mEventMask != null) {
            Destroy(mEventMask);
        }
        mEventMask = NGUITools.AddChild<UIPanel>(GameObject.Find("UI Root"));
        mEventMask.name = "Event Mask";
        // Depth 999 puts the mask above other panels, and the 9999 by 9999 collider catches
        // touches anywhere on screen.
        mEventMask.depth = 999;
        // The mask starts active, so the scene is blocked until OnIsLoadingCheck hides it.
        mEventMask.gameObject.SetActive(true);
        UIWidget widget = NGUITools.AddChild<UIWidget>(mEventMask.gameObject);
        BoxCollider boxCollider = widget.gameObject.AddComponent<BoxCollider>();
        boxCollider.size = new Vector3(9999,9999);
    }
    protected void AutoInitGameMenu()
    {
        if (mGameMenu != null) {
            Destroy (mGameMenu);
        }
        mGameMenu = NGUITools.AddChild (GameObject.Find ("UI Root"),
            Resources.Load ("UI/PopupMenu") as GameObject);
        mGameMenu.name = "GameMenu";

        PopupMenu menu = mGameMenu.GetComponent<PopupMenu> ();
        menu.OnClickTakePhoto += OnClickTakePhoto;
        menu.OnClickGoHome += OnClickGohome;
    }
    
    protected void AutoInitSnapShot()
    {
        if (mSnapshot != null) {
            Destroy (mSnapshot.gameObject);
        }
        GameObject snapshot;
        

        snapshot = NGUITools.AddChild 
            (GameObject.Find ("UI Root"),
                Resources.Load ("UI/Snapshot") as GameObject);
       

        snapshot.name = "Snapshot";
        mSnapshot = snapshot.GetComponent<Snapshot> ();
        mSnapshot.OnClickClose += OnSnapshotClickClose;
    }
    /// <summary>
    /// The watermark is created hidden; it is only used while a screenshot is being composed.
    /// </summary>
    protected void AutoInitSnapShotWatermark()
    {
        if (mSnapshotWaterMark != null) {
            Destroy (mSnapshotWaterMark.gameObject);
        }
        string uiPrefabStr = "UI/SnapshotWaterMark";
        mSnapshotWaterMark = NGUITools.AddChild(GameObject.Find("UI Root"),
            Resources.Load(uiPrefabStr) as GameObject);
        mSnapshotWaterMark.name = "SnapshotWaterMark";
        mSnapshotWaterMark.SetActive(false); 
    }
    	
	// Update is called once per frame
	void LateUpdate () {
        // Escape goes home, but never while a scene load is in progress.
        if (Input.GetKeyUp(KeyCode.Escape) && !LoadingScene.IsLoading) {
            WJUtils.CallAction_Void(WJUtils.Action_Void.ActionBackToHome, string.Empty);
        }
	}

    protected void OnIsLoadingCheck() {
        if (LoadingScene.IsLoading == false) {
            if (mEventMask) {
                mEventMask.gameObject.SetActive(false);
            } 
            CancelInvoke("OnIsLoadingCheck");
            OnFinishLoading();
        }
    }
    protected void AdsUpdate() {
        string[] objNames = new string[]{
            "GameMenu",
            "Screen_Top", "Screen_TopRight","Screen_TopLeft"
        };

        Common.Common.SetUIAnchorOffsetByAds(objNames);
    }

    protected void OnCheckAdTimer() {
        float realPixelOffsetY = mAdsReferenceAnchor.pixelOffset.y;



        bool isNeedCallAdsUpdate = false;
        if (mAdPos == AdsPosition.TOP)
        {
            // For a top ad the anchor offset should be about minus the ad height: e.g. height 100,
            // ad visible, offset 0 gives 0 > -99, so an update is needed; a hidden ad with the
            // offset still below -1 also needs one.
            isNeedCallAdsUpdate = (((realPixelOffsetY > -Common.Common.GetAdsRealSize().y + 1f &&
            Common.Common.IsAdsReallyVisible())) ||
            ((realPixelOffsetY < -1f &&
            !Common.Common.IsAdsReallyVisible())));
        } else {
            // Bottom ads mirror this with a positive offset of about the ad height.
            isNeedCallAdsUpdate = (((realPixelOffsetY < (Common.Common.GetAdsRealSize().y - 1f) &&
            Common.Common.IsAdsReallyVisible())) ||
            ((realPixelOffsetY > 1f &&
            !Common.Common.IsAdsReallyVisible())));
        }

        // AdsUpdate repeats every 0.03 s while offsets and ad visibility disagree, and is
        // cancelled once they match.
        if (isNeedCallAdsUpdate)
        {
            if (!IsInvoking("AdsUpdate"))
            {
                InvokeRepeating("AdsUpdate", 0.03f, 0.03f);
            }
        }
        else
        {
            if (IsInvoking("AdsUpdate")) {
                CancelInvoke("AdsUpdate");
            }
        }

    }

    protected void OnClickTakePhoto() {
        DoSnapshot();
        // Touch stays blocked until the watermark callback in DoSnapshot re-enables it.
        SetSceneTouchEnable(false);

    }

    protected void OnSnapshotClickClose() {
        OnNotifySnapshotClose();
    }

    protected void OnClickGohome() {
        // Random.Range with ints excludes the upper bound, so this picks P001, P002 or P003.
        GotoScene("P00" + Random.Range(1, 4).ToString());
    }
    #endregion

    #region Overridable method
    /// <summary>
    /// Ads and the ads mask are hidden first so they do not appear in the captured screen.
    /// </summary>
    protected virtual void OnNotifySnapshotBefore() {
        HideAds();
        GameObject adsMask = WJUtils.FindGameObjectByNameInAllChildren(GameObject.Find("UI Root"), "AdsMask");
        if (adsMask != null) {
            adsMask.SetActive(false);
        }

        SetSceneTouchEnable(false);
    }
    protected virtual void OnNotifySnapshotAfter() {
        GameObject adsMask = WJUtils.FindGameObjectByNameInAllChildren(GameObject.Find("UI Root"), "AdsMask");
        if (adsMask != null) {
            adsMask.SetActive(true);
        }
        SetSceneTouchEnable(true);
    }

    /// <summary>
    /// Frees the held screenshot and restores ads at their last position.
    /// </summary>
    protected virtual void OnNotifySnapshotClose() {
        WJUtils.ReleaseLastScreenshot();
        Common.Common.ShowAdsLastPos();
        Common.Common.ShowChartBoost(true, false, WJUtils.ChartboostLocation.Default);
    }

    protected virtual void OnNotityPurchased() {
    }

    protected virtual void OnNotityGetFree(string getFreeLockKey, int rewarded)
    {
    }
    //获取当前页码编号
    public string QueryCurrentPage()
    {
        return GetPageNum().ToString();
    }
    #endregion

    #region Utilities
    /// <summary>
    /// Inverted on purpose: enabling touch hides the mask.
    /// </summary>
    protected void SetSceneTouchEnable(bool enable) {
        mEventMask.gameObject.SetActive(!enable);
    }

    protected void DoSnapshot() {
        OnNotifySnapshotBefore();
        WJSound2D.PlayEffectOneShot("camera", 1.0f);
        // The screen is captured at once, while ads are hidden; the callback only shows it after
        // the watermark step.
        Texture2D buf = WJUtils.CaptureScreen(Camera.main, false, -1);
        WJUtils.AppendWatermarkTemplate(mSnapshotWaterMark, (Texture2D tex2d) => {
            OnNotifySnapshotAfter();

            LBSnapshot.Current.ShowSnapshot(buf);
            WJUtils.UmengEvent("useCamera");

        }, 0.1f, -10);
    }

    protected void ShowAds() {

        Common.Common.ShowAds(mAdPos);
    }

    protected void HideAds() {
        WJUtils.HideAds();
    }

    protected void OpenTheMultiTouch() {
        UICamera[] cams = FindObjectsOfType<UICamera>();
        foreach (UICamera cam in cams) {
            cam.allowMultiTouch = true;
        }
    }
    protected void CloseTheMultiTouch()
    {
        UICamera[] cams = FindObjectsOfType<UICamera>();
        foreach (UICamera cam in cams)
        {
            cam.allowMultiTouch = false;
        }
    }

    /// <summary>
    /// Touch is blocked after the load starts so no input reaches the page during the transition.
    /// </summary>
    protected void GotoScene(string sceneName, string loadingSceneName = "LoadingScene") {
        HideAds();
        LoadingScene.GotoScene(sceneName, loadingSceneName, 1f);
        SetSceneTouchEnable(false);
    }

    #endregion
}
