using UnityEngine;

/// <summary>
/// 解锁面板
/// </summary>
public class SceneLockPanel : PopupBoxBase
{
	public static event ED_Void OnGetFreeCallback;

	#region Components
	protected UIButton mLockBtn;
	protected UILabel mLockPrice;
	protected UISprite mLockOkSprite;

	protected UIButton mGetAllBtn;
	protected UILabel mGetAllLab;
	protected UILabel mGetAllPrice;
	protected UISprite mGetAllOkSprite;

	protected GameObject mGetFree;
	protected GameObject mGetFreeLab;
	protected UISprite mGetFreeOkSprite;

	protected UIButton mConnectBtn;
	protected UILabel mConnectTimes;

	protected UIButton mWatchBtn;
	protected UILabel mWatchTimes;

	protected UIButton mBuyBtn;
	protected UILabel mBuyPrice;
	protected UISprite mBuyOkSprite;

	#endregion

	/// <summary>
	/// Creates the lock popup and fills its keys and templates right after instantiation, before
	/// Start runs, so Start can already read storeType and Template.
	/// </summary>
	public static void Popup(string _lockKey, Store.StoreType _storeType, string _sceneKey)
	{
		Debug.LogFormat("<color=yellow>_storeType = {0},_lockKey = {1} </color> ", _storeType, _lockKey);
		
		var go = WJUtils.InstantiatePrefab("UI/Lock/LockLayer",GameObject.Find("UI Root/Screen_Center"));
		go.name = "LockLayer";
        var tmp = go.GetComponent<SceneLockPanel>();
		tmp.LockKey = _lockKey;
		tmp.storeType = _storeType;
		tmp.Template = VideoGetFreeTemplate.Tem(_lockKey);
		tmp.sceneKey = _sceneKey;
        tmp.scrollTem = ScrollItemTemplate.Tem(_sceneKey);
		tmp.Show(0, null, PopupBoxBase.PopupMode.ScaleOutback);
	}

	/// <summary>
	/// Wires every button and price label, then polls purchase state and the video count once a
	/// second until the item is unlocked.
	/// </summary>
	void Start () {
        transform.localPosition = new Vector3(0, -384.0f, 0);
		mLockBtn = WJUtils.FindComponent<UIButton>(gameObject,"Lock");
		mLockBtn.onClick.Add(new EventDelegate(this,"OnClickLock"));
		mLockPrice = WJUtils.FindGameObjectByName(mLockBtn.gameObject, "LockPrice").GetComponent<UILabel>();   //查找目标在场景下得物体名称，获取物体组件名称/LockPrice
		mLockPrice.text = Common.GetProductPriceByIapId(StoreTemplate.Tem(storeType).IapId);   
		mLockOkSprite = WJUtils.FindGameObjectByName(mLockBtn.gameObject, "Ok").GetComponent<UISprite>();  //根据父物体名称/Ok查找子物体

		mGetAllBtn = WJUtils.FindComponent<UIButton>(gameObject,"GetAll");
        mGetAllBtn.onClick.Add(new EventDelegate(this,"OnClickGetAll"));  
		mGetAllPrice = WJUtils.FindGameObjectByName(mGetAllBtn.gameObject,"GetAllPrice").GetComponent<UILabel>();
		mGetAllPrice.text = Common.GetProductPriceByIapId(StoreTemplate.Tem(Store.StoreType.GetAll).IapId);
		mGetAllOkSprite = WJUtils.FindGameObjectByName(mGetAllBtn.gameObject,"Ok").GetComponent<UISprite>();

		mGetFree = WJUtils.FindGameObjectByName(gameObject,"GetFree");
		mGetFreeOkSprite = WJUtils.FindGameObjectByName(mGetFree,"Ok").GetComponent<UISprite>();
		mConnectBtn = WJUtils.FindComponent<UIButton>(mGetFree,"Connect");
		mConnectBtn.onClick.Add(new EventDelegate(this,"OnConnectButton"));
		mConnectTimes = WJUtils.FindGameObjectByName(mConnectBtn.gameObject,"Times").GetComponent<UILabel>();
		mWatchBtn = WJUtils.FindComponent<UIButton>(mGetFree,"Watch");
		mWatchBtn.onClick.Add(new EventDelegate(this,"OnClickWatch"));
		mWatchTimes = WJUtils.FindGameObjectByName(mWatchBtn.gameObject,"Times").GetComponent<UILabel>();
		mBuyBtn = WJUtils.FindComponent<UIButton>(mGetFree,"Lock");
		mBuyBtn.onClick.Add(new EventDelegate(this,"OnClickLock"));
		mBuyPrice = WJUtils.FindGameObjectByName(mBuyBtn.gameObject, "LockPrice").GetComponent<UILabel>();
		mBuyPrice.text = Common.GetProductPriceByIapId(StoreTemplate.Tem(storeType).IapId);
		mBuyOkSprite = WJUtils.FindGameObjectByName(mBuyBtn.gameObject, "Ok").GetComponent<UISprite>();

		// The screen corner anchors are looked up two levels above this panel, so the panel must
		// sit under a screen anchor of the UI root.
		var topRightGo =  WJUtils.FindGameObjectByName(transform.parent.parent.gameObject,"Screen_TopRight");
        var topLeftGo =  WJUtils.FindGameObjectByName(transform.parent.parent.gameObject,"Screen_TopLeft");
        HomeBtnGo = WJUtils.FindGameObjectByName(topLeftGo,"HomeButton");
        StoreBtnGo = WJUtils.FindGameObjectByName(topRightGo,"StoreButton");
        //是否有视频解锁
        OnShowGetFree();
		OnRefreshUI();
		OnRefreshScheduleLab();
		// The first refresh runs right away above. These repeats keep the panel in step with
		// purchases or video rewards that finish while it is open.
		InvokeRepeating("OnRefreshUI",1,1);
		InvokeRepeating("OnRefreshScheduleLab",1,1);
        Invoke("OnShowGetFree", 1.5f);
    }

