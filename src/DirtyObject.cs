using UnityEngine;

/// <summary>
/// Base of UI items that redraw on demand: Dirty() marks the item, and OnDoRefresh runs once on
/// the next frame, however often it was marked.
/// </summary>
public class DirtyObject : MonoBehaviour
{
	public bool IsDirty { get; set; }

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
