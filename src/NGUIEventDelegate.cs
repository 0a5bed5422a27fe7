using UnityEngine;

/// <summary>
/// Turns NGUI's touch messages on its object into events: OnTouchBegin and OnTouchEnd on press
/// and release, OnSingleClick on a click. RemoveEventFocus drops the touch under way, so nothing
/// more of it reaches this object.
/// </summary>
public class NGUIEventDelegate : MonoBehaviour
{
	public delegate void EventHandler(NGUIEventDelegate sender);

	public event EventHandler OnSingleClick;
	public event EventHandler OnTouchBegin;
	public event EventHandler OnTouchEnd;

	private bool mHasFocus = true;

	public void RemoveEventFocus()
	{
		mHasFocus = false;
	}

	void OnPress(bool pressed)
	{
		if (!enabled)
			return;
		if (pressed)
		{
			mHasFocus = true;
			if (OnTouchBegin != null)
				OnTouchBegin(this);
		}
		else if (mHasFocus && OnTouchEnd != null)
		{
			OnTouchEnd(this);
		}
	}

	void OnClick()
	{
		if (!enabled || !mHasFocus)
			return;
		if (OnSingleClick != null)
			OnSingleClick(this);
	}
}
