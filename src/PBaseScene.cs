using DG.Tweening;
using System.Collections;
using UnityEngine;

/// <summary>
///　基础场景管理器， 所有场景脚本需要继承该类
/// </summary>
public abstract class PBaseScene : MonoBehaviour {

	//截图
	[HideInInspector]
	protected Snapshot mSnapshot;

	//水印
	[HideInInspector]
	protected GameObject				mSnapshotWaterMark;

	//　接收阻隔事件的蒙板
	[HideInInspector]
	protected UIPanel				mEventMask;

	//游戏菜单，截图的两个按钮，就在这上面
	[HideInInspector]
	protected GameObject			mGameMenu;

	//广告位枚举
	[HideInInspector]
	protected Common.AdsPosition			mAdPos;

	[HideInInspector]
	protected UIAnchor				mAdsReferenceAnchor;

	[HideInInspector]
	protected GameObject 		    mGameEndEffect = null;

	[HideInInspector]
	protected GameObject 		    mGoldBox = null;

	[HideInInspector]
	protected GameObject 		    mLevelBox = null;

	[HideInInspector]
	protected GameObject 			mHomeButton = null;

	[HideInInspector]
	protected GameObject 			mStoreButton = null;

    [HideInInspector]
    private const string _get_free_key = "_getfreepanel_";


	[HideInInspector]
	protected GameObject mUIRoot = null;
	[HideInInspector]
	protected GameObject mBottomLeft = null;
	[HideInInspector]
	protected GameObject mBottomRight = null;
	[HideInInspector]
	protected GameObject mTopRight = null;
	[HideInInspector]
	protected GameObject mCenter = null;
	[HideInInspector]
	protected GameObject mLeft = null;
	[HideInInspector]
	protected GameObject mTop = null;
	[HideInInspector]
	protected GameObject mBottom = null;
	[HideInInspector]
	protected GameObject mRight = null;
	[HideInInspector]
	protected GameObject mTopLeft = null;
	[HideInInspector]
	protected bool needShow = false;

	// 场景枚举
	public enum PageNumber
	{
		P001, P002, P003, P004, P005, P006, P007, P008, P009, P010, P011, P012,
		P013, P014, P015, P016, P017, P018, P019, P020, P021, P022, P023,
		P040, P050, P051, P053,
		P071_001, P071_004, P071_005, P071_007, P071_013, P071_014, P071_015, P071_017, P071_018, P071_021
	}

	abstract protected PageNumber GetPageNum();

	protected PBaseScene()
	{
	}
		

	private void Awake() {
		SuperAwake ();
	}
		

	private void Start()
	{
		// SuperStart runs before the music switch, so a subclass override that starts its own
		// music is replaced by the track chosen below. Screens not listed keep whatever music was
		// already playing.
		SuperStart ();

		switch (GetPageNum()) {

		case PageNumber.P040:
		case PageNumber.P050:
		case PageNumber.P051:
			WJSound2D.PlayBackgroundMusic (SoundTemplate.Tem ("BGM:000").Name, 1.0f);
			break;		
		case PageNumber.P001:
		case PageNumber.P003:
		case PageNumber.P004:
		case PageNumber.P021:
		case PageNumber.P023:
		case PageNumber.P071_001:
		case PageNumber.P071_004:
		case PageNumber.P071_021:			
			WJSound2D.PlayBackgroundMusic (SoundTemplate.Tem ("BGM:001").Name, 1.0f);
			break;


		case PageNumber.P002:
		case PageNumber.P005:
		case PageNumber.P006:
		case PageNumber.P053:
		case PageNumber.P071_005:
			WJSound2D.PlayBackgroundMusic (SoundTemplate.Tem ("BGM:002").Name, 1.0f);
			break;	

		case PageNumber.P007:
		case PageNumber.P012:
		case PageNumber.P013:
		case PageNumber.P071_007:
		case PageNumber.P071_013:
			WJSound2D.PlayBackgroundMusic (SoundTemplate.Tem ("BGM:003").Name, 1.0f);
			break;	



		case PageNumber.P008:
		case PageNumber.P009:
		case PageNumber.P010:		
		case PageNumber.P011:
			WJSound2D.PlayBackgroundMusic (SoundTemplate.Tem ("BGM:004").Name, 1.0f);
			break;	

		case PageNumber.P014:
		case PageNumber.P015:
		case PageNumber.P016:
		case PageNumber.P017:
		case PageNumber.P071_014:
		case PageNumber.P071_015:
		case PageNumber.P071_017:
			WJSound2D.PlayBackgroundMusic (SoundTemplate.Tem ("BGM:005").Name, 1.0f);
			break;	

		case PageNumber.P018:
		case PageNumber.P019:
		case PageNumber.P020:
		case PageNumber.P022:
		case PageNumber.P071_018:
			WJSound2D.PlayBackgroundMusic (SoundTemplate.Tem ("BGM:006").Name, 1.0f);
			break;	
		}
	}


