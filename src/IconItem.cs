using System;
using Holoville.HOTween;
using Holoville.HOTween.Core;
using UnityEngine;
using DG.Tweening;

public class IconItem : DirtyObject
{
    #region Static Function
    /// <summary>
    /// Creates the icon from a prefab under parent and binds it to the template for dressKey.
    /// dragValue sets the drag-out axis and threshold: a non-zero x means a horizontal pull,
    /// otherwise a non-zero y means a vertical one (see OnIconMoving).
    /// </summary>
    public static IconItem Generate(string prefabPath, string dressKey, Transform parent, Vector3 localPos, Vector2 dragValue)
    {
        GameObject go = WJUtils.InstantiatePrefab(prefabPath, parent.gameObject);
        go.transform.localPosition = localPos;
        IconItem item = go.AddComponent<IconItem>();
        item.Template = ScrollItemTemplate.Tem(dressKey);
        item.mDragValue = dragValue;
        item.key = dressKey;

        return item;
    }

    /// <summary>
    /// Binds an existing object to the template for dressKey. mDragValue stays zero here, so
    /// OnIconMoving never detects a drag-out for icons made this way.
    /// </summary>
    public static IconItem Generate(GameObject go, string dressKey)
    {
        IconItem item = go.AddComponent<IconItem>();
        item.Template = ScrollItemTemplate.Tem(dressKey);
        item.key = dressKey;

        return item;
    }
    #endregion

    #region Variable
    public ScrollItemTemplate Template;
    /// <summary>
    /// Changed only through CurState, so every visible change goes through Dirty and then
    /// OnDoRefresh.
    /// </summary>
    protected State mCurState = State.Normal;
    protected Transform mBoxsRoot;
    protected UISprite mNew;
    protected UISprite mLock;
    protected UISprite mGetFree;
    public UISprite mIcon;
    protected UISprite mSelected;
    protected UISprite mLevelBox;
    protected UILabel mLevelLab;
    protected UISprite mCostBox;
    protected UILabel mCostLab;
    protected UILabel mGetFreeLabel;
    protected UILabel mScheduleLab;
    public bool isLockState = false;

    /// <summary>
    /// -1 until the owner assigns a slot.
    /// </summary>
    public int index = -1;
    public string key = string.Empty;

    protected bool mIsMoved = false;
    protected bool mIsClick = false;
    public bool canMultipleChoice = false;

    /// <summary>
    /// Captured in Awake before any clone exists. CloneIcon puts the clone back at this depth.
    /// </summary>
    protected int originDepth = 0;
    #endregion

    #region Event Declare
    public event EventNormal OnTouchBegin;
    public event EventNormal OnTouchEnd;
    public event EventNormal OnDragOut;
    public event EventNormal OnClick;
    public event EventMoving OnMoving;
    public event EventCollision OnMoveEnd;
    public event EventNormal OnReturnBack;
    #endregion

    #region System Function
    protected Vector2 mLastTouchPos = Vector2.zero;
    protected Vector2 mDragValue = Vector2.zero;

    public float moveMinDistance = 25f;

    // The drag distance must > mMoveMinDistance can be think drag-out.
    #endregion

    #region Interface Function
    public State CurState
    {
        get { return mCurState; }
        set
        {
            // While isLockState is set, every new state is ignored and the icon keeps its current
            // look.
            if (mCurState != value && !isLockState)
            {
                mCurState = value;
                Dirty();
            }
        }
    }

    public string GetFreeKey
    {
        // The GetFree key is per template, so two icons that share a template also share it.
        get { return "ScrollItem_GetFree_" + Template.key; }
    }

    /// <summary>
    /// Drag panel useful.
    /// </summary>
    public bool ItemIsMoved
    {
        get { return mIsMoved; }
    }
    #endregion

