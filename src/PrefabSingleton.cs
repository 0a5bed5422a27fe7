/*
 * Searches the loaded scene for an existing T instead of creating one. When none exists it logs an
 * error, returns null, and searches again on the next call.
 */
using UnityEngine;
public class PrefabSingleton<T> : MonoBehaviour where T : PrefabSingleton<T>
{
    private static T sInstance;

    public static T Instance
    {
        get
        {
            if (sInstance == null)
            {
                sInstance = FindObjectOfType<T>();
            }
            if (!sInstance)
            {
                Debug.LogError("No Instance");
            }
            return sInstance;
        }
    }
}