	private void OnDestroy()
	{
		SuperDestroy ();
        WJSound2D.StopAllEffect();
    }



	protected virtual void SuperAwake()
	{
		
		InitAnchor ();
		
		CloseTheMultiTouch ();

		AutoInitGameMenu ();

		AutoInitSnapShot ();

		AutoInitSnapShotWatermark();

		AutoInitEventMask ();

		AutoInitTopAnchor();

		AutoInitGoldBox ();

		AutoInitGameEndEffect ();

		AutoInitHomeButton ();

		AutoInitStoreButton ();

		AutoInitLevelBox ();

		// mHomeButton, mGoldBox and mLevelBox must exist here. The Init calls above are what
		// guarantee that.
		if (GetPageNum() == PageNumber.P051 || GetPageNum() == PageNumber.P050) {
			mHomeButton.SetActive (false);
		} else {
			mHomeButton.SetActive (true);
		}

		if (GetPageNum () == PageNumber.P050) {
			mGoldBox.SetActive (false);
			mLevelBox.SetActive (false);
		} else {
			mGoldBox.SetActive (true);
			mLevelBox.SetActive (true);
		}

		checkMainCamera ();

		// Adds UIRootCamera only once, because a UI Root that persists across scenes may already
		// have one.
		if(mUIRoot.GetComponent<UIRootCamera>() == null){
			mUIRoot.AddComponent <UIRootCamera> ();
		}





		// These static events are unsubscribed in SuperDestroy. A subclass overriding SuperAwake
		// or SuperDestroy must call the base method, or a destroyed scene stays subscribed and its
		// handlers still run after the scene is gone.
		WJUtils.OnGetFreeRewardVideoClose += OnNotityGetFree;
		Store.OnStorePurchasedCallback += OnNotityPurchased;
	}

	protected virtual void SuperStart()
	{
		ShowAds();

		//使NGUI监控Loading场景是否消失，消失后解屏
		InvokeRepeating("OnIsLoadingCheck", 0.1f, 0.1f);
		// The UI camera gets a clip range from -10 to 10 around its position, so UI placed in
		// front of or behind the camera plane is still drawn.
		UICamera.mainCamera.nearClipPlane = -10;
		UICamera.mainCamera.farClipPlane = 10;


		// Level-up popups are allowed again every time a scene starts.
		PlayerLevel.Instance.IsPopLevelUp = true;
	}

	protected virtual void OnFinishLoading()
	{
	}

	protected virtual void SuperDestroy()
	{
		Store.OnStorePurchasedCallback -= OnNotityPurchased;
		WJUtils.OnGetFreeRewardVideoClose -= OnNotityGetFree;

        // KillAll stops every tween in the game, not just this scene's, so the Fade callbacks for
        // tweens still running never fire.
        DOTween.KillAll(false);

        
        WJSound2D.StopAllEffect();

        /// If you call StopCoroutine without specifying a string as a parameter, it won't effect StartCoroutine call that used strings. So use:
        StopAllCoroutines();
	}


