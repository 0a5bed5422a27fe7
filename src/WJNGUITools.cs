using DG.Tweening;
using UnityEngine;

/// <summary>NGUI helpers: scroll views moved by their scroll bars, buttons made from sprites, and fades.</summary>
public static class WJNGUITools
{
	/// <summary>Moves the scroll view to a fraction (0 start, 1 end) of its length over duration seconds.</summary>
	public static void MoveScrollView(UIScrollView scrollView, float fraction, float duration)
	{
		UIProgressBar bar = ScrollBar(scrollView);
		if (bar == null)
			return;
		DOTween.Kill(bar);
		DOTween.To(() => bar.value, v => bar.value = v, Mathf.Clamp01(fraction), duration).SetId(bar);
	}

	/// <summary>Shows that the view scrolls: from its end back to the fraction over duration seconds.</summary>
	public static void ScrollViewAutoScroll(UIScrollView scrollView, float duration, float fraction)
	{
		UIProgressBar bar = ScrollBar(scrollView);
		if (bar == null)
			return;
		bar.value = 1f;
		MoveScrollView(scrollView, fraction, duration);
	}

	private static UIProgressBar ScrollBar(UIScrollView scrollView)
	{
		if (scrollView == null)
			return null;
		return scrollView.movement == UIScrollView.Movement.Vertical ? scrollView.verticalScrollBar : scrollView.horizontalScrollBar;
	}

	/// <summary>A button child of parent (a collider the sprite's size and a UIButton) whose first child is the sprite, pixel-perfect.</summary>
	public static GameObject AddButton(GameObject parent, UIAtlas atlas, string spriteName)
	{
		GameObject button = NGUITools.AddChild(parent);
		UISprite sprite = NGUITools.AddSprite(button, atlas, spriteName);
		sprite.MakePixelPerfect();
		button.AddComponent<BoxCollider>().size = new Vector3(sprite.width, sprite.height, 0f);
		button.AddComponent<UIButton>();
		return button;
	}

	/// <summary>Fades every widget under root to nothing over duration; with destroyWhenDone root goes afterwards.</summary>
	public static void FadeOutChildren(GameObject root, float duration, bool destroyWhenDone, bool includeInactive)
	{
		foreach (UIWidget widget in root.GetComponentsInChildren<UIWidget>(includeInactive))
		{
			UIWidget w = widget;
			DOTween.To(() => w.alpha, a => w.alpha = a, 0f, duration).SetId(w);
		}
		if (destroyWhenDone)
			Object.Destroy(root, duration);
	}
}