    void Destroy()
    {
        if (mIsShowed)
        {
            PopupBoxBase.PopupCount--;
        }
    }

    void OnShowGetFree()
    {
        if (scrollTem.CanGetFree)
        {
            mLockBtn.gameObject.SetActive(true);
            mGetFree.gameObject.SetActive(false);
        }
        else
        {
            mLockBtn.gameObject.SetActive(true);
            mGetFree.gameObject.SetActive(false);
        }
    }

    void OnClickGetAll()
	{
		Common.PlaySoundEffect("Common:button");
		var tmpStoreType = Store.StoreType.GetAll.ToString ();
		StoreTemplate templ = StoreTemplate.Tem(tmpStoreType);
		WJUtils.InAppPurchase(9002,templ.IapId,delegate(int callbackTag, string callbackValue){
			if(tmpStoreType == "GetAll"){Common.PlaySoundEffect("P040:yeah");}
			mGetAllPrice.gameObject.SetActive(false);
			mGetAllOkSprite.gameObject.SetActive(true);
			mLockOkSprite.gameObject.SetActive(true);
			mLockPrice.gameObject.SetActive(false);
			mGetFreeOkSprite.gameObject.SetActive(true);
			mBuyOkSprite.gameObject.SetActive(true);
			mConnectTimes.gameObject.SetActive(false);
			mWatchTimes.gameObject.SetActive(false);
			mBuyPrice.gameObject.SetActive(false);
            ButtonActiveSetFalse();
        });
	}

	void OnClickClose()
	{
        Debug.Log("OnClickClose ===================");
        // The scene change waits 1.5 seconds so the "Ok" marks and the sound can play first.
        Invoke("DelayGotoUnlockScene",1.5f);
    }

    void DelayGotoUnlockScene()
    {
        GameObject.Find("PBase").GetComponent<PBaseScene>().GotoUnlockScene();
    }

    void OnClickLock()
	{
		var tmpStoreType = storeType.ToString ();
		StoreTemplate templ = StoreTemplate.Tem(tmpStoreType);
		// Only the success callback changes the UI. If the purchase never calls back, the panel
		// stays as it is.
		WJUtils.InAppPurchase(9002,templ.IapId,delegate(int callbackTag, string callbackValue){

			switch (tmpStoreType) {
			case "WashingMachine":
				Common.PlaySoundEffect("P040:yeah");
				break;
			case "ClosetCleanup":
				Common.PlaySoundEffect("P040:yeah");
				break;
			case "CarWash":
				Common.PlaySoundEffect("P040:yeah");
				break;
			case "Diaper":
				Common.PlaySoundEffect("P040:yeah");
				break;
			case "LemonSnack":
				Common.PlaySoundEffect("P040:yeah");
				break;
			case "BambooTreat":
				Common.PlaySoundEffect("P040:yeah");
				break;
			case "FloorBuffer":
				Common.PlaySoundEffect("P040:yeah");
				break;
			case "ElephantShower":
				Common.PlaySoundEffect("P040:yeah");
				break;
			case "VacuumCleaner":
				Common.PlaySoundEffect("P040:yeah");
				break;
			case "MilkDrink":
				Common.PlaySoundEffect("P040:yeah");
				break;
			}

			mLockOkSprite.gameObject.SetActive(true);
			mLockPrice.gameObject.SetActive(false);
			mGetFreeOkSprite.gameObject.SetActive(true);
			mBuyOkSprite.gameObject.SetActive(true);
			mConnectTimes.gameObject.SetActive(false);
			mWatchTimes.gameObject.SetActive(false);
			mBuyPrice.gameObject.SetActive(false);
            ButtonActiveSetFalse();
        });
		Debug.Log("解锁相应的游戏");
		return;
	}