	/// <summary>
	/// 过去任何时间都有必要执行的事务进行分组 : 需要知道模块可用时，会用到的属性的赋值 !
	/// </summary>
	protected void InitAnchor()
	{
		mUIRoot = GameObject.Find("UI Root");

		mBottom = WJUtils.FindGameObjectByName(mUIRoot, "Screen_Bottom");
		mBottomLeft = WJUtils.FindGameObjectByName(mUIRoot, "Screen_BottomLeft");
		mBottomRight = WJUtils.FindGameObjectByName(mUIRoot, "Screen_BottomRight");
		mTopRight = WJUtils.FindGameObjectByName(mUIRoot, "Screen_TopRight");
		mCenter = WJUtils.FindGameObjectByName(mUIRoot, "Screen_Center");
		mLeft = WJUtils.FindGameObjectByName(mUIRoot, "Screen_Left");
		mTop = WJUtils.FindGameObjectByName(mUIRoot, "Screen_Top");
		mRight = WJUtils.FindGameObjectByName(mUIRoot, "Screen_Right");
		mTopLeft = WJUtils.FindGameObjectByName(mUIRoot, "Screen_TopLeft");
	}


	protected void AutoInitTopAnchor()
	{
		// This reads mAdPos during Awake, so a subclass must set mAdPos before this line (for
		// example as a field initialiser). Otherwise the default enum value picks the anchor. If
		// the UI Root path does not exist, Find returns null and this throws.
		mAdsReferenceAnchor = GameObject.Find( mAdPos==Common.AdsPosition.Top ? "UI Root/Screen_Top" : "UI Root/Screen_Bottom").GetComponent<UIAnchor>();
	}

	/// <summary>
	/// 在初始化非静态布局后再初始化output mouse event
	/// </summary>
	protected void AutoInitEventMask()
	{
		if (mEventMask != null)
			Destroy(mEventMask);

		// The mask is created active, so touches are blocked from Awake until OnIsLoadingCheck
		// sees loading finish and hides it.
		mEventMask = NGUITools.AddChild<UIPanel>(GameObject.Find("UI Root"));
		mEventMask.name = "Event Mask";
		// Depth 999 keeps the mask above normal panels. The 9999 collider catches touches across
		// the whole screen whatever the resolution.
		mEventMask.depth = 999;
		mEventMask.gameObject.SetActive(true);
		UIWidget uiWidget = NGUITools.AddChild<UIWidget>(mEventMask.gameObject);
		uiWidget.gameObject.AddComponent<BoxCollider>().size = new Vector3(9999, 9999);//碰撞器跟它的box一样大 ! 蒙板跟着窗口走的 !
	}



	/// <summary>
	/// 游戏菜单：进行些游戏操作，比如截屏，返回首页
	/// </summary> 
	public void AutoInitGameMenu()
	{
		if (mGameMenu != null)
			Destroy(mGameMenu);

		mGameMenu = NGUITools.AddChild(GameObject.Find("UI Root"), Resources.Load("UI/PopupMenu") as GameObject);
		mGameMenu.name = "GameMenu";
		PopupMenu theMenu = mGameMenu.GetComponent<PopupMenu>();
		theMenu.OnClickTakePhoto += OnClickTakePhoto;
		theMenu.OnClickGoHome += OnClickGohome;
	}

	/// <summary>
	/// 截屏窗口
	/// </summary>
	protected void AutoInitSnapShot()
	{
		if (mSnapshot != null) {
			Destroy(mSnapshot.gameObject);
		}

		GameObject goSnapshot = NGUITools.AddChild(GameObject.Find("UI Root"), Resources.Load("UI/Snapshot") as GameObject);
		goSnapshot.name = "Snapshot";
		mSnapshot = goSnapshot.GetComponent<Snapshot>();
		mSnapshot.OnClickClose += OnSnapshotClickClose;
	}

