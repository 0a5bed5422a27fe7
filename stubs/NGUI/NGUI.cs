// Stand-in for NGUI (the UI library): widgets hold their values and draw nothing; NGUITools
// creates or instantiates children under a parent.
using UnityEngine;

public class UIWidget : MonoBehaviour
{
    public enum Pivot { TopLeft, Top, TopRight, Left, Center, Right, BottomLeft, Bottom, BottomRight }

    public Color color = Color.white;
    public Pivot pivot = Pivot.Center;
    public int depth;
    public int width = 100;
    public int height = 100;

    public float alpha { get { return color.a; } set { Color c = color; c.a = value; color = c; } }
    public void SetDimensions(int w, int h) { width = w; height = h; }
}

public class UISprite : UIWidget
{
    public string spriteName;
}

public class UILabel : UIWidget
{
    public string text = string.Empty;
}

public class UIAnchor : MonoBehaviour
{
    public enum Side { BottomLeft, Left, TopLeft, Top, TopRight, Right, BottomRight, Bottom, Center }

    public Side side = Side.Center;
    public Vector2 pixelOffset = Vector2.zero;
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
        GameObject go = (GameObject)Object.Instantiate(prefab);
        Attach(parent, go);
        return go;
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
}
