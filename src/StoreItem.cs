using UnityEngine;

/// <summary>
/// One store row, keyed by its GameObject name. That name selects the StoreTemplate entry, the
/// purchase check and the sound.
/// </summary>
public class StoreItem : DirtyObject 
{
	protected UISprite mBackground = null;
	protected UILabel mPrice = null;
	protected UISprite mPurchased = null;
	protected UIButton mBuyButotn = null;
	protected UILabel mBuyLabel = null;
    protected GameObject mGetFree = null;
	
	public Store TargetStore = null;
	
	void Start () 
	{
		TargetStore = NGUITools.FindInParents<Store>(gameObject);
		// Registration happens in Start, so the list is empty until every item has started.
		TargetStore.StoreItems.Add(this);
		
		mBackground = WJUtils.FindGameObjectByName(gameObject, "icon").GetComponent<UISprite>();
		
		mPurchased = WJUtils.FindGameObjectByNameInAllChildren(gameObject, "Purchased").GetComponent<UISprite>();
		
		mBuyButotn = WJUtils.FindGameObjectByName(gameObject, "buy").GetComponent<UIButton>();
		mBuyButotn.onClick.Add(new EventDelegate(this, "OnClickBuy"));

		mBuyLabel = WJUtils.FindGameObjectByName(mBuyButotn.gameObject, "buyLabel").GetComponent<UILabel>();
		// In the GetAll row the price label is inside the buy button; in other rows it is found
		// anywhere under the item.
		if(this.gameObject.name == "GetAll")
			mPrice = WJUtils.FindGameObjectByNameInAllChildren(mBuyButotn.gameObject, "Price").GetComponent<UILabel>();
		else
			mPrice = WJUtils.FindGameObjectByNameInAllChildren(gameObject, "Price").GetComponent<UILabel>();
		
		mBuyLabel.text = StringsTemplate.Tem("Store_buy").text;

        // IsShowGetFree always returns false, so no GetFree button is created here. One present in
        // the prefab is still found and used.
        if (this.gameObject.name != "GetAll" && this.gameObject.name != "NoAds" && IsShowGetFree())
        {
            GetFreeButton.GenCreate(this.gameObject , this.gameObject.name);
        }
        mGetFree = WJUtils.FindGameObjectByName(this.gameObject, "GetFree");
        Debug.Log("IsShowGetFree() =============== " + IsShowGetFree());
	}

    

    /// <summary>
    /// 点击购买
    /// </summary>
    protected void OnClickBuy()
    {
        Common.PlaySoundEffect("Common:button");

        StoreTemplate tem = StoreTemplate.Tem(gameObject.name);


        // Every callback of this purchase is forwarded to the store whatever its tag or value.
        // Which items refresh is decided by OnNotifyIapCallback.
        WJUtils.InAppPurchase(Store.PURCHASED_TAG, tem.IapId, (callbackTag, callbackValue) =>
        {
            switch (this.gameObject.name)
            {
                case "GetAll":
                    Common.PlaySoundEffect("P040:yeah");
                    break;
                case "NoAds":
                    Common.PlaySoundEffect("P040:yeah");
                    break;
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
                default:
                    break;
            }

            TargetStore.OnNotifyIapCallback(callbackTag, callbackValue);		
        });
    }
	
	protected override void OnDoRefresh ()
	{
		base.OnDoRefresh();
		
		StoreTemplate tem = StoreTemplate.Tem(gameObject.name);

		mBackground.spriteName = tem.Icon;
		
		// Stays false for an unknown key, so that row shows as buyable.
		bool isPurchased = false;
		
		
		if(tem.key == "GetAll")
		{
            Debug.Log("GetAll");
			isPurchased = Common.IsInAppPurchased();
		
		}
		else if(tem.key == "NoAds")
		{
			isPurchased = Common.IsAdsRemoved();
			// The NoAds row is always hidden once refreshed, whatever its purchase state.
			gameObject.SetActive(false);
		}
		else if(tem.key == "WashingMachine")
		{
			isPurchased = Common.IsWashingMachinePurchased();
		}
		else if(tem.key == "ClosetCleanup")
		{
			isPurchased = Common.IsClosetCleanupPurchased();
		}
		else if(tem.key == "CarWash")
		{
			isPurchased = Common.IsCarWashPurchased();
		}
		else if(tem.key == "Diaper")
		{
			isPurchased = Common.IsDiaperPurchased();
		}
		else if(tem.key == "LemonSnack")
		{
			isPurchased = Common.IsLemonSnackPurchased();
		}
		else if(tem.key == "BambooTreat")
		{
			isPurchased = Common.IsBambooTreatPurchased();
		}
		else if(tem.key == "FloorBuffer")
		{
			isPurchased = Common.IsFloorBufferPurchased();
		}
		else if(tem.key == "ElephantShower")
		{
			isPurchased = Common.IsElephantShowerPurchased();
		}
		else if(tem.key == "VacuumCleaner")
		{
			isPurchased = Common.IsVacuumCleanerPurchased();
		}
		else if(tem.key == "MilkDrink")
		{
			isPurchased = Common.IsMilkDrinkPurchased();

		}
		else
		{
			Debug.LogError("商店项名字错误，不是一个商店项！！！");
		}

        // A free scene unlock counts the same as a purchase and hides the buy controls.
        bool isUnlock = SceneLockPanel.IsUnlock(tem.key);

        if (isPurchased || isUnlock)
		{
			mBuyButotn.GetComponent<Collider>().enabled = false;
			mPurchased.gameObject.SetActive(true);
            if (mGetFree != null)
                mGetFree.gameObject.SetActive(false);
            mBuyButotn.gameObject.SetActive(false);
            mPrice.gameObject.SetActive(false);
		}
		else
		{
			mBuyButotn.GetComponent<Collider>().enabled = true;
			mPurchased.gameObject.SetActive(false);
			mPrice.gameObject.SetActive(true);
		    mBuyButotn.gameObject.SetActive(true);

            mPrice.text = Common.GetProductPriceByIapId(tem.IapId);
            // isUnlock is already false in this branch, so only a missing GetFree object blocks
            // this.
            if (mGetFree != null && !isUnlock)
                mGetFree.SetActive(true);
		}
	}


    private bool IsShowGetFree()
    {
        return false;
    }
	
	
}
