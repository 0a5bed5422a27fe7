/*
 * Adds one T component to the application object on first access and caches it per type; later
 * calls return that cached component.
 */
using UnityEngine;
public class MonoSingleton<T> : MonoBehaviour where T : MonoSingleton<T>
{
    private static T sInstance;

    public static T Instance
    {
        get
        {
            if (sInstance == null)
            {
                sInstance = WJApplication.AppInstance.gameObject.AddComponent<T>();
            }
            return sInstance;
        }
    }
}
