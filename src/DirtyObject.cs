using UnityEngine;

/// <summary>
/// Base of UI items that redraw on demand: Dirty() marks the item, and OnDoRefresh runs once on
/// the next frame, however often it was marked. A new item starts marked, so it draws on its first frame.
/// </summary>
public class DirtyObject : MonoBehaviour
{
	public bool IsDirty { get; set; } = true;

	public void Dirty()
	{
		IsDirty = true;
	}

	protected virtual void OnDoRefresh()
	{
	}

	protected virtual void Update()
	{
		if (!IsDirty)
			return;
		IsDirty = false;
		OnDoRefresh();
	}
}
