using System.Collections.Generic;
using UnityEngine;
using UImage = UnityEngine.UI.Image;
using DG.Tweening;
using System;
using System.Linq;
using UnityEngine.Rendering;

/// <summary>
/// Home room: a horizontally scrolling NGUI panel whose icons open mini-games, or a P071_ preview
/// page when locked, plus props that animate or open other screens.
/// </summary>
public class P051Scene : PBaseScene
{
    [Header("移动像素")]
    public float moveDis;
    [Header("移动时间")]
    public float moveTime;
    [Header("背景总长度")]
    public float scrollBGLength;

    #region GameObject
    private GameObject m_ScrollLayer;

    private GameObject mPanda;
    private GameObject mLeftButton;
    private GameObject mRightButton;
    private GameObject mItemList;
    private GameObject mOthers;
    private Vector3 mLeftPos;

    private Dictionary<string, int> mScrollItemDic;
    #endregion

    private static string clickIconName = null;
    private string mSelectedIconName;

    private UIScrollView scrollView;
    private GameObject mStart;
    private GameObject mEnd;
    private GameObject mMid;
    private float mStartDistanceX;
    private float mEndDistanceX;
    private float srollMovePercent = 0.5f;

    Resolution resolution;
    private UIScrollBar scrollBar;
    /// <summary>
    /// Static so the scroll position survives leaving and reloading this scene; it is saved just
    /// before each scene change and read in Initialize to pick the start offset.
    /// </summary>
    private static Vector3 lastPos;
    private Vector3 scrollMovePos;
    private bool CanDrag = true;

    private List<IconItem> IconItemList;

    protected override void SuperAwake()
    {
        base.SuperAwake();
        Initialize();
    }

    protected override void SuperStart()
    {
        base.SuperStart();
    }

    protected override void SuperDestroy()
    {
        base.SuperDestroy();
    }

    protected override void OnFinishLoading()
    {
        base.OnFinishLoading();
        Debug.Log("OnFinishLoading  ============== ");
        ScrollMoveGameStart();

        if (GameProgressDate.Instance.IsCompleteFirstGame())
        {
            Debug.Log("第一次完成一个小游戏");
            WJUtils.RegisterNotification();
        }
        else if (GameProgressDate.Instance.IsCompleteSecondGame())
        {
            Common.ShowFirstTimeRate();  
        } 
        else if(!GameProgressDate.Instance.IsClickPlayRunMainScene())
        {
           Common.ShowChartBoost(false, false, WJUtils.ChartboostLocation.Default); 
        } 
        GameProgressDate.Instance.DisenableClickPlayRunMainScene(); 

        Debug.Log("GameProgressDate.Instance.IsFirstLanuchGame()  =======1==== " + GameProgressDate.Instance.IsFirstLanuchGame());
        if (GameProgressDate.Instance.IsFirstLanuchGame())
        {
            GameProgressDate.Instance.DisenableFirstLanuchGame(); 
        }
        Debug.Log("GameProgressDate.Instance.IsFirstLanuchGame()  =====2====== " + GameProgressDate.Instance.IsFirstLanuchGame());

    }

    protected override PageNumber GetPageNum()
    {
        return PageNumber.P051;
    }

    #region Initialize