    #region SystemFunction
    protected void Awake()
    {
        // The drag root is the grandparent. OnIconMoving re-parents the dragged icon here so it
        // can leave the scroll area.
        mBoxsRoot = this.transform.parent.parent;
        mNew = WJUtils.FindComponent<UISprite>(gameObject, "New");
        mLock = WJUtils.FindComponent<UISprite>(gameObject, "Lock");
        mGetFree = WJUtils.FindComponent<UISprite>(gameObject, "GetFree");
        mIcon = WJUtils.FindComponent<UISprite>(gameObject, "Icon");
        mSelected = WJUtils.FindComponent<UISprite>(gameObject, "Selected");
        mLevelBox = WJUtils.FindComponent<UISprite>(gameObject, "Level");
        mLevelLab = WJUtils.FindComponent<UILabel>(gameObject, "LevelLab");
        mCostBox = WJUtils.FindComponent<UISprite>(gameObject, "Cost");
        mCostLab = WJUtils.FindComponent<UILabel>(gameObject, "CostLab");
        // The GetFree sprite must have "GetFreeLab" and "Num" children, or these lookups fail when
        // the component wakes.
        mGetFreeLabel = WJUtils.FindGameObjectByName(mGetFree.gameObject, "GetFreeLab").GetComponent<UILabel>();
        mScheduleLab = WJUtils.FindGameObjectByName(mGetFree.gameObject, "Num").GetComponent<UILabel>();
        GameObject splitNode = WJUtils.FindGameObjectByName(gameObject, "Split");
        if (splitNode != null)
        {
            // Split is moved up to the item's parent, so it no longer moves or fades with the
            // item.
            splitNode.transform.parent = gameObject.transform.parent;
        }

        DragObject icon = mIcon.GetComponent<DragObject>();
        icon.IsSmoothMove = true;
        icon.OnTouchBegin += OnIconTouchBegin;
        icon.OnMoving += OnIconMoving;
        icon.OnTouchEnd += OnIconTouchEnd;
        icon.OnGoBack += OnIconGoback;
        icon.TouchIncreaseZorder = 0;

        // Recorded before any drag or clone changes the icon's depth.
        originDepth = mIcon.depth;
    }

    // Use this for initialization
    protected void Start()
    {
        mIcon.spriteName = Template.Icon;
        mIcon.MakePixelPerfect();
        // Every overlay starts fully transparent, so the first refresh fades the right one in
        // instead of popping it.
        mNew.alpha = 0f;
        mLock.alpha = 0f;
        mGetFree.alpha = 0f;
        mSelected.alpha = 0f;
        mLevelBox.alpha = 0f;
        mLevelLab.alpha = 0f;
        mCostBox.alpha = 0f;

        if (Template.IsPaintbrush)
        {
            mSelected.gameObject.SetActive(false);
        }

        // Forces the first OnDoRefresh even though CurState was never set.
        IsDirty = true;
    }

    protected void ShowElement(UISprite element)
    {
        // Kills any running fade on this sprite first, so a show and a hide can never fight over
        // its alpha. The sprite itself is the tween id.
        DOTween.Kill(element);
        if (element.alpha != 1f)
        {
            // Skipped when the sprite is already opaque, so repeated refreshes start no new tween.
            DOTween.To(() => { return element.alpha; }, (x) => element.alpha = x, 1f, 0.3f).SetId(element);
        }
    }

    protected void HideElement(UISprite element)
    {
        DOTween.Kill(element);
        if (element.alpha != 0f)
        {
            DOTween.To(() => { return element.alpha; }, (x) => element.alpha = x, 0f, 0.3f).SetId(element);
        }
    }
    #endregion