	/// <summary>
	/// 截图的附带的水印
	/// </summary>
	protected void AutoInitSnapShotWatermark()
	{
		if (mSnapshotWaterMark != null) {
			Destroy(mSnapshotWaterMark.gameObject);
		}
		string spprefab_name = "UI/SnapshotWaterMark";
		
		mSnapshotWaterMark = NGUITools.AddChild(GameObject.Find("UI Root"), Resources.Load(spprefab_name) as GameObject);
		mSnapshotWaterMark.name = "SnapshotWaterMark";
		mSnapshotWaterMark.SetActive(false);
	}

	private void LateUpdate()
	{
		//对返回虚拟键做出反应
		if(Input.GetKeyUp (KeyCode.Escape)&&!LoadingScene.IsLoading)
		{
			// The back key is ignored while a loading screen is up, so it cannot act in the middle
			// of a scene change.
			WJUtils.CallAction_Void(16, string.Empty);
		}

		// Adds frame time to this static counter every frame and never resets it here. It is
		// therefore shared across scenes.
		Common.s_chartBoostInterval += Time.deltaTime;

		Debug.Log ("<color=yellow> Common.s_chartBoostInterval ============ </color> " + Common.s_chartBoostInterval);
	}


	/// <summary>
	/// 检查有那些窗户不在这里
	/// </summary>
	protected void OnIsLoadingCheck()
	{
		if (LoadingScene.IsLoading == false)
		{
			// The Unity null check on mEventMask covers the case where the mask was destroyed
			// before loading finished.
			if(mEventMask)
				mEventMask.gameObject.SetActive(false);

			//停掉LoadingScene的查询
			CancelInvoke("OnIsLoadingCheck");
			// OnFinishLoading runs once, after touches are unblocked, because the repeating check
			// is cancelled first.
			OnFinishLoading();
		}
	}

	/// <summary>
	/// Dynamically move the nodes vertically according to the position of the banner ad
	/// 在Update里面监测广告的偏移量 !
	/// </summary>
	protected void AdsUpdate()
	{
		if (mAdPos == Common.AdsPosition.Top)
		{
			string[] nodes = new string[3] { "Screen_Top" , "Screen_TopRight" , "Screen_TopLeft" };
			Common.SetUIAnchorOffsetByAds(nodes);
		}
		else if (mAdPos == Common.AdsPosition.Bottom)
		{
			string[] nodes = new string[3] { "Screen_BottomRight" , "Screen_BottomLeft" , "Screen_Bottom" };
			Common.SetUIAnchorOffsetByAds(nodes);
		}
	}
		

	/// <summary>
	/// 得到广告高度的卷轴化
	/// </summary>
	protected void OnCheckAdTimer()
	{
		float val = mAdsReferenceAnchor.pixelOffset.y ;
		//丢偏移量 Update里面会用到 !
		bool flag;
		if ( mAdPos == Common.AdsPosition.Top) {
			
			// The banner is top-anchored, so a fully shifted anchor has offset y near minus the ad
			// height. Updating continues while the offset has not reached that value (within 1
			// pixel) with the ad visible, or has not returned to zero with the ad hidden. Example:
			// ad height 100 and offset -60 with the ad showing gives true, so AdsUpdate keeps
			// running.
			flag = (val > -(Common.GetAdsRealSize ().y) + 1f && Common.IsAdsReallyVisible ()) ||
			       (val < -1f && !Common.IsAdsReallyVisible ());
		} else {
			// Bottom banner mirror of the top case: the target offset is plus the ad height while
			// the ad is visible and zero while it is hidden, with the same 1 pixel tolerance.
			flag = (val < Common.GetAdsRealSize ().y - 1f && Common.IsAdsReallyVisible ()) ||
				(val > 1f && !Common.IsAdsReallyVisible ());
		
		}

		if (flag) {
			// The IsInvoking guards keep a single AdsUpdate repeat alive. This check runs every
			// 0.25 s, and without them each tick would add another 0.03 s repeat.
			if (!IsInvoking ("AdsUpdate")){
				InvokeRepeating ("AdsUpdate", 0.03f, 0.03f);
			}
		} else {
			
			if (IsInvoking ("AdsUpdate")){
				CancelInvoke ("AdsUpdate");					
			}					
		}
				
	
	}

