/*
 * Builds the named child objects that the shared screen components look up, in the shape their
 * prefabs have. The screen components are added only after the whole tree is built.
 */
using System;
using UnityEngine;

/// <summary>The named children the shared screens look up, built as their prefabs hold them.</summary>
static class Screens
{
    public static GameObject Child(GameObject parent, string name, params Type[] components)
    {
        GameObject go = new GameObject(name, components);
        // The child is parented without keeping its world position, so its local transform stays
        // at the defaults.
        go.transform.SetParent(parent.transform, false);
        return go;
    }

    /// <summary>The store popup with one row per key, started.</summary>
    public static Store BuildStore(params string[] keys)
    {
        GameObject root = new GameObject("Store");
        GameObject content = Child(root, "content", typeof(UIWidget));
        Child(root, "mask", typeof(UISprite));
        Child(root, "Close", typeof(UIButton), typeof(UIAnchor));
        // The rows sit under content/ScrollView/Item, with one child per key.
        GameObject rows = Child(Child(content, "ScrollView", typeof(UIScrollView), typeof(UIPanel)), "Item");
        foreach (string key in keys)
        {
            GameObject row = Child(rows, key);
            Child(row, "icon", typeof(UISprite));
            Child(row, "Purchased", typeof(UISprite));
            GameObject buy = Child(row, "buy", typeof(UIButton), typeof(BoxCollider));
            Child(buy, "buyLabel", typeof(UILabel));
            Child(buy, "Price", typeof(UILabel));
        }
        // Store is added before the rows get their StoreItem components, and only after every row
        // is built.
        Store store = root.AddComponent<Store>();
        foreach (Transform row in rows.transform)
            row.gameObject.AddComponent<StoreItem>();
        // One frame runs the components' start-up before the store is handed back.
        UnityStandIn.Frame();
        return store;
    }
}
