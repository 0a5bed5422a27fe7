// Stand-in for NGUI (the UI library): widgets, panels, buttons, scroll views and sliders hold
// their values and draw nothing; EventDelegate calls its target's method by name or its callback;
// UIButton.onClick runs on the OnClick message; UICamera carries the current touch; NGUITools
// creates or instantiates children under a parent.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

public class UIRect : MonoBehaviour
{
    public virtual float alpha { get; set; } = 1f;
}

public class UIWidget : UIRect
{
    public enum Pivot { Top, Center, Bottom }
    public enum AspectRatioSource { Free }

    public Color color = Color.white;
    public Pivot pivot = Pivot.Center;
    public int depth;
    public int width = 100;
    public int height = 100;
    public bool autoResizeBoxCollider;
    public AspectRatioSource keepAspectRatio;

    public override float alpha { get { return color.a; } set { Color c = color; c.a = value; color = c; } }
    UIPanel mPanel;
    /// <summary>The panel that draws this widget: the one it was given, else the nearest UIPanel up the hierarchy.</summary>
    public UIPanel panel { get { return mPanel != null ? mPanel : NGUITools.FindInParents<UIPanel>(gameObject); } set { mPanel = value; } }
    public UIWidget parent { get { return transform.parent == null ? null : NGUITools.FindInParents<UIWidget>(transform.parent.gameObject); } }
    public Vector2 localSize { get { return new Vector2(width, height); } }
    public virtual void SetDimensions(int w, int h) { width = w; height = h; ResizeCollider(); }
    public virtual void MakePixelPerfect() { ResizeCollider(); }
    internal void ResizeCollider()
    {
        BoxCollider box = GetComponent<BoxCollider>();
        if (autoResizeBoxCollider && box != null) box.size = new Vector3(width, height, box.size.z);
    }
}

public class UIAtlas : MonoBehaviour { }

public class UISprite : UIWidget
{
    public enum Type { Simple }
    public string spriteName;
    public UIAtlas atlas;
    public Type type;
}

/// <summary>Its size follows the texture when made pixel-perfect.</summary>
public class UITexture : UIWidget
{
    public Texture mainTexture;
    public override void MakePixelPerfect()
    {
        if (mainTexture != null) { width = mainTexture.width; height = mainTexture.height; }
        base.MakePixelPerfect();
    }
}

public class UILabel : UIWidget
{
    public string text = string.Empty;
}

public class UIPanel : UIRect
{
    readonly List<UIWidget> mWidgets = new List<UIWidget>();
    public int depth;
    public void AddWidget(UIWidget w) { if (!mWidgets.Contains(w)) mWidgets.Add(w); }
    public void RemoveWidget(UIWidget w) { mWidgets.Remove(w); }
    public Vector4 baseClipRegion;
    public Vector2 clipOffset;
}

public class UIRoot : MonoBehaviour
{
    /// <summary>
    /// The pixel size below uses only this height; NGUI's UIRoot also takes its scaling style and
    /// its minimum and maximum heights into account.
    /// </summary>
    public int manualHeight = 768;
    /// <summary>NGUI units per screen pixel.</summary>
    public float pixelSizeAdjustment { get { return (float)manualHeight / Screen.height; } }
}

public class UIAnchor : MonoBehaviour
{
    public enum Side { Top, Bottom, Center }

    public Side side = Side.Center;
    public Vector2 pixelOffset = Vector2.zero;
    public GameObject container;
}

/// <summary>A method to call: a callback, or a method of a target behaviour found by name.</summary>
public class EventDelegate
{
    public delegate void Callback();

    readonly Callback mCallback;
    readonly MonoBehaviour mTarget;
    readonly string mMethodName;

    public EventDelegate(Callback call) { mCallback = call; }
    public EventDelegate(MonoBehaviour target, string methodName) { mTarget = target; mMethodName = methodName; }

    public bool Execute()
    {
        if (mCallback != null) { mCallback(); return true; }
        if (mTarget == null) return false;
        for (Type t = mTarget.GetType(); t != null; t = t.BaseType)
        {
            MethodInfo m = t.GetMethod(mMethodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
            if (m == null) continue;
            try { m.Invoke(mTarget, null); }
            catch (TargetInvocationException e) { throw e.InnerException; }
            return true;
        }
        return false;
    }

    public static void Execute(List<EventDelegate> list)
    {
        if (list == null) return;
        foreach (EventDelegate d in list.ToArray()) d.Execute();
    }

}

/// <summary>Runs onClick when NGUI sends it the OnClick message, while enabled.</summary>
public class UIButton : MonoBehaviour
{
    public static UIButton current;
    public List<EventDelegate> onClick = new List<EventDelegate>();
    public Color hover = Color.white;
    public Color pressed = Color.white;
    public Color disabledColor = Color.white;

    protected virtual void OnClick()
    {
        if (!enabled) return;
        UIButton previous = current;
        current = this;
        try { EventDelegate.Execute(onClick); }
        finally { current = previous; }
    }
}

/// <summary>The event system's camera: it carries the touch being handled.</summary>
public class UICamera : MonoBehaviour
{
    public enum EventType { World_3D, UI_3D, UI = UI_3D }

    public class MouseOrTouch
    {
        public Vector2 pos, delta, totalDelta;
        public GameObject current, last, pressed, dragged;
        public bool touchBegan = true, pressStarted, dragStarted;
    }

    public delegate void VectorDelegate(GameObject go, Vector2 delta);
    public delegate void VoidDelegate(GameObject go);