	//主菜单按钮： 　截屏按钮点击反馈
	protected void OnClickTakePhoto()
	{
		DoSnapshot();

		SetSceneTouchEnable (false);
	}

	/// <summary>
	/// Raises the snapshot click close event. 	除掉截图框
	/// </summary>
	protected void OnSnapshotClickClose()
	{
		OnNotifySnapshotClose();
	}
		


	/// <summary>
	/// 触动按钮返回大厅
	/// </summary>
	protected void OnClickGohome()
	{
		Common.PlaySoundEffect("Common:button");
		GotoScene(string.Format("P051"),"LoadingScene");
	}

	/// <summary>
	///  除掉了游戏菜单
	/// </summary>
	protected virtual void OnNotifySnapshotBefore()
	{
		HideAds();

		// AdsMask is looked up in all children at each snapshot, because it may be created after
		// Awake.
		UnityEngine.GameObject A = WJUtils.FindGameObjectByNameInAllChildren(GameObject.Find("UI Root"), "AdsMask");
		if (A != null) {
			A.SetActive (false);
		}

		SetSceneTouchEnable(false);
	}

	/// <summary>
	/// /添加截图
	/// </summary>
	protected virtual void OnNotifySnapshotAfter()
	{
		UnityEngine.GameObject A = WJUtils.FindGameObjectByNameInAllChildren(GameObject.Find("UI Root"), "AdsMask");
		if (A != null) {
			A.SetActive (true);
		}
		SetSceneTouchEnable(true);
	}

	protected virtual void OnNotifySnapshotClose()
	{
		WJUtils.ReleaseLastScreenshot();

		Common.ShowAdsLastPos();
		
		Common.ShowChartBoost(true, false, WJUtils.ChartboostLocation.Default);
		
	}

	protected virtual void OnNotityPurchased()
	{
		Debug.Log ("<color=yellow>OnNotityPurchased  ====================1111111111111===========</color>");
		if (Common.IsInAppPurchased ()) {
			Debug.Log ("<color=yellow>OnNotityPurchased  ====================222222222222 ===========</color>");
			// If the button was never created because a purchase already existed, mStoreButton is
			// null here and this throws.
			mStoreButton.SetActive (false);
		}
	}

    protected virtual void OnNotityGetFree(string getFreeLockKey, int rewarded)
    {
        Debug.Log("getFreeLockKey   ====== " + getFreeLockKey);

        Debug.Log("_get_free_key   ====== " + _get_free_key);

        // The count only increases when the key reports as unlocked. Each reward adds 1 to the
        // PlayerPrefs integer stored under that key, and the value is saved right away so it
        // survives a crash.
        if (WJUtils.IsGetFreeUnlocked(getFreeLockKey) ){
            AddVideoTimes(getFreeLockKey);
        }


        // The Store and LockLayer panels are optional children of mCenter. Each one is refreshed
        // only if it is present.
        if (WJUtils.FindGameObjectByName(mCenter, "Store") != null)
        {
            Store store = WJUtils.FindGameObjectByName(mCenter, "Store").GetComponent<Store>();
            store.OnRefreshFreeTime();
        }

        if (WJUtils.FindGameObjectByName(mCenter, "LockLayer") != null)
        {
            var scene = WJUtils.FindGameObjectByName(mCenter, "LockLayer").GetComponent<SceneLockPanel>();
            scene.OnRefreshFreeTime();
        }

    }

