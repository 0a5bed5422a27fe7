using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using DG.Tweening;

public class ScrollContainer : MonoBehaviour
{
    public delegate string QueryScrollItemKeyByType(string typeKey);
    public event QueryScrollItemKeyByType OnQueryItem;
    public delegate int QueryCurValue();
    public event QueryCurValue OnQueryLevel;
    public delegate void ButtonEffect();//按钮点击特效代理
    public event ButtonEffect OnButtonEffect;//按钮点击特效
    public delegate void BtnTypeEvent(string typeString);

    public float ItemSpace;
    public string ScrollItemPrefabPath = string.Empty;
    public Vector3 ItemOffset = Vector3.zero;
    public Vector2 ItemDragValue = Vector2.zero;
    public ScrollItem.EventNormal OnItemTouchBegin;
    public ScrollItem.EventNormal OnItemTouchEnd;
    public ScrollItem.EventNormal OnItemClick;
    public ScrollItem.EventNormal OnItemDragOut;
    public ScrollItem.EventMoving OnItemDraMove;
    public ScrollItem.EventCollision OnItemMoveEnd;
    public ScrollItem.EventNormal OnItemBack;
    public BtnTypeEvent OnTypeChange;
    protected string mCurItemType = string.Empty;
    protected Dictionary<string, ScrollCheckBox> mLocationCheckBoxes;
    protected Dictionary<string, List<ScrollItem>> mLocationScrollItems;
    protected UIScrollView mTypesScrollView;
    protected int mNewCheckBoxIndex = 0;
    protected int mNewItemIndex = 0;
    protected string mNewCheckBoxKey = string.Empty;
    protected string mPlayGetFreeKey = string.Empty;
    private bool isFirst = true;


    private void Awake()
    {
        InitTypesScrollView();
        InitCheckBoxes();
        InitItems();

        InvokeRepeating("RefreshCurScrollList", 1f, 1f);

        WJUtils.OnGetFreeRewardVideoClose += OnNotityGetFree;
        Store.OnStorePurchasedCallback += OnNotityPurchased;
    }

    private void OnDestroy()
    {
        Store.OnStorePurchasedCallback -= OnNotityPurchased;
        WJUtils.OnGetFreeRewardVideoClose -= OnNotityGetFree;
    }

    #region Properties
    public string CurItemType
    {
        get
        {
            return mCurItemType;
        }
    }
    #endregion

    #region Init
    protected void InitCheckBoxes()
    {
        mLocationCheckBoxes = new Dictionary<string, ScrollCheckBox>();
        GameObject goTypes = WJUtils.FindGameObjectByName(this.gameObject, "Types");
        for (int i = 0; i < goTypes.transform.childCount; ++i)
        {
            ScrollCheckBox checkBox = goTypes.transform.GetChild(i).GetComponent<ScrollCheckBox>();
            if (checkBox != null)
            {
                mLocationCheckBoxes.Add(checkBox.ScrollItemKey, checkBox);
                checkBox.TargetPage.GetComponent<UIPanel>().alpha = 0;
                checkBox.TargetPage.SetActive(false);
                checkBox.TargetPage.GetComponent<UIScrollView>().Press(false);
                checkBox.OnClick += OnClickTypeBtn;
            }
        }
    }

    protected void InitTypesScrollView()
    {
        mTypesScrollView = WJUtils.FindComponent<UIScrollView>(this.gameObject, "Types");
    }

