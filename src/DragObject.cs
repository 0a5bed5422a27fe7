using UnityEngine;


using Holoville.HOTween;

/// <summary>
/// Receives NGUI touch messages (OnPress, OnDrag…) and tracks one touch at a time in mTouchID. It
/// lifts and scales the object on press and tweens it back to the saved start transform on release.
/// </summary>
public class DragObject : MonoBehaviour
{
    /// <summary>
    /// For every event delegate, returning true means the handler took over and the default
    /// behaviour is skipped.
    /// </summary>
    public delegate bool EventTouchBegin(DragObject sender);
    public delegate bool EventTouchEnd(DragObject sender);
    public delegate bool EventMoveBegin(DragObject sender);
    public delegate bool EventMoveEnd(DragObject sender);
    public delegate bool EventMoving(DragObject sender, Vector2 delta);
    public delegate bool EventGoBack(DragObject sender);
    public bool NoTouchEffect = false;
    public Vector3 TouchEffectPositionBy = new Vector3(0, 20, 0);
    public Vector3 TouchEffectScaleBy = new Vector3(0.05f, 0.05f, 0.00f);
    public Vector3 TouchEffectRotationBy = new Vector3(0f, 0f, 0f);

    // effect on touch
    public EaseType TouchEffectEaseType;

    public float EffectDuration = 0.3f;
    /// <summary>
    /// Added to the depth of every UIWidget in the hierarchy on press and subtracted again once
    /// GoBack finishes. A value of 0 disables this.
    /// </summary>
    public int TouchIncreaseZorder = 1;

    public bool CanDragMove = true;
    public int Tag = 0;
    public bool IsSmoothMove = false;
    public GameObject TagGo;

    public Vector3 StartPos
    {
        get { return mStartPos; }
        set { mStartPos = value; }
    }

    public Quaternion StartRotation
    {
        get { return mStartRotation; }
        set { mStartRotation = value; }
    }

    public Vector3 StartScale
    {
        get { return mStartScale; }
        set { mStartScale = value; }
    }

    protected Vector3 mRealPosition = Vector3.zero;
    protected Vector3 mStartPos;
    protected Quaternion mStartRotation;
    protected Vector3 mStartScale;

    protected int mTouchID;
    protected bool mIsGobackEnd;

    protected Vector3 mDrag3DObjectLastPosInWorld;
    protected float mScaleFactor;

    private void Awake()
    {
        mIsGobackEnd = true;
        // int.MinValue marks that no touch is owned. Every handler compares it with
        // UICamera.currentTouchID.
        mTouchID = int.MinValue;

        mStartPos = new Vector3(0, 0, 0);
        mStartRotation = Quaternion.identity;
        mStartScale = new Vector3(1, 1, 1);

        // Objects under an NGUI UIRoot get a widget-sized collider. Others get a trigger
        // MeshCollider so raycasts can still reach them. An existing collider is kept.
        var root = NGUITools.FindInParents<UIRoot>(transform.parent);

        if (root)
        {
            Collider col = gameObject.GetComponent<Collider>();
            if (col == null)
            {
                NGUITools.AddWidgetCollider(gameObject);
            }
        }
        else
        {
            Collider col2D = gameObject.GetComponent<Collider>();
            if (col2D == null)
            {
                MeshCollider meshCol = gameObject.AddComponent<MeshCollider>();
                meshCol.isTrigger = true;
            }
        }

        SuperAwake();
    }

    protected virtual void SuperAwake()
    {
    }

    /// <summary>
    /// Runs when the GoBack tween completes. It undoes the depth raise from OnPress and reopens
    /// dragging through mIsGobackEnd.
    /// </summary>
    protected void OnToolGoback()
    {
        IncreaseZorder(gameObject, false);
        mIsGobackEnd = true;
        OnNotifyGoBack();
    }

