using UnityEngine;

/// <summary>
/// Cover over an item until it is bought or unlocked by a reward video; it destroys itself once
/// unlocked.
/// </summary>
public class LockObject : DirtyObject
{
    public delegate void onGetFreeComplete();
    public event onGetFreeComplete OnGetFreeComplete;
    public ED_Void OnTrigger;

    public float TForce = 100f;

    public Store.StoreType LockType;

    public enum State
    {
        Unlocked,
        WaitUnLock,
        WaitGetFree,
    }

    public enum TriggerMode
    {
        Touch,
        TouchUp,
    }

    public enum TriggerDirection
    {
        None,
        Left,
        Right,
        Up,
    }

    public TriggerMode TMode;
    public TriggerDirection TDirection;

    public GameObject GetFreeObj;
    public GameObject LockObj;

    public bool NeedGetFree = true;
    public string GetFreeKey = string.Empty;

    public bool AutoDestroy;

    protected DragObject mDragObject;
    protected State mCurState;
    protected bool mIsMoved;

    protected Vector2 mTouchPos = Vector2.zero;
    protected bool mIsFirstDo = true;

    public GameObject lockItem;

    void Start()
    {
        // The get-free key comes from the parent's name, so two locks under parents with the same
        // name share one unlock.
        GetFreeKey = "ItemGetfree" + transform.parent.name;

        mDragObject = gameObject.AddComponent<DragObject>();
        mDragObject.CanDragMove = false;

        mDragObject.TouchEffectPositionBy = Vector3.zero;
        mDragObject.TouchEffectRotationBy = Vector3.zero;
        mDragObject.TouchEffectScaleBy = Vector3.one * 0.03f;

        if(transform.parent.GetComponent<UITexture>() != null)
        {
            // Sizes the tap area to match the parent's texture or sprite.
            gameObject.GetComponent<BoxCollider>().size = transform.parent.GetComponent<UITexture>().localSize;
        }
        else if(transform.parent.GetComponent<UISprite>() != null)
        {
            gameObject.GetComponent<BoxCollider>().size = transform.parent.GetComponent<UISprite>().localSize;
        }
         
        mDragObject.OnTouchBegin += OnTouchObjBegin;
        mDragObject.OnTouchEnd += OnTouchObjEnd;
        mDragObject.OnMoving += OnObjMoving;

        Store.OnStorePurchasedCallback += OnNotifyPurchased;
        WJUtils.OnGetFreeRewardVideoClose += OnNotifyGetFreeVideoClose;

        // Checks the lock state every 0.1 seconds as well as on purchase and video-close events.
        InvokeRepeating("Dirty", 0.1f, 0.1f);
    }

    /// <summary>
    /// Removes the static event handlers so a destroyed lock is not called.
    /// </summary>
    void OnDestroy()
    {
        Store.OnStorePurchasedCallback -= OnNotifyPurchased;
        WJUtils.OnGetFreeRewardVideoClose -= OnNotifyGetFreeVideoClose;
    }

    protected void OnNotifyGetFreeVideoClose(string getFreeLockKey, int rewarded)
    {
        OnNotifyPurchased();        
    }    

    protected void OnNotifyPurchased()
    {
        Dirty();

        // Destroyed here only when inactive and everything has been bought; active locks are
        // removed by OnDoRefresh.
        if(AutoDestroy && !gameObject.activeInHierarchy && Common.IsInAppPurchased())
        {
            Destroy(gameObject);
        }
    }

    protected bool OnTouchObjBegin(DragObject sender)
    {
        mTouchPos = UICamera.currentTouch.pos;
        mIsMoved = false;
        // In Touch mode the lock fires as soon as it is pressed and takes focus from the drag.
        if(TMode == TriggerMode.Touch)
        {
            Trigger();
            sender.RemoveEventFocus();
            return true;
        }

        return false;
    }