    protected void InitItems()
    {
        Dictionary<string, ScrollItemTemplate> dicTemplates = ScrollItemTemplate.Dic();

        Vector3 moveDir = Vector3.zero;
        if (mTypesScrollView.movement == UIScrollView.Movement.Horizontal)
        {
            moveDir = Vector3.right;
        }
        else
        {
            moveDir = Vector3.down;
        }

        mLocationScrollItems = new Dictionary<string, List<ScrollItem>>();
        foreach (var check in mLocationCheckBoxes)
        {
            List<ScrollItem> items = new List<ScrollItem>();
            int index = 0;
            foreach (var temp in dicTemplates)
            {
                if (temp.Value.Type == check.Key)
                {
                    ScrollItem item = ScrollItem.Generate(ScrollItemPrefabPath, temp.Key, check.Value.TargetPage.transform,
                        ItemOffset + (index * moveDir * ItemSpace), ItemDragValue);
                    item.OnTouchBegin += (ScrollItem _item) =>
                    {
                        if (OnItemTouchBegin != null)
                        {
                            OnItemTouchBegin(_item);
                        }
                    };
                    item.OnTouchEnd += (ScrollItem _item) =>
                    {
                        if (OnItemTouchEnd != null)
                        {
                            OnItemTouchEnd(_item);
                        }
                    };
                    item.OnClick += (ScrollItem _item) =>
                    {
                        if (OnItemClick != null)
                        {
                            OnItemClick(_item);

                            RefreshCurScrollList();
                        }
                    };
                    item.OnDragOut += (ScrollItem _item) =>
                        {
                            if (OnItemDragOut != null)
                            {
                                OnItemDragOut(_item);

                                RefreshCurScrollList();
                            }
                        };
                    item.OnMoving += ((ScrollItem _item, Vector3 _collisionPos) =>
                        {
                            if (OnItemDraMove != null)
                            {
                                OnItemDraMove(_item, _collisionPos);
                            }
                        });
                    item.OnMoveEnd += ((ScrollItem _item, Vector3 _collisionPos) =>
                        {
                            if (OnItemMoveEnd != null)
                            {
                                return OnItemMoveEnd(_item, _collisionPos);
                            }
                            return false;
                        });
                    item.OnReturnBack += ((ScrollItem _item) =>
                        {
                            if (OnItemBack != null)
                            {
                                OnItemBack(_item);
                            }
                        });
                    items.Add(item);
                    index++;
                }
            }
            mLocationScrollItems.Add(check.Key, items);
            ResetItemState(check.Key);
        }

        mCurItemType = string.Empty;

        mNewCheckBoxIndex = 0;
        foreach (var items in mLocationScrollItems)
        {
            mNewItemIndex = 0;
            for (int i = 0; i < items.Value.Count; ++i)
            {
                if (items.Value[i].CurState == ScrollItem.State.New)
                {
                    mNewCheckBoxKey = items.Key;
                    break;
                }
                mNewItemIndex++;
            }

            if (mNewCheckBoxKey != string.Empty)
            {
                break;
            }
            mNewCheckBoxIndex++;
        }
    }

    protected void InitDressType()
    {
        string key = mLocationCheckBoxes.Keys.First();
        SetItemType(key);
    }

    #endregion


    #region Event Handle

    protected void OnClickTypeBtn(ScrollCheckBox sender)
    {
        if (mCurItemType == sender.ScrollItemKey)
        {
            return;
        }
        if (!sender.IsSelected)
        {
            if (!isFirst)
            {
                Common.PlaySoundEffect("Common:button");
                sender.SelectedButton.transform.DOScale(Vector3.one * 0.9f, 0.2f).SetLoops(2, LoopType.Yoyo);
            }
            isFirst = false;
            OnButtonEffect();

        }
        if (!sender.IsSelected && !sender.IsChoosed)
        {
            var targetPage = sender.TargetPage.GetComponent<UIScrollView>();
            sender.TargetPage.SetActive(true);
            WJNGUITools.ScrollViewAutoScroll(targetPage, 3, 0);
            sender.IsChoosed = true;
        }
        mCurItemType = sender.ScrollItemKey;

        if (OnTypeChange != null)
        {
            OnTypeChange(mCurItemType);
        }

        RefreshCurScrollList();
    }

    protected void SetItemType(string itemTypeStr)
    {
        OnClickTypeBtn(mLocationCheckBoxes[itemTypeStr]);
        mLocationCheckBoxes[itemTypeStr].IsSelected = true;
    }