    private void OnPress(bool isPressed)
    {
        if (!enabled)
        {
            RemoveEventFocus();
            return;
        }

        // Only the first touch is accepted. Running tweens are finished and killed before saving,
        // so the saved start transform is the resting pose rather than a midway or touch-effect
        // one.
        if (mTouchID == int.MinValue && isPressed)
        {
            mTouchID = UICamera.currentTouchID;
            HOTween.Complete(gameObject.transform);
            HOTween.Kill(gameObject.transform);
            SaveCurrentTransform();
            IncreaseZorder(gameObject, true);
            OnNotityPress(isPressed);
        }
        else if (mTouchID == UICamera.currentTouchID && !isPressed)
        {
            OnNotityPress(isPressed);
            OnNotifyClick();

            mTouchID = int.MinValue;
        }
        else if (!isPressed)
        {
            // 事件焦点被移除，但是标记还没有重置掉
            OnNotityPress(isPressed);
            mTouchID = int.MinValue;
        }
    }

    private void OnDragStart()
    {
        if (mTouchID != UICamera.currentTouchID)
        {
            return;
        }

        if (!enabled)
        {
            RemoveEventFocus();
            return;
        }

        // A drag that begins while a GoBack tween is still running is ignored here and cut off in
        // OnDrag.
        if (mIsGobackEnd)
        {
            HOTween.Complete(gameObject.transform);
            HOTween.Kill(gameObject.transform);
            OnNotifyDragStart();
        }
    }

    private void OnDrag(Vector2 delta)
    {
        if (mTouchID != UICamera.currentTouchID)
        {
            return;
        }

        if (!enabled || (!mIsGobackEnd))
        {
            RemoveEventFocus();
            return;
        }

        var root = NGUITools.FindInParents<UIRoot>(transform.parent);

        if (root != null)
        {
            // NGUI deltas are in screen pixels. Scaling by pixelSizeAdjustment turns them into
            // UIRoot local units.
            OnNotifyDrag(delta * root.pixelSizeAdjustment, true);
        }
        else
        {
            // The camRoot value is only used to build the argument. The 3D branch of OnNotifyDrag
            // recomputes the position from a raycast and does not read delta.
            var camRoot = NGUITools.FindInParents<UIRoot>(UICamera.mainCamera.gameObject);
            OnNotifyDrag(camRoot != null ? delta * camRoot.pixelSizeAdjustment : delta, false);
        }
    }

    private void OnDragEnd()
    {
        if (mTouchID != UICamera.currentTouchID)
        {
            return;
        }

        if (!enabled || (!mIsGobackEnd))
        {
            RemoveEventFocus();
            return;
        }

        OnNotifyDragEnd();
    }

    // 当Touch按下时发送的消息
    public event EventTouchBegin OnTouchBegin;
    // 当Touch放开时发送的消息
    public event EventTouchEnd OnTouchEnd;
    // 当drag开始时发送的消息
    public event EventMoveBegin OnMoveBegin;
    // 当drag结束时发送的消息
    public event EventMoveEnd OnMoveEnd;
    // 当drag移动时发送的消息
    public event EventMoving OnMoving;
    // 当移动回到原点时发送的消息
    public event EventGoBack OnGoBack;

    public delegate bool EventClick(DragObject sender);

    public event EventClick OnClick;

    protected virtual void OnNotityPress(bool isPressed)
    {
        if (isPressed)
        {
            if (CanDragMove)
            {
                var root = NGUITools.FindInParents<UIRoot>(transform.parent);
                if (root == null)
                {
                    mScaleFactor = CalcGameObjectScaleFactorIn3D();
                }
            }

            // If OnTouchBegin is unset or returns false, the default touch effect plays.
            if ((OnTouchBegin == null) || ((OnTouchBegin != null) && (!OnTouchBegin(this))))
            {
                // 伸缩变换
                if (!NoTouchEffect)
                {
                    DoTouchToolEffect();
                }
            }
        }
        else
        {
            // If OnTouchEnd is unset or returns false, the object snaps back. With IsSmoothMove
            // set, the current tween is killed without completing, so GoBack starts from where the
            // object is.
            if ((OnTouchEnd == null) || ((OnTouchEnd != null) && (!OnTouchEnd(this))))
            {
                if (!IsSmoothMove)
                {
                    HOTween.Complete(gameObject.transform);
                }
                HOTween.Kill(gameObject.transform);

                GoBack();
            }
        }
    }

