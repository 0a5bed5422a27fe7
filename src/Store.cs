using UnityEngine;
using DG.Tweening;
using System.Collections.Generic;

/// <summary>
/// Popup store created from a prefab. It hides ads while shown and restores them on close only if
/// they were visible when it opened.
/// </summary>
public class Store : PopupBoxBase 
{
    public delegate void EventStore();
	public static event EventStore OnStorePurchasedCallback;
	
	protected bool mIsAdsVisible = false;
	
	public enum StoreType
	{
		GetAll,
		NoAds,
		WashingMachine,
		ClosetCleanup,
		CarWash,

		Diaper,
		LemonSnack,
		BambooTreat,
		FloorBuffer,
		
		ElephantShower,
		VacuumCleaner,
		MilkDrink,
		VideoIAP,
	}


	public const int RESTORE_TAG = 9001;
	public const int PURCHASED_TAG = 9002;

	protected UIButton mBtnRestore;
	protected UIButton mBtnClose;

    public UIScrollView mScrollView;
	[HideInInspector]
	public List<StoreItem> StoreItems = new List<StoreItem>();
	
	public static void NotifyPurchasedCallback()
	{
		if(OnStorePurchasedCallback != null)
			OnStorePurchasedCallback();
	}
	
	/// <summary>
	/// 显示商店
	/// </summary>
	public static void ShowMainStore()
	{
		Create("UI/Prefab/Store");
	}
	
	/// <summary>
	/// 创建资源
	/// </summary>
	protected static Store Create(string prefabName)
	{
		GameObject rootObj = GameObject.Find("UI Root/Screen_Center");
		GameObject returnObj = WJUtils.InstantiatePrefab(prefabName, rootObj);
		
		returnObj.name = "Store";
		
		if(returnObj.GetComponent<Store>() == null)
		{
			returnObj.AddComponent<Store>();
		}
		
		return returnObj.GetComponent<Store>();
	}
	
	protected override void SuperAwake()
	{
		base.SuperAwake();
		
		Init();
		
		// Items register themselves in their own Start, after this Awake, so clearing here leaves
		// them in the list.
		StoreItems.Clear();
        // Captured before OnBeginShow hides the ads; reading it later would always give false.
        mIsAdsVisible = WJUtils.IsAdsVisible();
        this.Show(null, PopupMode.ScaleOutbackWithAlpha);
	}
	
	protected override void SuperStart()
	{
		base.SuperStart();
		
		transform.localPosition = new Vector3(0,0,-50);

        // At ratios of 1 or more the clip width is fixed at 1363. Below that it is derived from a
        // 768-high screen: at 1024x768 the width is 1024, so clipOffset.x is (1024-1363)/2 =
        // -169.5. The scroll view then moves +169.5 to keep the content centred.
        float times = CameraUtils.getTimes();
        if (times >= 1f)
        {
            Debug.Log("<color=yellow> times </color> ====== " + times);
            mBtnClose.GetComponent<UIAnchor>().container = WJUtils.FindGameObjectByName(gameObject, "back");
            mScrollView.GetComponent<UIPanel>().baseClipRegion = new Vector4(0, 0, 1363, 480);
        }
        else
        {
            mBtnClose.GetComponent<UIAnchor>().container = gameObject;
            mScrollView.GetComponent<UIPanel>().baseClipRegion = new Vector4(0, 0, Screen.width * 768f /Screen.height, 480);
            mScrollView.GetComponent<UIPanel>().clipOffset = new Vector2((Screen.width * 768f / Screen.height - 1363f) / 2f, 52);
            mScrollView.transform.localPosition = -(new Vector2((Screen.width * 768f / Screen.height - 1363) / 2, 0));  
        }
        // Child order of "Item" must match StoreItems order, because OnRefreshFreeTime pairs them
        // by index.
        itemList = new List<GameObject>();
        foreach (Transform item in WJUtils.FindGameObjectByName(mScrollView.gameObject, "Item").transform)
        {
            itemList.Add(item.gameObject);
        }
	}
    private List<GameObject> itemList;
    public void OnRefreshFreeTime()
    {
        // StoreItems must hold at least itemList.Count entries, or indexing throws.
        for (int i = 0; i < itemList.Count; i++)
        {
            StoreItems[i].Dirty();
            if (WJUtils.FindGameObjectByName(itemList[i], "GetFree") != null)
            {
                GetFreeButton getFree = WJUtils.FindGameObjectByName(itemList[i], "GetFree").GetComponent<GetFreeButton>();
                getFree.OnNotityGetFree();
            }
        }
        if (OnStorePurchasedCallback != null)
            OnStorePurchasedCallback();
        // After a full unlock the store closes itself in 2 seconds. Cancelling first keeps a
        // single pending close.
        if (Common.IsInAppPurchased())
        {
            CancelInvoke("OnClickClose");
            Invoke("OnClickClose", 2f);
        }
       
    }
	

	
	