    private int GetVideoTimes(string getFreeLockKey)
    {
        int times =   PlayerPrefs.GetInt(getFreeLockKey, 0);

        return times;
    }

    private void AddVideoTimes(string getFreeLockKey)
    {
        int times = PlayerPrefs.GetInt(getFreeLockKey, 0);

        PlayerPrefs.SetInt(getFreeLockKey, times += 1);
        PlayerPrefs.Save();
    }

    /// <summary>
	/// 查询当前页
	/// </summary>
	/// <returns>The current page.</returns>
	public string QueryCurrentPage()
    {
        return GetPageNum().ToString() ;    
	}

    /// <summary>
    /// 为假的时候, 会导致还没排版就操作上了 !
    /// </summary>
    /// <param name="enable"></param>
    protected void SetSceneTouchEnable(bool enable)
    {
        // The mask blocks touches while it is active, so enable=false turns it on.
        mEventMask.gameObject.SetActive(!enable);
    }


	#region 内部功能

	/// <summary>
	/// 截屏
	/// </summary>
	protected void DoSnapshot()
	{
		OnNotifySnapshotBefore();
		
		//拍照音效
        WJSound2D.PlayEffectOneShot("camera", 1.0f);

        //得到屏幕截图
		Texture2D texture = WJUtils.CaptureScreen( Camera.main , false );

		// The snapshot is shown and touches and the ads mask come back only in this callback. If
		// the watermark step never calls back, the scene stays locked.
		WJUtils.AppendWatermarkTemplate(mSnapshotWaterMark, delegate(Texture2D tex2d)
		{
			OnNotifySnapshotAfter();
			LBSnapshot.Current.ShowSnapshot(texture);
			
            WJUtils.UmengEvent("useCamera");

		} , 0.1f , -10);
		
		
	}

	/// <summary>
	/// 显示广告条
	/// </summary>
	protected void ShowAds()
	{
		Debug.Log("ShowAds");
        Debug.Log("mAdPos ========================= " + mAdPos);
		Common.ShowAds (mAdPos);
		InvokeRepeating ("OnCheckAdTimer", 0.1f, 0.25f);
	}

	/// <summary>
	/// 隐藏广告条
	/// </summary>
	protected void HideAds()
	{
		WJUtils.HideAds();
	}

	/// <summary>
	/// 启动多点触控
	/// </summary>
	protected void OpenTheMultiTouch()
	{
		//打开 !
		UICamera[] arrCameras = GameObject.FindObjectsOfType<UICamera>();
		for (int i = 0; i < arrCameras.Length; i++)
			arrCameras[i].allowMultiTouch = true;
	}

	/// <summary>
	/// 关闭多点触控
	/// </summary>
	protected void CloseTheMultiTouch()
	{
		//关闭 !
		UICamera[] arrCameras = GameObject.FindObjectsOfType<UICamera>();
		for (int i = 0; i < arrCameras.Length; i++)
			arrCameras[i].allowMultiTouch = false;
	}

	/// <summary>
	/// 转场. . . 这方法真好
	/// </summary>
	/// <param name="sceneName">场景名称</param>
	/// <param name="loadingSceneName">Loading场景名称</param>
	protected void GotoScene(string sceneName, string loadingSceneName="LoadingScene")
	{
		HideAds();
		// Ads are hidden and input is blocked for the transition. The mask is not re-enabled here;
		// the next scene's Awake creates a new one.
		LoadingScene.GotoScene(sceneName, loadingSceneName, 1.0f);
		
		//禁点
		SetSceneTouchEnable(false);
	}
        

	/// <summary>
	/// Maintains the main camera. 维护主攝影機
	/// </summary>
	public static void checkMainCamera()
	{
		// The viewport is narrowed to be centred when the screen ratio exceeds the design ratio.
		// Example: times = 1.25 gives width 0.8 and x offset 0.1.
		float times = CameraUtils.getTimes ();
       	if (times > 1) {
			float offsetX = (1.0f - 1.0f / times) / 2.0f;
			Camera.main.rect = new Rect (offsetX, 0, 1.0f / times, 1);
		}
	}


	