    protected virtual void OnNotifyDragStart()
    {
        var root = NGUITools.FindInParents<UIRoot>(transform.parent);
        if (root == null)
        {
            if (CanDragMove)
            {
                // Taken again at drag start because the object may have moved since the press.
                mScaleFactor = CalcGameObjectScaleFactorIn3D();
            }
        }

        if (OnMoveBegin != null)
        {
            OnMoveBegin(this);
        }

        if (IsSmoothMove)
        {
            // The smooth-move target starts at the current position in the same space the drag
            // writes into: world space in 3D, local space under UI.
            mRealPosition = root == null ? gameObject.transform.position : gameObject.transform.localPosition;
        }
    }

    protected virtual void OnNotifyDrag(Vector2 delta, bool is2D = true)
    {
        if (OnMoving != null && OnMoving(this, delta))
            return;

        if (!CanDragMove)
            return;

        if (is2D)
        {
            if (IsSmoothMove)
            {
                // The target accumulates the raw deltas, and each step restarts a 0.15 s tween
                // toward it. The object lags behind the finger but ends where the finger leads.
                mRealPosition += (Vector3)delta;
                HOTween.Kill(transform.localPosition);
                HOTween.To(transform, 0.15f, "localPosition", mRealPosition);
            }
            else
            {
                transform.localPosition += (Vector3)delta;
            }
        }
        else
        {
            bool isHit;
            Vector3 pos = CalculateTouchPointInWorld(out isHit);
            if (isHit)
            {
                if (IsSmoothMove)
                {
                    // Movement of the touch point on the drag surface is scaled by mScaleFactor so
                    // a nearer object follows the finger proportionally.
                    mRealPosition += (pos - mDrag3DObjectLastPosInWorld) * mScaleFactor;
                    mDrag3DObjectLastPosInWorld = pos;
                    HOTween.Kill(transform.position);
                    HOTween.To(transform, 0.15f, "position", mRealPosition);
                }
                else
                {
                    transform.position += (pos - mDrag3DObjectLastPosInWorld) * mScaleFactor;
                    mDrag3DObjectLastPosInWorld = pos;
                }
            }
        }
    }

    protected virtual void OnNotifyDragEnd()
    {
        // 当此对象被移动的时候发出此消息
        if (OnMoveEnd != null)
        {
            OnMoveEnd(this);
        }
    }

    protected virtual void OnNotifyClick()
    {
        var root = NGUITools.FindInParents<UIRoot>(transform.parent);

        if (root != null)
        {
            // 判断点击的屏幕位置是否在此按钮上
            if (!WJUtils.IsScreenPointHitGameObject(UICamera.currentTouch.pos, gameObject, UICamera.mainCamera, true))
            {
                return;
            }
        }
        else
        {
            if (!WJUtils.IsScreenPointHitGameObject(UICamera.currentTouch.pos, gameObject, Camera.main, true))
            {
                return;
            }
        }

        if (OnClick != null)
        {
            OnClick(this);
        }
    }

    protected virtual void OnNotifyGoBack()
    {
        if (OnGoBack != null)
        {
            OnGoBack(this);
        }
    }

    public void SetRealPos(Vector3 pos)
    {
        mRealPosition = pos;
    }

    // 使游戏对象  返回到指定位置
    public void GoBack(bool isRemoveEf = true)
    {
        GoBack(EffectDuration, 0, isRemoveEf);

    }