    #region Protected Function
    protected override void OnDoRefresh()
    {
        switch (CurState)
        {
            case State.GetFree:
                {
                    HideElement(mNew);
                    HideElement(mSelected);
                    HideElement(mLevelBox);
                    HideElement(mCostBox);
                    ShowElement(mLock);
                    ShowElement(mGetFree);

                    // Takes the text between the first and second lowercase 'p' in the object
                    // name, e.g. "xp03" gives "Icon_P03". A name with no 'p' throws here.
                    String iconPicName = "Icon_P" + gameObject.name.Split('p')[1];
                    String videoType = ScrollItemTemplate.Tem(iconPicName).LockType;
                    // The watched count is stored per video type, under "_getfreepanel_" plus the
                    // type.
                    int currentNumbers = PlayerPrefs.GetInt("_getfreepanel_" + videoType, 0);
                    int totalNumbers = VideoGetFreeTemplate.Tem(videoType).GetFreeTimes;
                    // Clamped so the label never overshoots, e.g. 5 watched of 3 shows "3/3".
                    currentNumbers = Mathf.Min(currentNumbers, totalNumbers);

                    mScheduleLab.text = currentNumbers.ToString() + "/" + totalNumbers.ToString();
                }
                break;

            case State.LevelLimit:
                {
                    HideElement(mNew);
                    HideElement(mLock);
                    HideElement(mGetFree);
                    HideElement(mSelected);
                    HideElement(mCostBox);
                    ShowElement(mLevelBox);

                    mLevelLab.text = "Lv." + Template.LevelCondition;
                }
                break;

            case State.Locked:
                {
                    HideElement(mNew);
                    HideElement(mGetFree);
                    HideElement(mSelected);
                    HideElement(mLevelBox);
                    HideElement(mCostBox);
                    ShowElement(mLock);
                    mGetFreeLabel.text = StringsTemplate.Tem("Getfree").text;

                    String iconPicName = "Icon_P" + gameObject.name.Split('p')[1];
                    String videoType = ScrollItemTemplate.Tem(iconPicName).LockType;
                    // Unlike GetFree, this count comes from one shared key and does not depend on
                    // the video type.
                    int currentNumbers = PlayerPrefs.GetInt("GETFREE_VIDEO_TIMES", 0);
                    int totalNumbers = VideoGetFreeTemplate.Tem(videoType).GetFreeTimes;
                    currentNumbers = Mathf.Min(currentNumbers, totalNumbers);

                    mScheduleLab.text = currentNumbers.ToString() + "/" + totalNumbers.ToString();
                }
                break;

            case State.New:
                {
                    HideElement(mLock);
                    HideElement(mGetFree);
                    HideElement(mSelected);
                    HideElement(mLevelBox);
                    HideElement(mCostBox);
                    ShowElement(mNew);
                }
                break;

            case State.Normal:
                {
                    HideElement(mNew);
                    HideElement(mLock);
                    HideElement(mGetFree);
                    HideElement(mSelected);
                    HideElement(mLevelBox);
                    HideElement(mCostBox);
                }
                break;

            case State.Selected:
                {
                    HideElement(mLevelBox);
                    HideElement(mNew);
                    HideElement(mLock);
                    HideElement(mGetFree);
                    HideElement(mCostBox);
                    ShowElement(mSelected);
                }
                break;

            case State.Costed:
                {
                    HideElement(mLevelBox);
                    HideElement(mNew);
                    HideElement(mLock);
                    HideElement(mGetFree);
                    HideElement(mSelected);
                    ShowElement(mCostBox);
                    mCostLab.text = Template.Costed.ToString();
                }
                break;
        }
    }

    /// <summary>
    /// Places the "Offset" child from the template and returns icon minus offset in world space.
    /// Adding this to the touch point keeps that offset point under the finger. Returns zero when
    /// either the child or the template value is missing.
    /// </summary>
    protected Vector3 GetOffsetPos()
    {
        Vector3 offsetPos = Vector3.zero;
        GameObject offset = WJUtils.FindGameObjectByName(mIcon.gameObject, "Offset");
        if (offset != null && Template.Offset != string.Empty)
        {
            offset.transform.localPosition = WJUtils.ParseVector3String(Template.Offset);
            offsetPos = mIcon.gameObject.transform.position - offset.transform.position;
        }

        return offsetPos;
    }

    /// <summary>
    /// Returns the world point used for hit tests: the "Collision" child if both it and the
    /// template value exist, otherwise the icon's own position.
    /// </summary>
    protected Vector3 GetCollisionPos()
    {
        Vector3 collisionPos = mIcon.gameObject.transform.position;
        GameObject collisionNode = WJUtils.FindGameObjectByName(mIcon.gameObject, "Collision");
        if (collisionNode != null && Template.Collision != string.Empty)
        {
            collisionNode.transform.localPosition = WJUtils.ParseVector3String(Template.Collision);
            collisionPos = collisionNode.transform.position;
        }

        return collisionPos;
    }