    protected bool OnObjMoving(DragObject sender, Vector2 delta)
    {
        mIsMoved = true;

        if(TDirection != TriggerDirection.None)
        {
            // Offset from the press point, converted to NGUI units, is compared with TForce, 100
            // by default.
            Vector2 offset = WJUtils.Pixel2Ngui(UICamera.currentTouch.pos - mTouchPos);

            if(TDirection == TriggerDirection.Left && offset.x < -TForce)
            {
                Trigger();
                // The scroll view is released so the swipe that fired the lock does not also
                // scroll it.
                ReleaseScrollViewPress();
                sender.GoBack(true);
                return true;
            }
            else if(TDirection == TriggerDirection.Right && offset.x > TForce)
            {
                Trigger();
                ReleaseScrollViewPress();
                sender.GoBack(true);
                return true;
            }
            else if(TDirection == TriggerDirection.Up && offset.y > TForce)
            {
                Trigger();
                ReleaseScrollViewPress();
                sender.GoBack(true);
                return true;
            }
        }

        return false;
    }

    protected bool OnTouchObjEnd(DragObject sender)
    {
        if(!mIsMoved)
        {
            Trigger();
        }

        return false;
    }

    protected void ReleaseScrollViewPress()
    {
        UIScrollView sp = NGUITools.FindInParents<UIScrollView>(gameObject);
        if(sp != null)
        {
            sp.Press(false);
        }
    }

    protected void Trigger()
    {
        // A set OnTrigger replaces the default action for every state.
        if(OnTrigger != null)
        {
            OnTrigger();
        }
        else if(mCurState == State.WaitGetFree)
        {
            WJUtils.PlayGetFreeRewardVideo(GetFreeKey, true);
          
        }
        else if(mCurState == State.WaitUnLock)
        {
			// Only VideoIAP locks open the store on tap; other types do nothing while waiting.
			if( LockType == Store.StoreType.VideoIAP )
				Store.ShowMainStore();
        }
    }

    protected override void OnDoRefresh()
    {
        base.OnDoRefresh();

        bool unlockFlag = false;

        switch(LockType)
        {
            case Store.StoreType.GetAll:
                unlockFlag = Common.IsInAppPurchased();
			break;
			case Store.StoreType.NoAds:
				unlockFlag = WJUtils.IsInAppPurchased( StoreTemplate.Tem("NoAds").IapId, StoreTemplate.Tem("GetAll").IapId );
			break;
			case Store.StoreType.CarWash:
                unlockFlag = Common.IsCarWashPurchased();
            break;
            case Store.StoreType.ElephantShower:
                unlockFlag = Common.IsElephantShowerPurchased();
            break;
            case Store.StoreType.WashingMachine:
                unlockFlag = Common.IsWashingMachinePurchased();
            break;
            case Store.StoreType.BambooTreat:
                unlockFlag = Common.IsBambooTreatPurchased();
            break;
            case Store.StoreType.LemonSnack:
                unlockFlag = Common.IsLemonSnackPurchased();
            break;
            case Store.StoreType.ClosetCleanup:
                unlockFlag = Common.IsClosetCleanupPurchased();
            break;
            case Store.StoreType.FloorBuffer:
                unlockFlag = Common.IsFloorBufferPurchased();
            break;
            case Store.StoreType.VacuumCleaner:
                unlockFlag = Common.IsVacuumCleanerPurchased();
            break;
            case Store.StoreType.MilkDrink:
                unlockFlag = Common.IsMilkDrinkPurchased();
            break;
            case Store.StoreType.Diaper:
                unlockFlag = Common.IsDiaperPurchased();
            break;
        }
        // Both overlays are hidden first so that only the one for the new state is shown below.
        if (GetFreeObj.activeSelf)
        {
            GetFreeObj.SetActive(false);
        }
        if (LockObj.activeSelf)
        {
            LockObj.SetActive(false);
        }


        // A video unlock counts only when no purchase already unlocks the item.
        if(!unlockFlag && NeedGetFree)
        {
            unlockFlag = WJUtils.IsGetFreeUnlocked(GetFreeKey);
        }

        if(unlockFlag)
        {
            // Destroy takes effect at the end of the frame, so the state below is still set.
            Destroy(gameObject);
            mCurState = State.Unlocked;
        }
        else if(NeedGetFree && WJUtils.IsGetFreeRewardVideoReady(false))
        {
            mCurState = State.WaitGetFree;
            GetFreeObj.SetActive(true);
        }
        else
        {
            mCurState = State.WaitUnLock;
            LockObj.SetActive(true);
        }
        mIsFirstDo = false;
    }
}
