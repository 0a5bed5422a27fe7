/*
 * Creates a new empty GameObject on first access, adds T to it, and caches the component for all
 * later calls.
 */
using UnityEngine;
public class CustomSingleton<T> : MonoBehaviour where T : CustomSingleton<T>
{
    private static T sInstance;

    public static T Instance
    {
        get
        {
            if (sInstance == null)
            {
                GameObject singleObject = new GameObject();
                sInstance = singleObject.AddComponent<T>();
            }
            return sInstance;
        }
    }
}