    protected bool OnIconTouchBegin(DragObject sender)
    {
        mIsMoved = false;
        mIsClick = false;
        // Starting point for the distance checks in OnIconMoving.
        mLastTouchPos = UICamera.currentTouch.pos;
        // Every touch starts as a scroll. Dragging is only turned on once OnIconMoving sees a
        // drag-out.
        sender.CanDragMove = false;
        if (OnTouchBegin != null)
        {
            OnTouchBegin(this);
        }

        return false;
    }

    protected bool OnIconMoving(DragObject sender, Vector2 delta)
    {
        mIsMoved = true;
        float cameraMove = 0f;
        float dragValue = 0f;
        float otherMove = 0f;
        // x takes priority. With both axes zero, all moves stay 0 and CompareAbs never passes, so
        // no drag-out happens.
        if (mDragValue.x != 0)
        {
            cameraMove = WJUtils.Pixel2Ngui(UICamera.currentTouch.pos.x - mLastTouchPos.x);
            dragValue = mDragValue.x;
            otherMove = Mathf.Abs(WJUtils.Pixel2Ngui(UICamera.currentTouch.pos.y - mLastTouchPos.y));
        }
        else if (mDragValue.y != 0)
        {
            cameraMove = WJUtils.Pixel2Ngui(UICamera.currentTouch.pos.y - mLastTouchPos.y);
            dragValue = mDragValue.y;
            otherMove = Mathf.Abs(WJUtils.Pixel2Ngui(UICamera.currentTouch.pos.x - mLastTouchPos.x));
        }

        if (Template.CanDrag == false)
        {
            // Icons that can't be dragged turn a clear pull along the axis into a click. mIsClick
            // makes it fire once per touch.
            if (otherMove < moveMinDistance && CompareAbs(cameraMove, dragValue))
            {
                sender.RemoveEventFocus();
                sender.gameObject.transform.localScale = sender.StartScale;
                if (mIsClick == false && OnClick != null)
                {
                    OnClick(this);
                }

                mIsClick = true;
            }

            return false;
        }

        if (sender.CanDragMove == false)
        {
            // The cross-axis tolerance is 5 more than the one for icons that can't be dragged.
            if (otherMove < (moveMinDistance + 5f) && CompareAbs(cameraMove, dragValue))
            {
                // Unavailable items answer the pull with a click so the owner can show the unlock
                // path. They are never detached.
                if (mCurState == State.Locked || mCurState == State.GetFree ||
                    mCurState == State.LevelLimit || mCurState == State.Costed)
                {
                    sender.RemoveEventFocus();
                    sender.gameObject.transform.localScale = sender.StartScale;
                    if (OnClick != null)
                    {
                        OnClick(this);
                    }

                    return true;
                }

                Vector3 offsetPos = GetOffsetPos();
                // Lifts the icon out of the scroll view before it moves. Turning off the
                // drag-scroll and releasing the press stops the list from scrolling along with the
                // finger.
                sender.transform.parent = mBoxsRoot;
                sender.CanDragMove = true;
                sender.GetComponent<UIDragScrollView>().enabled = false;
                sender.GetComponent<UIDragScrollView>().scrollView.Press(false);

                Vector3 worldPos = UICamera.mainCamera.ScreenToWorldPoint(UICamera.currentTouch.pos);
                worldPos += offsetPos;
                // z is forced to 0 so the icon stays on the UI plane whatever depth the camera
                // reports.
                worldPos.z = 0f;
                Vector3 localPos = mBoxsRoot.worldToLocalMatrix.MultiplyPoint(worldPos);
                sender.SetRealPos(localPos);
                if (Template.IconDrag != string.Empty && Template.IconDrag != mIcon.spriteName)
                {
                    mIcon.spriteName = Template.IconDrag;
                    mIcon.MakePixelPerfect();
                }

                // The widget has to move to the drag root's panel, or its old panel would keep
                // drawing and clipping it.
                mIcon.panel.RemoveWidget(mIcon);
                mIcon.panel = mBoxsRoot.GetComponent<UIPanel>();
                mIcon.panel.AddWidget(mIcon);

                if (OnDragOut != null)
                {
                    OnDragOut(this);
                }

                return true;
            }
        }
        else if (sender.CanDragMove && Template.CanDrag)
        {
            if (OnMoving != null)
            {
                Vector3 collisionPos = GetCollisionPos();
                OnMoving(this, collisionPos);
            }
        }

        return false;
    }