    public static Camera mainCamera
    {
        get
        {
            foreach (UICamera c in FindObjectsOfType<UICamera>())
            {
                Camera cam = c.GetComponent<Camera>();
                if (cam != null) return cam;
            }
            return Camera.main;
        }
    }

    public static MouseOrTouch currentTouch;
    public static int currentTouchID = -1;
    public static VectorDelegate onDrag;
    public static VoidDelegate onDragEnd;
    static readonly Dictionary<int, MouseOrTouch> sTouches = new Dictionary<int, MouseOrTouch>();

    public EventType eventType = EventType.UI;
    public bool allowMultiTouch = true;

    public static MouseOrTouch GetTouch(int id, bool createIfMissing = true)
    {
        MouseOrTouch touch;
        if (!sTouches.TryGetValue(id, out touch) && createIfMissing) { touch = new MouseOrTouch(); sTouches[id] = touch; }
        return touch;
    }
}

public class UIProgressBar : MonoBehaviour
{
    public UIWidget foregroundWidget;
    public float value;
}

public class UISlider : UIProgressBar { }
public class UIScrollBar : UISlider { }

public class UIScrollView : MonoBehaviour
{
    public enum Movement { Horizontal, Vertical }
    public delegate void OnDragNotification();

    public Movement movement = Movement.Horizontal;
    public UIProgressBar horizontalScrollBar;
    public UIProgressBar verticalScrollBar;
    public OnDragNotification onDragStarted;
    public OnDragNotification onDragFinished;

    /// <summary>A press on the view: its drag starts with a press and finishes with the release.</summary>
    public void Press(bool pressed)
    {
        // Every press and release reports a drag here, and the view itself never moves; NGUI's
        // scroll view calls onDragStarted on the first movement after a press, and calls
        // onDragFinished on release only if a drag began.
        if (pressed && onDragStarted != null) onDragStarted();
        if (!pressed && onDragFinished != null) onDragFinished();
    }
}

public class UIDragScrollView : MonoBehaviour
{
    public UIScrollView scrollView;
}

/// <summary>Moves a panel's position towards target on the stand-in clock.</summary>
public class SpringPanel : MonoBehaviour
{
    public Vector3 target;
    public float strength = 10f;

    void Update()
    {
        // Only the transform moves in this stub; NGUI's SpringPanel also shifts the panel's
        // clipOffset by the opposite amount, so the clipped contents stay in place on screen.
        transform.localPosition = Vector3.Lerp(transform.localPosition, target, Mathf.Min(1f, strength * Time.deltaTime));
        if ((transform.localPosition - target).sqrMagnitude < 0.01f) { transform.localPosition = target; enabled = false; }
    }
}

public static class NGUITools
{
    /// <summary>A new empty child on the parent's layer.</summary>
    public static GameObject AddChild(GameObject parent)
    {
        GameObject go = new GameObject("GameObject");
        Attach(parent, go);
        return go;
    }

    /// <summary>An instance of the prefab under the parent, at the parent's origin.</summary>
    public static GameObject AddChild(GameObject parent, GameObject prefab)
    {
        GameObject go = (GameObject)UnityEngine.Object.Instantiate(prefab);
        go.name = prefab.name;
        Attach(parent, go);
        return go;
    }

    public static T AddChild<T>(GameObject parent) where T : Component
    {
        GameObject go = AddChild(parent);
        go.name = typeof(T).Name;
        return go.AddComponent<T>();
    }

    static void Attach(GameObject parent, GameObject go)
    {
        if (parent == null) return;
        go.transform.SetParent(parent.transform, false);
        go.transform.localPosition = Vector3.zero;
        go.transform.localRotation = Quaternion.identity;
        go.transform.localScale = Vector3.one;
        go.layer = parent.layer;
    }

    public static UISprite AddSprite(GameObject go, UIAtlas atlas, string spriteName, int depth = 0)
    {
        UISprite sprite = AddChild<UISprite>(go);
        sprite.atlas = atlas;
        sprite.spriteName = spriteName;
        sprite.depth = depth;
        return sprite;
    }

    public static T FindInParents<T>(GameObject go) where T : Component
    {
        return go == null ? null : go.GetComponentInParent<T>();
    }
    public static T FindInParents<T>(Transform t) where T : Component { return t == null ? null : FindInParents<T>(t.gameObject); }

    public static bool GetActive(Behaviour mb) { return mb != null && mb.enabled && mb.gameObject.activeInHierarchy; }

    public static void SetChildLayer(Transform t, int layer)
    {
        foreach (Transform child in t)
        {
            child.gameObject.layer = layer;
            SetChildLayer(child, layer);
        }
    }

    /// <summary>A box collider the size of the object's widget.</summary>
    public static BoxCollider AddWidgetCollider(GameObject go)
    {
        BoxCollider box = go.GetComponent<BoxCollider>() ?? go.AddComponent<BoxCollider>();
        UpdateWidgetCollider(go);
        return box;
    }

    public static void UpdateWidgetCollider(GameObject go, bool considerInactive = false)
    {
        UpdateWidgetCollider(go.GetComponent<BoxCollider>(), considerInactive);
    }

    /// <summary>Sizes the box to its object's widget.</summary>
    public static void UpdateWidgetCollider(BoxCollider box, bool considerInactive)
    {
        UIWidget w = box == null ? null : box.GetComponent<UIWidget>();
        if (box == null || w == null) return;
        // The box is always centred on the object here, whatever the pivot, and considerInactive
        // is ignored; NGUI centres the box on the widget's bounds, which shift with its pivot.
        box.center = Vector3.zero;
        box.size = new Vector3(w.width, w.height, 0f);
    }
}