    // 使游戏对象  返回到指定位置
    public void GoBack(float duration, float delay, bool isRemoveEf = true)
    {
        var parms = new TweenParms();
        parms.Prop("localPosition", mStartPos);
        parms.Prop("localRotation", mStartRotation);
        parms.Prop("localScale", mStartScale);
        parms.OnComplete(OnToolGoback);
        parms.Delay(delay);

        // Any running tween is finished first so the return tween starts from a settled transform.
        HOTween.Complete(gameObject.transform);
        HOTween.Kill(gameObject.transform);
        HOTween.To(gameObject.transform, duration, parms);

        mIsGobackEnd = false;

        if (isRemoveEf)
            RemoveEventFocus();
    }

    public void RemoveSelf(Vector3 offset)
    {
        RemoveEventFocus();
        // Disabled first so touch handlers drop any events that arrive during the fade. The object
        // is destroyed once the move and fade finish.
        enabled = false;

        var parms = new TweenParms();
        parms.Prop("localPosition", gameObject.transform.localPosition + offset);
        parms.Ease(EaseType.Linear);

        HOTween.To(gameObject.transform, EffectDuration, parms);
        WJNGUITools.FadeOutChildren(gameObject, EffectDuration, false, true);
        Destroy(gameObject, EffectDuration);
    }

    public void RemoveSelf()
    {
        RemoveSelf(Vector3.zero);
    }

    /// <summary>
    /// Transfers the current NGUI touch to this object as a fresh press with no drag so far. Later
    /// drag and release events then come here.
    /// </summary>
    public void OccupyEventFocus()
    {
        if (UICamera.currentTouch != null)
        {
            OnPress(true);
            UICamera.currentTouch.totalDelta = Vector2.zero;
            UICamera.currentTouch.delta = Vector2.zero;
            UICamera.currentTouch.dragStarted = false;
            UICamera.currentTouch.touchBegan = false;
            UICamera.currentTouch.pressStarted = true;
            UICamera.currentTouch.pressed = gameObject;
            UICamera.currentTouch.dragged = gameObject;
            UICamera.currentTouch.current = gameObject;
            UICamera.currentTouch.last = gameObject;
        }
    }

    public void OccupyEventFocus(int touchID)
    {
        UICamera.currentTouchID = touchID;
        var touch = UICamera.GetTouch(touchID, true);
        
        if (touch != null)
        {
            OnPress(true);
            touch.totalDelta = Vector2.zero;
            touch.delta = Vector2.zero;
            touch.dragStarted = false;
            touch.touchBegan = false;
            touch.pressStarted = true;
            touch.pressed = gameObject;
            touch.dragged = gameObject;
            touch.current = gameObject;
            touch.last = gameObject;
        }
    }
    public void SetPressFalse()
    {
        OnPress(false);
    }
    public void DelayPressFlase()
    {
        Debug.Log("SetPressFalse");
        OnPress(false);
        if (OnTouchEnd != null)
        {
            OnTouchEnd(this);
        }
    }
    /// <summary>
    /// Clears NGUI's press and drag targets for the touch, falls back to mTouchID when there is no
    /// current touch, and returns the ID that was owned, or int.MinValue.
    /// </summary>
    public int RemoveEventFocus()
    {
        var touch = UICamera.currentTouch;

        if(touch == null && mTouchID != int.MinValue)
        {
            touch = UICamera.GetTouch(mTouchID, true);
        }

        if (touch != null)
        {
            touch.dragStarted = false;
            touch.pressed = null;
            touch.dragged = null;
            touch.current = null;
        }

        int touchID = mTouchID;
        mTouchID = int.MinValue;
        return touchID;
    }

    public void SaveCurrentTransform()
    {
        mStartPos = gameObject.transform.localPosition;
        mStartRotation = gameObject.transform.localRotation;
        mStartScale = gameObject.transform.localScale;
    }

    public void SetStartTransform(Vector3 startPos, Quaternion startRotation, Vector3 startScale)
    {
        mStartPos = startPos;
        mStartRotation = startRotation;
        mStartScale = startScale;
    }