    protected bool OnIconTouchEnd(DragObject sender)
    {
        if (OnTouchEnd != null)
        {
            OnTouchEnd(this);
        }

        // A touch that never moved counts as a tap and fires OnClick.
        if (mIsMoved == false)
        {
            if (OnClick != null)
            {
                OnClick(this);
            }
        }
        else if (sender.CanDragMove == true)
        {
            // The collider stays off until OnIconGoback turns it back on, so the icon can't be
            // grabbed again in the middle of its return.
            sender.GetComponent<Collider>().enabled = false;
            sender.CanDragMove = false;
            sender.GetComponent<UIDragScrollView>().enabled = true;
            if (OnMoveEnd != null)
            {
                Vector3 collisionPos = GetCollisionPos();
                bool collision = OnMoveEnd(this, collisionPos);
                // With no hit, the icon goes back under this item. Its return is left to
                // DragObject.
                if (collision == false)
                {
                    sender.transform.parent = this.transform;
                }
                else
                {
                    // With smooth moves off, running HOTween moves are jumped to their end first,
                    // so the kill below leaves the icon in its final spot.
                    if (sender.IsSmoothMove == false)
                    {
                        HOTween.Complete(sender.gameObject.transform);
                    }

                    HOTween.Kill(sender.gameObject.transform);
                    sender.GetComponent<Collider>().enabled = false;
                    sender.transform.DOScale(Vector3.one, 0.3f);
                    sender.transform.DORotateQuaternion(Quaternion.Euler(Vector3.zero), 0.3f);

                    if (OnReturnBack != null)
                    {
                        OnReturnBack(this);
                    }
                }

                // Only this branch passes the owner's verdict on. Every other path returns false.
                return collision;
            }
        }

        return false;
    }

    protected bool OnIconGoback(DragObject sender)
    {
        // Undoes the collider change from OnIconTouchEnd and puts the widget back on the list's
        // panel.
        sender.GetComponent<Collider>().enabled = true;
        if (mIcon.panel != null)
        {
            mIcon.panel.RemoveWidget(mIcon);
        }

        mIcon.panel = this.transform.parent.GetComponent<UIPanel>();
        mIcon.panel.AddWidget(mIcon);
        // Brings back the normal sprite that may have been swapped for IconDrag during the drag.
        if (Template.CanDrag == true && Template.Icon != mIcon.spriteName)
        {
            mIcon.spriteName = Template.Icon;
            mIcon.MakePixelPerfect();
        }

        return false;
    }

    /// <summary>
    /// With createEvent, the clone takes over as mIcon and gets the same drag handlers. The old
    /// icon loses its drag-scroll, so only the clone scrolls the list.
    /// </summary>
    public UISprite CloneIcon(bool createEvent = false)
    {
        UISprite newIcon = CloneSprite(mIcon, gameObject);
        newIcon.depth = originDepth;
        if (createEvent == true)
        {
            // Initialize clone.
            UIDragScrollView newScrollView = newIcon.gameObject.AddComponent<UIDragScrollView>();
            newScrollView.scrollView = mIcon.GetComponent<UIDragScrollView>().scrollView;
            UIDragScrollView originView = mIcon.GetComponent<UIDragScrollView>();
            if (originView)
            {
                Destroy(originView);
            }

            DragObject dragObj = newIcon.gameObject.AddComponent<DragObject>();
            dragObj.IsSmoothMove = true;
            dragObj.TouchEffectRotationBy = Vector3.zero;
            dragObj.TouchEffectPositionBy = Vector3.zero;
            dragObj.OnTouchBegin += OnIconTouchBegin;
            dragObj.OnMoving += OnIconMoving;
            dragObj.OnTouchEnd += OnIconTouchEnd;
            dragObj.OnGoBack += OnIconGoback;
            dragObj.TouchIncreaseZorder = 0;
            dragObj.CanDragMove = false;

            newIcon.panel = this.transform.parent.GetComponent<UIPanel>();
            newIcon.panel.AddWidget(newIcon);
            // The clone grows from zero scale to full size in 0.3 s.
            newIcon.transform.localScale = new Vector3(0f, 0f, 1f);
            Tween scale = newIcon.transform.DOScale(Vector3.one, 0.3f);

            mIcon = newIcon;
        }

        return newIcon;
    }