    protected void ResetItemState(string itemTypeStr)
    {
        List<ScrollItem> itemList = mLocationScrollItems[itemTypeStr];
        string key = string.Empty;
        if (OnQueryItem != null)
        {
            key = OnQueryItem(itemTypeStr);
        }

        for (int i = 0; i < itemList.Count; ++i)
        {
            // 如果解锁的值相同 则状态为选中
            if (itemList[i].Template.key == key)
            {
                itemList[i].CurState = ScrollItem.State.Selected;
                continue;
            }

            bool isBuyAll = WJUtils.IsInAppPurchased(StoreTemplate.Tem(itemList[i].Template.LockType).IapId, StoreTemplate.Tem("GetAll").IapId);//是否内购购买

            if (GameUtils.IsCoinsStoreRemoved() && GameUtils.IsCoinsAdsRemoved() && itemList[i].Template.IsLocked && !isBuyAll)
            {
                if (!itemList[i].Template.CanGetFree || !WJUtils.IsGetFreeUnlocked(itemList[i].GetFreeKey))
                {
                    if (itemList[i].Template.CanGetFree && WJUtils.IsGetFreeRewardVideoReady(false))
                    {
                        itemList[i].CurState = ScrollItem.State.GetFree;
                        continue;
                    }
                    itemList[i].CurState = ScrollItem.State.Locked;
                    continue;
                }
            }

            bool isPurchasedByCoin = Singleton<GameProgressDate>.Instance.IsPurchasedByCoin(itemList[i].Template.key);
            if (GameUtils.IsCoinsStoreRemoved() && GameUtils.IsCoinsAdsRemoved())
            {
                if (itemList[i].Template.Costed != 0 && !itemList[i].Template.IsLocked && !isPurchasedByCoin)
                {
                    itemList[i].CurState = ScrollItem.State.Costed;

                    var lpUnityObject = WJUtils.FindGameObjectByName(itemList[i].gameObject, "Cost").GetComponent<UISprite>();
                    if (lpUnityObject != null)
                    {
                        if (Singleton<GameProgressDate>.Instance.GetCoins() < ScrollItemTemplate.Tem(itemList[i].key).Costed)
                        {
                            lpUnityObject.spriteName = "button_gray_big";
                        }
                        else
                        {
                            lpUnityObject.spriteName = "button_yellow_big";
                        }
                    }
                    continue;
                }
            }
            else if (itemList[i].Template.Costed != 0 && !isPurchasedByCoin)
            {
                itemList[i].CurState = ScrollItem.State.Costed;

                var lpUnityObject = WJUtils.FindGameObjectByName(itemList[i].gameObject, "Cost").GetComponent<UISprite>();
                if (lpUnityObject != null)
                {
                    if (Singleton<GameProgressDate>.Instance.GetCoins() < ScrollItemTemplate.Tem(itemList[i].key).Costed)
                    {
                        lpUnityObject.spriteName = "button_gray_big";
                    }
                    else
                    {
                        lpUnityObject.spriteName = "button_yellow_big";
                    }
                }
                continue;
            }

            //如果想使用的item，小于用户目前的等级
            if (itemList[i].Template.LevelCondition != string.Empty && OnQueryLevel != null)
            {
                string level = itemList[i].Template.LevelCondition;
                int lvIndex = OnQueryLevel();
                if (lvIndex < int.Parse(level))
                {
                    itemList[i].CurState = ScrollItem.State.LevelLimit;
                    continue;
                }
            }

            if (GameUtils.IsCoinsStoreRemoved() && GameUtils.IsCoinsAdsRemoved() && itemList[i].Template.IsLocked)
            {
                if (!itemList[i].canMultipleChoice || itemList[i].CurState != ScrollItem.State.Selected)
                {
                    itemList[i].CurState = ScrollItem.State.Normal;
                }
            }
            //如果这个item用金币买过，则设置为normal
            else if (itemList[i].Template.Costed != 0 && isPurchasedByCoin)
            {
                if (!itemList[i].canMultipleChoice || itemList[i].CurState != ScrollItem.State.Selected)
                {
                    itemList[i].CurState = ScrollItem.State.Normal;
                }
            }
            //如果这个item可以以级别解锁
            else if (itemList[i].Template.LevelCondition != string.Empty)
            {
                itemList[i].CurState = ScrollItem.State.New;
            }
            //除了以上的所有情况，item恢复状态
            else
            {
                if (!itemList[i].canMultipleChoice || itemList[i].CurState != ScrollItem.State.Selected)
                {
                    itemList[i].CurState = ScrollItem.State.Normal;
                }
            }
        }
    }
    protected void OnNotityPurchased()
    {
        RefreshCurScrollList();
    }

    protected void OnNotityStoreClose()
    {
    }

    protected void OnNotityGetFree(string getFreeLockKey, int rewarded)
    {
        mPlayGetFreeKey = getFreeLockKey;
        RefreshCurScrollList();
    }
    #endregion

    public void RefreshCurScrollList()
    {
        if (mCurItemType != string.Empty)
        {
            ResetItemState(mCurItemType);
        }
    }

    public void MoveComplete()
    {
        if (mNewCheckBoxKey == string.Empty)
        {
            InitDressType();
            WJNGUITools.ScrollViewAutoScroll(mTypesScrollView, 3, 0);
        }
        else
        {
            mCurItemType = mNewCheckBoxKey;

            mLocationCheckBoxes[mCurItemType].IsSelected = true;
            mLocationCheckBoxes[mCurItemType].IsChoosed = false;
            UIScrollView currentPage = mLocationCheckBoxes[mCurItemType].TargetPage.GetComponent<UIScrollView>();
            mLocationCheckBoxes[mCurItemType].TargetPage.SetActive(true);
            WJNGUITools.MoveScrollView(currentPage, mNewItemIndex / (float)mLocationScrollItems[mCurItemType].Count, 2);
            WJNGUITools.MoveScrollView(mTypesScrollView, mNewCheckBoxIndex / (float)mLocationCheckBoxes.Count, 2);
        }
    }

    public List<ScrollItem> GetScrollItems(string itemType)
    {
        return mLocationScrollItems[itemType];
    }
}