	/// <summary>
	/// Polled once a second. Once the item is bought or unlocked by video, polling stops and the
	/// move to the unlocked scene is scheduled.
	/// </summary>
	void OnRefreshUI()
	{
		bool isPurchased = false;
		if(storeType == Store.StoreType.BambooTreat)
			isPurchased = Common.IsBambooTreatPurchased();
		else if(storeType == Store.StoreType.CarWash)
			isPurchased = Common.IsCarWashPurchased();
		else if(storeType == Store.StoreType.ClosetCleanup)
			isPurchased = Common.IsClosetCleanupPurchased();
		else if(storeType == Store.StoreType.Diaper)
			isPurchased = Common.IsDiaperPurchased();
		else if(storeType == Store.StoreType.ElephantShower)
			isPurchased = Common.IsElephantShowerPurchased();
		else if(storeType == Store.StoreType.FloorBuffer)
			isPurchased = Common.IsFloorBufferPurchased();
		else if(storeType == Store.StoreType.LemonSnack)
			isPurchased = Common.IsLemonSnackPurchased();
		else if(storeType == Store.StoreType.MilkDrink)
			isPurchased = Common.IsMilkDrinkPurchased();
		else if(storeType == Store.StoreType.VacuumCleaner)
			isPurchased = Common.IsVacuumCleanerPurchased();
		else if(storeType == Store.StoreType.WashingMachine)
			isPurchased = Common.IsWashingMachinePurchased();

		Debug.Log("IsUnlock(LockKey) ================= "+IsUnlock(LockKey));
		Debug.Log("isPurchased ================= "+isPurchased);
		// check if unlock scene or not
		if (isPurchased || IsUnlock(LockKey)) {
			// Cancelled here so OnClickClose, and with it the delayed scene change, is scheduled
			// only once.
			CancelInvoke("OnRefreshUI");
            OnClickClose();
		}

		{
			// Owning everything takes priority, so the "get all" price is hidden as well as the
			// single item's.
			var hasAllItems = Common.IsInAppPurchased();
			if (hasAllItems) {
				mGetAllPrice.gameObject.SetActive(false);
				mGetAllOkSprite.gameObject.SetActive(true);
				mLockOkSprite.gameObject.SetActive(true);
				mLockPrice.gameObject.SetActive(false);
				mGetFreeOkSprite.gameObject.SetActive(true);
				mBuyOkSprite.gameObject.SetActive(true);
				mConnectTimes.gameObject.SetActive(false);
				mWatchTimes.gameObject.SetActive(false);
				mBuyPrice.gameObject.SetActive(false);
                ButtonActiveSetFalse();
            }else if(isPurchased || IsUnlock(LockKey)){
				mLockOkSprite.gameObject.SetActive(true);
				mLockPrice.gameObject.SetActive(false);
				mGetFreeOkSprite.gameObject.SetActive(true);
				mBuyOkSprite.gameObject.SetActive(true);
				mConnectTimes.gameObject.SetActive(false);
				mWatchTimes.gameObject.SetActive(false);
				mBuyPrice.gameObject.SetActive(false);
                ButtonActiveSetFalse();
            }
        }
	}

	/// <summary>
	/// Runs one refresh at once and restarts the one-second polling. OnClickWatch stops that
	/// polling.
	/// </summary>
	public void OnRefreshFreeTime()
	{
		OnRefreshScheduleLab();
		CancelInvoke("OnRefreshScheduleLab");
		InvokeRepeating("OnRefreshScheduleLab",1,1);
	}