    protected UISprite CloneSprite(UISprite source, GameObject parent, bool cloneCollider = true, bool useSameName = true)
    {
        UISprite retSprite = null;
        // Unity's object-to-bool test, so this branch handles a null or destroyed parent by using
        // the source's own parent.
        if (parent == false)
        {
            parent = source.parent.gameObject;
            retSprite = NGUITools.AddChild<UISprite>(parent);
            retSprite.transform.localPosition = source.transform.localPosition;
            retSprite.transform.localRotation = source.transform.localRotation;
            retSprite.transform.localScale = source.transform.localScale;
            if (source.panel)
            {
                retSprite.panel = source.panel;
                retSprite.panel.AddWidget(retSprite);
            }
        }
        else
        {
            retSprite = NGUITools.AddChild<UISprite>(parent);
            this.AddChildToAnotherParent(retSprite.gameObject, parent, true, source.depth);
        }

        retSprite.atlas = source.atlas;
        retSprite.spriteName = source.spriteName;
        retSprite.type = source.type;
        retSprite.name = source.name;
        retSprite.depth = source.depth;
        retSprite.enabled = source.enabled;
        retSprite.SetDimensions(source.width, source.height);

        if (useSameName == false)
        {
            retSprite.name = retSprite.name + "(Clone)";
        }

        // Add Collider, with same settings from origin.
        if (cloneCollider && NGUITools.GetActive(retSprite))
        {
            BoxCollider boxClone = retSprite.gameObject.AddComponent<BoxCollider>();
            BoxCollider boxOrigin = null;
            if (boxOrigin = source.GetComponent<BoxCollider>())
            {
                retSprite.autoResizeBoxCollider = source.autoResizeBoxCollider;
                boxClone.center = boxOrigin.center;
                // z is dropped to 0, so the cloned box is flat.
                boxClone.size = new Vector3(boxOrigin.size.x, boxOrigin.size.y);
            }
            else
            {
                retSprite.autoResizeBoxCollider = true;
                if (boxClone != null)
                {
                    NGUITools.UpdateWidgetCollider(boxClone, true);
                }
            }
        }

        return retSprite;
    }

    protected void AddChildToAnotherParent(GameObject node, GameObject parent, bool worldPosStay = true, int depth = 0)
    {
        // Does nothing when the node is already under this parent. For sprites, the parent must
        // carry a UIWidget.
        if (node.transform.parent != parent.transform)
        {
            UISprite uisprite = node.GetComponent<UISprite>();
            UIPanel panel = null;

            if (uisprite)
            {
                panel = parent.transform.GetComponent<UIWidget>().panel;

                if (panel != null)
                {
                    if (uisprite.panel != null)
                        uisprite.panel.RemoveWidget(uisprite);

                    uisprite.GetComponent<UIWidget>().panel = panel;
                    uisprite.panel.AddWidget(uisprite);
                }
               
                uisprite.depth = depth;
            }

            node.transform.SetParent(parent.transform, worldPosStay);
        }
    }

    /// <summary>
    /// True only when num passes reference on the same side of zero. For example, with reference
    /// 20, 25 gives true and 15 false. With reference -20, -25 gives true. A reference of 0 always
    /// gives false.
    /// </summary>
    public static bool CompareAbs(float num, float reference)
    {
        bool ret = false;
        if (reference > 0f && num > reference)
        {
            ret = true;
        }
        else if (reference < 0f && num < reference)
        {
            ret = true;
        }

        return ret;
    }
    #endregion

    #region Data Declare
    public delegate bool EventCollision(IconItem item, Vector3 collisionPos);
    public delegate void EventMoving(IconItem item, Vector3 collisionPos);
    public delegate void EventNormal(IconItem item);

    public enum State
    {
        Normal = 0,
        Selected = 1,
        New = 2,
        LevelLimit = 3,
        Locked = 4,
        GetFree = 5,
        Costed = 6,
    }
    #endregion
}
