/*
 * Builds T through Activator.CreateInstance on first access and caches it; the component is
 * constructed directly, not added to any GameObject.
 */
using UnityEngine;
using System;
public class ActivatorSingleton<T> : MonoBehaviour where T : ActivatorSingleton<T>
{
    private static T sInstance;

    public static T Instance
    {
        get
        {
            if (ReferenceEquals(sInstance, null))
            {
                sInstance = Activator.CreateInstance<T>();
            }
            return sInstance;
        }
    }
}
