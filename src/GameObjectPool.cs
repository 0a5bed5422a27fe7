using UnityEngine;
using System.Collections;
using System.Collections.Generic;


public class GameObjectPool : MonoBehaviour
{
    /// <summary>
    /// Awake sets the instance, so it is null until a pool component has woken up.
    /// </summary>
    private static GameObjectPool instance = null;

    public static Dictionary<string, ArrayList> pool = new Dictionary<string, ArrayList>();

    public static GameObjectPool Instance
    {
        get
        {
            return GameObjectPool.instance;
        }
        set
        {
            GameObjectPool.instance = value;
        }
    }

    void Awake()
    {
        Instance = this;
    }

    //清空 游戏物体池
    public static void ClearDictionary()
    {
        // This empties only the dictionary. Pooled objects stay in the scene, inactive.
        pool.Clear();
        Debug.Log("pool.Count ================= " + pool.Count);
    }

    //根据 名字 和 预设体父物体 和 预设体坐标 得到 游戏物体
    public static Object Get(string prefabName,GameObject parent,Vector3 position)
    {
        // Pool keys carry the "(Clone)" suffix, so "Soap" is looked up under "Soap(Clone)". Return
        // builds the same key from the object's current name.
        string newPrefabName = prefabName + "(Clone)";
        Object gameObject;

        //如果 游戏物体池有这个 预设体克隆体 
        if (pool.ContainsKey(newPrefabName) && pool[newPrefabName].Count>0)
        {
            //克隆体集合
            ArrayList cloneGameObjects = pool[newPrefabName];

            //这里更改这个游戏物体的属性 
            gameObject = cloneGameObjects[0] as Object;

            // Removing the object from its list means one pooled object is never handed out twice.
            // The list may be left empty while its key stays in the dictionary.
            cloneGameObjects.Remove(gameObject);

            (gameObject as GameObject).SetActive(true);

            (gameObject as GameObject).transform.parent = parent.transform;

            (gameObject as GameObject).transform.localPosition = position;
        }

        //如果 游戏物体池没有这个 游戏物体 则克隆一个
        else
        {
            // On a pool miss the prefab is loaded from the resource path "UI/Prefab/" plus the
            // name given, not the "(Clone)" key.
            string path = "UI/Prefab/" + prefabName;

            gameObject = WJUtils.InstantiatePrefab(path, parent);

            (gameObject as GameObject).transform.localPosition = position;
        }

        return gameObject;
    }

    //向 游戏物体池 中添加 物体
    public static Object Return(GameObject o)
    {
        // The suffix is added to the object's current name unless the name already ends with it,
        // so an instance named "Soap(Clone)" is stored under "Soap(Clone)", the key Get asks for.
        string prefabName = o.name.EndsWith("(Clone)") ? o.name : o.name + "(Clone)";

        //如果游戏物体池拥有这个类型的物体
        if (pool.ContainsKey(prefabName))
        {
            ArrayList cloneGameObjects = pool[prefabName];

            cloneGameObjects.Add(o);
        }

        //如果游戏物体池没有这个类型的物体
        else
        {
            ArrayList cloneGameObjects = new ArrayList();

            // The first return of a kind creates its list. Later returns of that kind append to
            // it.
            pool[prefabName] = cloneGameObjects;

            cloneGameObjects.Add(o);
        }

        // The object stays parented where it was and is only hidden. Get reactivates it and
        // reparents it.
        o.SetActive(false);

        return o;
    }
}
