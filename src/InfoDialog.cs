using UnityEngine;

/// <summary>
/// The information dialog for parents, opened from the game menu; its close button removes it.
/// </summary>
public class InfoDialog : MonoBehaviour
{
	public static void ShowDialog()
	{
		GameObject dialog = WJUtils.InstantiatePrefab("UI/InfoDialog", GameObject.Find("UI Root"));
		if (dialog != null && dialog.GetComponent<InfoDialog>() == null)
			dialog.AddComponent<InfoDialog>();
	}

	void Start()
	{
		foreach (UIButton button in GetComponentsInChildren<UIButton>(true))
			button.onClick.Add(new EventDelegate(OnClickClose));
	}

	void OnClickClose()
	{
		Common.PlaySoundEffect("Common:close");
		Destroy(gameObject);
	}
}