    #endregion


    protected void AutoInitGameEndEffect() {
		if (mGameEndEffect != null)
			Destroy(mGameEndEffect);

		string strName = "UI/Prefab/GameEndEffect";
		
		mGameEndEffect = NGUITools.AddChild(mCenter, Resources.Load(strName) as GameObject);
		mGameEndEffect.name = "GameEndEffect";
		mGameEndEffect.SetActive (false);
	}

	protected void AutoInitGoldBox()
	{
		if (mGoldBox != null)
			Destroy(mGoldBox);

		// The coin label must be created first, because GoldBox is looked up under mTop right
		// after. If the label is not there, the lookup returns null and the next line throws.
		PlayerCoins.CreateCoinsLabel ();

		mGoldBox = WJUtils.FindGameObjectByName (mTop, "GoldBox");

		// GoldBox sits 85 units left of the top anchor and LevelBox 85 units right, both 30 units
		// down, so they are symmetric about the centre.
		mGoldBox.transform.localPosition = new Vector3(-85, -30, 0);

		mGoldBox.SetActive (true);
	}

	protected void AutoInitLevelBox()
	{
		if (mLevelBox != null)
			Destroy(mLevelBox);

		PlayerLevel.CreateLevelLabel ();

		mLevelBox = WJUtils.FindGameObjectByName (mTop, "LevelBox");

		mLevelBox.transform.localPosition = new Vector3(85, -30, 0);

		mLevelBox.SetActive (true);

	}

	protected void AutoInitHomeButton()
	{
		//Home按钮
		if (mHomeButton != null) {
			Destroy (mHomeButton);
		}

		string mName = "UI/Prefab/HomeButton";

		mHomeButton = WJUtils.InstantiatePrefab(mName , mTopLeft);
		mHomeButton.name = "HomeButton";
		UIButton mButton = WJUtils.FindGameObjectByName (mHomeButton, "Button").GetComponent<UIButton>();
		mButton.onClick.Add (new EventDelegate (OnClickGohome));
		mHomeButton.SetActive (true);
	}

	protected void AutoInitStoreButton()
	{
		//店铺按钮
		if (Common.IsInAppPurchased ()) {
			return;
		}
		if (mStoreButton != null) {
			Destroy (mStoreButton);
		}

		string mName = "UI/Prefab/StoreButton";
		
		mStoreButton = WJUtils.InstantiatePrefab(mName , mTopRight);
		mStoreButton.name = "StoreButton";
		UIButton mButton = WJUtils.FindGameObjectByName (mStoreButton, "Button").GetComponent<UIButton>();
		mButton.onClick.Add (new EventDelegate(() => {
			Common.PlaySoundEffect("Common:button");
			Store.ShowMainStore();
		}));
		mStoreButton.SetActive (true);
	}

	#region 转场

	/// <summary>
	/// 转场到下个场景
	/// </summary>
	public virtual void GotoUnlockScene(){
	}

	/// <summary>
	/// 保存截取的图片
	/// </summary>
	protected IEnumerator SaveTexture( Texture2D mTexture , string mTexName )
	{
		// Waits one frame before saving.
		yield return null;
		GameUtils.SaveTextureToPersistent( mTexture , mTexName );
	}

	public delegate void ActiveFinished();
	
	#endregion 

	#region 动画