    protected void Initialize()
    {
        mScrollItemDic = new Dictionary<string, int>();
        m_ScrollLayer = WJUtils.FindGameObjectByName(mCenter, "ScrollLayer");
        mOthers = WJUtils.FindGameObjectByName(m_ScrollLayer, "Others");
        mPanda = WJUtils.FindGameObjectByName(mCenter, "Panda");
        mLeftButton = WJUtils.FindGameObjectByName(WJUtils.FindGameObjectByName(mLeft, "panel"), "LeftButton");
        mRightButton = WJUtils.FindGameObjectByName(WJUtils.FindGameObjectByName(mRight, "panel"), "RightButton");
        scrollBar = WJUtils.FindGameObjectByName(m_ScrollLayer, "ScrollBar").GetComponent<UIScrollBar>();
        mLeftPos = WJUtils.FindGameObjectByName(mCenter, "LeftPos").transform.position;
        mItemList = WJUtils.FindGameObjectByName(m_ScrollLayer,"ItemList");

        for (int i = 0; i < mItemList.transform.childCount; i++)
        {
            if (mItemList.transform.GetChild(i).name.Contains("icon"))
            {
                // Child names are split on "_" and the second part is taken, so an "icon" child
                // without an underscore throws. A repeated key makes Add throw.
                string key = mItemList.transform.GetChild(i).name.Split(new string[] { "_" }, System.StringSplitOptions.None)[1].Replace('p', 'P');
                mScrollItemDic.Add(key, (i + 1));
            }
        }

        

        List<ScrollItemTemplate> SceneList = ScrollItemTemplate.Lis();
        IconItemList = new List<IconItem>();
        int count = 0;
        for (int i = 0; i < SceneList.Count; i++)
        {
            // Icons are bound to ItemList children by position: the n-th SceneIcon template takes
            // child n, so template order must match child order, and too few children makes
            // GetChild throw.
            if (SceneList[i].Type == "SceneIcon") //转场
            {
                IconItem item = IconItem.Generate(mItemList.transform.GetChild(count).gameObject, SceneList[i].key);
                IconItemList.Add(item);
                item.OnClick += OnSelectedItem;
                count++;
            }
        }

        // Runs after IconItemList is filled, because ResetAllItemState walks that list.
        ResetAllItemState();

        scrollView = m_ScrollLayer.GetComponent<UIScrollView>();

        float ratio = (float)Screen.width / (float)Screen.height;
        scrollView.onDragStarted += this.OnDragStarted;
        scrollView.onDragFinished += this.OnDragFinished;

        mStart = WJUtils.FindGameObjectByName(m_ScrollLayer, "Start");
        mEnd = WJUtils.FindGameObjectByName(m_ScrollLayer, "End");
        mMid = WJUtils.FindGameObjectByName(m_ScrollLayer, "Mid"); 

        float times = CameraUtils.getTimes(); 

        // At times >= 1 the clip width is fixed at 1363 units; otherwise it follows the aspect at
        // a height of 768, e.g. 1024x768 gives 1024. The bounds sit half a clip width inside Start
        // and End.
        if (times >= 1)
        {
            m_ScrollLayer.GetComponent<UIPanel>().baseClipRegion = new Vector4(0, 0, 1363, 768);
            // 1363 / 2 is integer division and gives 681, not 681.5.
            mStartDistanceX = mStart.transform.localPosition.x - mCenter.transform.localPosition.x + 1363 / 2;
            mEndDistanceX = mEnd.transform.localPosition.x - mCenter.transform.localPosition.x - 1363 / 2;
        }
        else
        {
            m_ScrollLayer.GetComponent<UIPanel>().baseClipRegion = new Vector4(0, 0, Screen.width * 768f / Screen.height, 768);
            mStartDistanceX = mStart.transform.localPosition.x - mCenter.transform.localPosition.x + Screen.width * 768f / Screen.height / 2;
            mEndDistanceX = mEnd.transform.localPosition.x - mCenter.transform.localPosition.x - Screen.width * 768f / Screen.height / 2;
        }

        LeftAndRightButtonControl();
        SodaJump();
        BowlJump();

        ToiletButtonClick();
        TVButtonClick();

        AchievementButton();

        // Converts the saved layer position into a scroll fraction. With scrollBGLength 4000 and
        // lastPos.x 0 on a 4:3 screen: (2000 - 0 - 512) / 4000 = 0.372.
        if (ratio <= 1.7)
        {
            srollMovePercent = ((scrollBGLength * 0.5f - lastPos.x - 512) / scrollBGLength);
        }
        else
        {
            srollMovePercent = ((scrollBGLength * 0.5f - lastPos.x - 1363 / 2) / scrollBGLength);
        }

        // The bar starts at 0.45 when the target is at least halfway, otherwise at 0, and
        // ScrollMoveGameStart then moves from there to srollMovePercent.
        if (srollMovePercent >= 0.5f)
        {
            m_ScrollLayer.GetComponent<UIScrollView>().horizontalScrollBar.value = 0.45f;
        }
        else
        {
            m_ScrollLayer.GetComponent<UIScrollView>().horizontalScrollBar.value = 0;
        }
    }
    #endregion