	protected override void OnBeginShow()
	{
		base.OnBeginShow();

       
		// 隐藏广告
		WJUtils.HideAds();
		Debug.Log("stroe hide ads");
	}
	
	protected override void OnHidedOver()
	{
		base.OnHidedOver();
		
		if(mIsAdsVisible)
			Common.ShowAdsLastPos();
	}
	
	/// <summary>
	/// 点击恢复购买
	/// </summary>
	protected void OnClickRestore()
	{
		Common.PlaySoundEffect("Common:button");

		WJUtils.InAppRestore(RESTORE_TAG, OnNotifyIapCallback);
	}
	
	/// <summary>
	/// 点击关闭
	/// </summary>
	protected void OnClickClose()
	{
		Common.PlaySoundEffect("Common:button");

		// Cancels a pending auto-close so a manual close does not also trigger a second Hide.
		CancelInvoke("OnClickClose");
		Hide(null, true);
        // Throws if no "PBase" object exists; the scene reset runs only when a P051Scene component
        // is on it.
        if (GameObject.Find("PBase").GetComponent<P051Scene>()!=null)
        {
            GameObject.Find("PBase").GetComponent<P051Scene>().ResetAllItemState();
        }
        
	}
	
	/// <summary>
	/// 通知IAP回调
	/// </summary>
	public void OnNotifyIapCallback(int callbackTag, string callbackValue)
	{
		// A purchase callback always refreshes. A restore refreshes only when its value is "R".
		if(callbackTag == PURCHASED_TAG || (callbackTag == RESTORE_TAG && callbackValue == "R"))
		{
			for (int i = 0; i < StoreItems.Count; i++) 
			{
				StoreItems[i].Dirty();
			}
			
			if(OnStorePurchasedCallback != null)
				OnStorePurchasedCallback();

			if(Common.IsInAppPurchased())
			{
				CancelInvoke("OnClickClose");
				Invoke("OnClickClose", 2);
			}
		}
	}
	
	protected void Init()
	{
		mBtnClose = WJUtils.FindGameObjectByNameInAllChildren(gameObject, "Close").GetComponent<UIButton>();
		mBtnClose.onClick.Add(new EventDelegate(OnClickClose));
		
		GameObject RestoreObj = WJUtils.FindGameObjectByNameInAllChildren(gameObject, "Restore");

		if(RestoreObj != null)
		{
			mBtnRestore = RestoreObj.GetComponent<UIButton>();
			mBtnRestore.onClick.Add(new EventDelegate(OnClickRestore));
		}

        mScrollView = WJUtils.FindGameObjectByName(WJUtils.FindGameObjectByName(gameObject, "content"), "ScrollView").GetComponent<UIScrollView>();
		float screenRatio = (float)Screen.width / (float)Screen.height;

		if(mBtnRestore != null)
		{
            // The restore button is wired up but always hidden here.
            mBtnRestore.gameObject.SetActive(false);
		}
	}
}