	void OnRefreshScheduleLab()
	{
		var currentTimes = GetVideoTimes();
		var freeTimes = Template.GetFreeTimes;
		var value = (float)currentTimes / (float)freeTimes;
		
		// The count is capped so the label never shows more than the goal. For example, 5 watched
		// with a goal of 3 shows "3/3" and unlocks. A goal of 0 unlocks at once.
		currentTimes = Mathf.Min(currentTimes,freeTimes);
		mWatchTimes.text = currentTimes.ToString() + "/" + freeTimes.ToString();
		mConnectTimes.text = currentTimes.ToString() + "/" + freeTimes.ToString();
		
		if (currentTimes == freeTimes)
		{ // over
			OnClickGet();
		}
		else if (WJUtils.IsGetFreeRewardVideoReady(false))
		{ 
            // Shows only one of the two buttons: "watch" when a reward video is ready, "connect"
            // when none is.
            SetActive(mConnectBtn.gameObject, false);
            SetActive(mWatchBtn.gameObject, true);
        }
		else
		{ 
            SetActive(mWatchBtn.gameObject, false);
            SetActive(mConnectBtn.gameObject, true);
        }
	}
	
	/// <summary>
	/// Skips SetActive when the state already matches, because this runs every second.
	/// </summary>
	void SetActive(GameObject go,bool enable)
	{
		if (go.activeSelf != enable)
		{
			go.SetActive(enable);
		}
	}

	void OnClickWatch()
	{
		Common.PlaySoundEffect("Common:button");
		// Polling stops while the video plays. It starts again only through OnRefreshFreeTime.
		CancelInvoke("OnRefreshScheduleLab");
		// This key must match the one GetVideoTimes reads, or the watched count never advances.
		WJUtils.PlayGetFreeRewardVideo(_get_free_key + Template.key,true);
	}

	/// <summary>
	/// Unlocks the item after enough videos. Polling is cancelled before closing so this runs only
	/// once.
	/// </summary>
	void OnClickGet()
	{
		mLockOkSprite.gameObject.SetActive(true);
		mLockPrice.gameObject.SetActive(false);
		mGetFreeOkSprite.gameObject.SetActive(true);
		mBuyOkSprite.gameObject.SetActive(true);
		mConnectTimes.gameObject.SetActive(false);
		mWatchTimes.gameObject.SetActive(false);
		mBuyPrice.gameObject.SetActive(false);
        ButtonActiveSetFalse();

        Common.PlaySoundEffect("Common:button");
		GetUnlock();
		Common.PlaySoundEffect("P040:yeah");
		CancelInvoke("OnRefreshScheduleLab");
        OnClickClose();
        if (OnGetFreeCallback != null)
		{
			OnGetFreeCallback();
		}
	}

	void OnConnectButton()
	{
		Common.PlaySoundEffect("Common:button");
		ConnectTips.ShowConnectTips("Tips_1");
	}
	
	int GetVideoTimes()
	{
		return PlayerPrefs.GetInt(_get_free_key + Template.key, 0);
	}

	void GetUnlock()
	{
		// The key format "VIDEO_<key>_GetFree" must match the one IsUnlock reads.
		PlayerPrefs.SetInt("VIDEO_" + Template.key + "_GetFree", 1);
		PlayerPrefs.Save();
		WJUtils.SetInAppPurchased(StoreTemplate.Tem(Template.key).IapId,true);
		// Refreshes at once so the unlocked state shows without waiting for the next poll.
		OnRefreshUI();
	}
	public static bool IsUnlock(string key)
	{
		// When video unlocking is disabled, this returns false even if the flag was stored
		// earlier.
		if (Common.IsEnableVideoGetFree())
			return PlayerPrefs.GetInt("VIDEO_" + key + "_GetFree", 0) == 1;
		else
			return false;
	}
    /// <summary>
    /// Turns off the BoxColliders so NGUI ignores further taps, including Home and Store, while the
    /// scene change is pending.
    /// </summary>
    protected void ButtonActiveSetFalse()
    {
        mGetAllBtn.GetComponent<BoxCollider>().enabled = false;
        mLockBtn.GetComponent<BoxCollider>().enabled = false;
        mBuyBtn.GetComponent<BoxCollider>().enabled = false;
        mWatchBtn.GetComponent<BoxCollider>().enabled = false;
        mConnectBtn.GetComponent<BoxCollider>().enabled = false;
        if (this.HomeBtnGo != null) WJUtils.FindGameObjectByName(HomeBtnGo, "Button").GetComponent<BoxCollider>().enabled = false;
        if (this.StoreBtnGo != null) WJUtils.FindGameObjectByName(StoreBtnGo, "Button").GetComponent<BoxCollider>().enabled = false;
    }
    public string LockKey;
	private const string _get_free_key = "_getfreepanel_";
	public Store.StoreType storeType;
	public string sceneKey;
	public VideoGetFreeTemplate Template;
	public ScrollItemTemplate scrollTem;
    public GameObject HomeBtnGo;
    public GameObject StoreBtnGo;
}