    protected void ScrollMoveGameStart()
    {
        Common.PlaySoundEffect("P051:vo-girl-take-care-of-little-lu");
        					
        Debug.Log(" srollMovePercent ==2222= " + srollMovePercent);
        // The view is moved to the fraction computed in Initialize over 3 seconds, so Initialize
        // must run first.
        WJNGUITools.MoveScrollView(m_ScrollLayer.GetComponent<UIScrollView>(), srollMovePercent, 3f);
    }
    protected void LeftAndRightButtonControl()
    {
        mLeftButton.AddComponent<BoxCollider>().size = new Vector3(mLeftButton.GetComponent<UISprite>().width, mLeftButton.GetComponent<UISprite>().height); mRightButton.AddComponent<BoxCollider>().size = new Vector3(mRightButton.GetComponent<UISprite>().width, mRightButton.GetComponent<UISprite>().height);

        mLeftButton.AddComponent<NGUIEventDelegate>().OnTouchBegin += (a) =>
        {
            Common.PlaySoundEffect("Common:button");
            // Each press tweens the bar by moveDis / scrollBGLength, e.g. 300 / 4000 = 0.075, and
            // on completion snaps back inside the bounds like the end of a drag.
            DOTween.To(() => scrollBar.value, x =>
            {
                scrollBar.value = x;
            }, scrollBar.value - moveDis / scrollBGLength, moveTime).SetEase(Ease.OutSine).SetTarget(scrollBar).OnComplete(OnDragFinished);
        };
        mLeftButton.GetComponent<NGUIEventDelegate>().OnTouchEnd += (a) =>
        {
            DOTween.Kill(scrollBar);
        };

        mRightButton.AddComponent<NGUIEventDelegate>().OnTouchBegin += (a) =>
        {
            Common.PlaySoundEffect("Common:button");
            DOTween.To(() => scrollBar.value, x =>
            {
                scrollBar.value = x;
            }, scrollBar.value + moveDis / scrollBGLength, moveTime).SetEase(Ease.OutSine).SetTarget(scrollBar).OnComplete(OnDragFinished);
        };
        mRightButton.GetComponent<NGUIEventDelegate>().OnTouchEnd += (a) =>
        {
            DOTween.Kill(scrollBar);
        };
    }

    /// <summary>
    /// Tapping the soda stops a running clip first, so every tap restarts the animation from the
    /// beginning.
    /// </summary>
    protected void SodaJump()
    {
        GameObject mSoda = WJUtils.FindGameObjectByName(WJUtils.FindGameObjectByName(mOthers, "bg_soda"), "soda");
        UIButton button = mSoda.GetComponent<UIButton>();
        button.onClick.Add(new EventDelegate(delegate ()
        {
            if (mSoda.GetComponent<Animation>().isPlaying)
            {
                mSoda.GetComponent<Animation>().Stop();
            }
            mSoda.GetComponent<Animation>().Play();
        }));
    }

    protected void BowlJump()
    {
        GameObject mBowl = WJUtils.FindGameObjectByName(WJUtils.FindGameObjectByName(mOthers, "bg_bowl"), "bowl");
        UIButton button = mBowl.GetComponent<UIButton>();
        button.onClick.Add(new EventDelegate(delegate ()
        {
            if (mBowl.GetComponent<Animation>().isPlaying)
            {
                mBowl.GetComponent<Animation>().Stop();
            }
            mBowl.GetComponent<Animation>().Play();
        }));
    }
    protected void ToyButtonClick()
    {
    }

    protected void ToiletButtonClick()
    {
        GameObject mToilet = WJUtils.FindGameObjectByName(mOthers, "bg_toilet");
        UIButton button = mToilet.AddComponent<UIButton>();
        mToilet.AddComponent<BoxCollider>().size = new Vector3(mToilet.GetComponent<UISprite>().width, mToilet.GetComponent<UISprite>().height);
        button.onClick.Add(new EventDelegate(delegate ()
        {
            Common.PlaySoundEffect("Common:button");
            Debug.Log("GotoScene(P023)");
            GotoScene("P023", "LoadingScene");
            // Saved so the home room reopens near this spot.
            lastPos = m_ScrollLayer.transform.localPosition;
        }));
    }

    protected void TVButtonClick()
    {
        GameObject mTV = WJUtils.FindGameObjectByName(mOthers, "tv");
        foreach (Transform itemTrans in mTV.transform)
        {
            itemTrans.gameObject.SetActive(false);
        }
    }

    protected void AchievementButton()
    {
        GameObject mAchievementBG = WJUtils.FindGameObjectByName(mOthers, "bg_board");
        UIButton button = mAchievementBG.AddComponent<UIButton>();
        button.onClick.Add(new EventDelegate(delegate ()
        {
            Common.PlaySoundEffect("Common:button");
            // The achievement panel opens through ChangeScreen and not by loading a scene.
            ChangeScreen(new ED_Void(delegate ()
            {
                Achievement.ShowAchievement(true);
            }));
            lastPos = m_ScrollLayer.transform.localPosition;
        }));
        InitAwardPosition();
    }

    public void InitAwardPosition()
    {
        GameObject mAchievementBG = WJUtils.FindGameObjectByName(mOthers, "bg_board");
        GameObject mAward = WJUtils.FindGameObjectByName(mAchievementBG, "award");

        // Only awards that are achieved are shown. Hidden ones are never switched off here, so the
        // scene's default visibility decides the rest.
        foreach (Transform itemTrans in mAward.transform)
        {
            if (GameProgressDate.Instance.IsAchieve(itemTrans.name))
            {
                itemTrans.gameObject.SetActive(true);
            }
        }

    }
    /// <summary>
    /// A fresh SpringPanel is added disabled on every drag so that OnDragFinished always has one to
    /// aim and enable.
    /// </summary>
    private void OnDragStarted()
    {
    	if(m_ScrollLayer.GetComponent<SpringPanel>()!=null)
        {
            Destroy(m_ScrollLayer.GetComponent<SpringPanel>());
        }
        m_ScrollLayer.AddComponent<SpringPanel>().enabled =false;
    }