	/// <summary>
	/// 动画, 渐亮
	/// </summary>
	protected void FadeIn(GameObject go, float to, float duration, CallBack callBack = null)
	{
		if (go.GetComponent<UITexture>() == null)
		{
			go.AddComponent<UITexture>();
		}
		
		go.SetActive(true);
		go.GetComponent<UITexture>().color = new Color(1, 1, 1, 0);
		
		if (callBack != null)
		{
            // Tweens the UITexture colour from alpha 0 up to to over duration seconds.
            DOTween.ToAlpha(
                () => { return go.GetComponent<UITexture>().color; },
				x => { go.GetComponent<UITexture>().color = x; },
                to, duration).OnComplete(delegate {
                    callBack();
                });//透明度加上去
        }
        else {
			DOTween.ToAlpha(
				() => { return go.GetComponent<UITexture>().color; },
				x => { go.GetComponent<UITexture>().color = x; },
				to, duration);//透明度加上去
		}
		
	}


	protected void FadeIn(GameObject go, float to, float duration, float delay, CallBack callBack = null)
	{
		if (go.GetComponent<UITexture>() == null)
		{
			go.AddComponent<UITexture>();
		}

		go.SetActive(true);
		go.GetComponent<UITexture>().color = new Color(1, 1, 1, 0);

		if (callBack != null)
        {
			DOTween.ToAlpha(
				() => { return go.GetComponent<UITexture>().color; },
				x => { go.GetComponent<UITexture>().color = x; }, 
				to, duration)
				.SetDelay (delay).OnComplete(delegate {
					callBack();
				});


		} else {
			DOTween.ToAlpha(
				() => { return go.GetComponent<UITexture>().color; },
				x => { go.GetComponent<UITexture>().color = x; }, 
				to, duration)
				.SetDelay (delay);
		}
	}


	
	/// <summary>
	/// 动画, 渐暗
	/// </summary>
	protected void FadeOut(GameObject go, float from, float duration, CallBack callBack = null)
	{	
		if (go.GetComponent<UIWidget>() == null)
		{
			go.AddComponent<UIWidget>();
		}
		
		// This overload fades UIWidget alpha. The other FadeOut uses UITexture colour. Both
		// deactivate the object at the end and reset it to fully opaque so it can be shown again.
		go.GetComponent<UIWidget>().alpha = from;
		
		if (callBack != null )
		{
			DOTween.To(
				() => {return go.GetComponent<UIWidget>().alpha; },
				x => { go.GetComponent<UIWidget>().alpha = x; }, 
				0 , duration) .OnComplete (delegate {
					callBack();
					go.SetActive(false);
					go.GetComponent<UIWidget>().alpha = 1;
				});
		}
		else
		{
			DOTween.To(
				() => {return go.GetComponent<UIWidget>().alpha; },
				x => { go.GetComponent<UIWidget>().alpha = x; }, 
				0 , duration) .OnComplete (delegate {
					go.SetActive(false);
					go.GetComponent<UIWidget>().alpha = 1;
				});
		}

	}

	protected void FadeOut(GameObject go, float from, float duration, float delay, CallBack callBack = null)
	{
		if (go.GetComponent<UITexture>() == null)
		{
			go.AddComponent<UITexture>();
		}

		go.GetComponent<UITexture>().color = new Color(1, 1, 1, from);

		if (callBack != null)
		{
			DOTween.ToAlpha(
				() => { return go.GetComponent<UITexture>().color; },
				x => { go.GetComponent<UITexture>().color = x; }, 
				0 , duration)
				.SetDelay (delay)  .OnComplete (delegate {
					callBack();
					go.SetActive(false);
					go.GetComponent<UITexture>().color = new Color(1, 1, 1, 1f);
				});


		} else {
			DOTween.ToAlpha(
				() => { return go.GetComponent<UITexture>().color; },
				x => { go.GetComponent<UITexture>().color = x; }, 
				0 , duration)
				.SetDelay (delay).OnComplete(delegate {
					go.SetActive(false);
					go.GetComponent<UITexture>().color = new Color(1, 1, 1, 1f);
				});
		}
	}


    #endregion

    protected void ChangeScreen(ED_Void onCompelet)
	{
		ScreenFade.ShowScreenFade (Color.black, 1f, delegate(ScreenFade a) {
			onCompelet();
		} , null, 100);
	}

	public delegate void CallBack();





}
