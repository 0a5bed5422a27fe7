using UnityEngine;

/// <summary>
/// The app's base behaviour, on the object that lives through every scene: Awake keeps it across
/// scene loads and calls SuperOnAwake; the platform's pause and resume reach the app as
/// ApplicationDidEnterBackground and ApplicationWillEnterForeground, and the more-games dialog's
/// events as OnMoreGameEvent.
/// </summary>
public class WJApplication : MonoBehaviour
{
	public enum MoreGameEvent
	{
		Show,
		Selected,
		Close
	}

	public static WJApplication AppInstance { get; private set; }

	protected virtual void Awake()
	{
		AppInstance = this;
		DontDestroyOnLoad(gameObject);
		SuperOnAwake();
	}

	protected virtual void SuperOnAwake()
	{
	}

	protected virtual void OnApplicationPause(bool paused)
	{
		if (paused)
			ApplicationDidEnterBackground();
		else
			ApplicationWillEnterForeground();
	}

	public virtual void ApplicationDidEnterBackground()
	{
	}

	public virtual void ApplicationWillEnterForeground()
	{
	}

	public virtual void OnMoreGameEvent(MoreGameEvent e)
	{
	}
}