    private void OnDragFinished()
    {
        // Springs back only when an edge marker has passed into the view. The left half of the
        // layer snaps to the start bound, the right half to the end bound.
        if (mStart.transform.position.x > mLeft.transform.position.x || mEnd.transform.position.x < mRight.transform.position.x)
        {
            // Button tweens also call this method, so a disabled SpringPanel is added when no
            // drag has created one yet.
            if (m_ScrollLayer.GetComponent<SpringPanel>() == null)
            {
                m_ScrollLayer.AddComponent<SpringPanel>().enabled = false;
            }
            m_ScrollLayer.GetComponent<SpringPanel>().target = m_ScrollLayer.transform.localPosition.x < 0 ? new Vector3(mStartDistanceX , 0, 0) : new Vector3(mEndDistanceX , 0, 0);
            Debug.Log("mStartDistanceX ===== " + mStartDistanceX);
            Debug.Log("mEndDistanceX ===== " + mEndDistanceX);
            m_ScrollLayer.GetComponent<SpringPanel>().enabled = true;
        }
    }

    #region Other interface 
    protected void OnSelectedItem(IconItem sender)
    {
        Debug.Log("OnSelectedItem =========================== ");
        Common.PlaySoundEffect("Common:button");
        lastPos = m_ScrollLayer.transform.localPosition;
        string type = sender.Template.Type;
        Debug.Log("<color=yellow>sender.CurState =========================== </color>" + sender.CurState);
        // New and Normal open the game itself, Locked and GetFree open its P071_ preview page, and
        // all other states do nothing.
        switch (sender.CurState)
        {
            case IconItem.State.New:
            case IconItem.State.Normal:
                GotoUnLockScene(sender);
                break;
            case IconItem.State.Locked:
            case IconItem.State.GetFree:
                GoToLockScene(sender);
                break;
            case IconItem.State.Selected:
                break;
            case IconItem.State.LevelLimit:
                break;
            case IconItem.State.Costed:
                break;
            default:
                break;
        }
    }

    protected void GotoUnLockScene(IconItem sender)
    {
        GameObject itemObj = sender.gameObject;
        // The object name is split on lowercase "p" and the second part is used, e.g. "icon_p005"
        // becomes "P005". A name without a "p" throws.
        string Page = "P" + itemObj.name.Split(new string[] { "p" }, System.StringSplitOptions.None)[1];
        Debug.LogFormat("GotoScene => {0}", Page);
        GotoScene(Page, "LoadingScene");
    }

    protected void GoToLockScene(IconItem sender)
    {
        GameObject itemObj = sender.gameObject;
        string pageIndex = itemObj.name.Split(new string[] { "p" }, System.StringSplitOptions.None)[1];
        Debug.LogFormat("GotoScene => {0}", "P071_" + pageIndex);
        GotoScene("P071_" + pageIndex, "LoadingScene");
    }

    public void ResetAllItemState()
    {
        for (int i = 0; i < IconItemList.Count; i++)
        {
            ResetItemState(IconItemList[i]);
        }
    }
    protected void ResetItemState(IconItem item)
    {
        if (item.Template.IsLocked)
        {
            // Unlocked by buying this scene's own item or the "GetAll" item, or by points through
            // SceneLockPanel.
            bool iapUnlock = WJUtils.IsInAppPurchased(StoreTemplate.Tem(item.Template.LockType).IapId, StoreTemplate.Tem("GetAll").IapId);
            bool pointUnlock = SceneLockPanel.IsUnlock(item.Template.LockType);
            if (iapUnlock || pointUnlock)
            {
                item.CurState = IconItem.State.Normal;
                // This return skips item.Dirty(), unlike the other branches.
                return;
            }
            else
            {
                if (item.Template.CanGetFree)
                {
                    item.CurState = IconItem.State.Locked;
                }
                else
                {
                    item.CurState = IconItem.State.Locked;
                }
                // A nonzero Costed value overrides Locked.
                if (item.Template.Costed != 0)
                {
                    item.CurState = IconItem.State.Costed;
                }
            }
        }
        else
        {
            item.CurState = IconItem.State.Normal;
        }

        item.Dirty();
    }

    #endregion
}