    // 增加一个游戏对象的Zorder
    public void IncreaseZorder(GameObject go, bool isPositive)
    {
        if (TouchIncreaseZorder == 0)
        {
            return;
        }

        UIWidget temWidget = go.GetComponent<UIWidget>();

        if (temWidget != null)
        {
            temWidget.depth += (isPositive ? TouchIncreaseZorder : -TouchIncreaseZorder);
        }

        for (int i = 0; i < go.transform.childCount; ++i)
        {
            IncreaseZorder(go.transform.GetChild(i).gameObject, isPositive);
        }
    }

    public bool IsGoback()
    {
        return mIsGobackEnd;
    }

    /// <summary>
    /// Returns Vector3.zero when the ray hits nothing, which cannot be told apart from a hit at the
    /// origin.
    /// </summary>
    public Vector3 CalcHitPosInWorld()
    {
        Vector3 hitPoint = Vector3.zero;
        Ray ray;
        Vector3 touchPosition;

        var root = NGUITools.FindInParents<UIRoot>(transform.parent);
        Camera cam = null;

        if (root == null)
            cam = Camera.main;
        else
            cam = UICamera.mainCamera;

        touchPosition = UICamera.currentTouch.pos;
        ray = cam.ScreenPointToRay(touchPosition);
        RaycastHit hit;

        if (Physics.Raycast(ray, out hit))
        {
            hitPoint = hit.point;
        }

        return hitPoint;
    }

    protected float CalcGameObjectScaleFactorIn3D()
    {
        bool isHit;
        mDrag3DObjectLastPosInWorld = CalculateTouchPointInWorld(out isHit);

        float scaleFactor = 0.0f;
        if (isHit)
        {
            Vector3 cameraPos = Camera.main.gameObject.transform.position;

            // Ratio of camera-to-object distance to camera-to-touch-point distance, capped at 1.
            // Example: object 5 units away and touch point 10 units away gives 0.5. Without a hit
            // the result is 0, and 3D drags then do not move the object.
            scaleFactor = (gameObject.transform.position - cameraPos).magnitude / (cameraPos - mDrag3DObjectLastPosInWorld).magnitude;

            scaleFactor = Mathf.Min(1.0f, scaleFactor);
        }
        return scaleFactor;
    }
    protected void DoTouchToolEffect()
    {
        TweenParms parms = new TweenParms();
        parms.Prop("localPosition", TouchEffectPositionBy, true);
        parms.Prop("localRotation", TouchEffectRotationBy, true);
        parms.Prop("localScale", TouchEffectScaleBy, true);
        parms.Ease(TouchEffectEaseType);

        // Relative tween (the true flags add the offsets) over half of EffectDuration, which is
        // 0.15 s with the default 0.3.
        HOTween.To(gameObject.transform, EffectDuration / 2, parms);
    }

    protected Vector3 CalculateTouchPointInWorld(out bool isHit)
    {
        Vector3 hitPoint = Vector3.zero;
        Ray touchPosition = Camera.main.ScreenPointToRay(UICamera.currentTouch.pos);

        RaycastHit[] raycastHit = Physics.RaycastAll(touchPosition);
        isHit = false;
        for (int i = 0; i < raycastHit.Length; i++)
        {
            RaycastHit hit = raycastHit[i];
            // Ignores this object and keeps the hit nearest the camera among colliders named or
            // layered "DragObjectCollider". When there is no such hit, isHit is false and the
            // result is zero.
            if (hit.transform.gameObject != gameObject)
            {
                if (hit.transform.gameObject.name == "DragObjectCollider" ||
                     hit.transform.gameObject.layer == LayerMask.NameToLayer("DragObjectCollider"))
                {
                    Debug.DrawLine(touchPosition.origin, hit.point, Color.blue, 1.0f);
                    if (isHit)
                    {
                        if ((Camera.main.transform.position - hit.point).magnitude <
                            (Camera.main.transform.position - hitPoint).magnitude)
                        {
                            hitPoint = hit.point;
                        }
                    }
                    else
                    {
                        hitPoint = hit.point;
                    }

                    isHit = true;
                }
            }
        }
        Debug.DrawLine(touchPosition.origin, hitPoint, Color.red, 1.0f);
        return hitPoint;
    }
}
