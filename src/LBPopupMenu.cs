using UnityEngine;

/// <summary>
/// The in-game menu: the button "but_menu_open" opens and closes it, and every button click is
/// handed to the object's OnPopupMenuClick receivers while UIButton.current names the button.
/// </summary>
public class LBPopupMenu : MonoBehaviour
{
	public static LBPopupMenu Current { get; private set; }

	public event ED_Void OnOpenMenu;
	public event ED_Void OnCloseMenu;

	public UIAtlas ButtonAtlas;
	public int ButtonDepth = 100;

	public bool IsOpen { get; private set; }

	void Awake()
	{
		Current = this;
		foreach (UIButton button in GetComponentsInChildren<UIButton>(true))
			button.onClick.Add(new EventDelegate(OnButtonClick));
	}

	void OnDestroy()
	{
		if (Current == this)
			Current = null;
	}

	void OnButtonClick()
	{
		if (UIButton.current.name == "but_menu_open")
		{
			if (IsOpen)
				CloseMenu(true);
			else
				OpenMenu();
		}
		SendMessage("OnPopupMenuClick", this, SendMessageOptions.DontRequireReceiver);
	}

	public void OpenMenu()
	{
		if (IsOpen)
			return;
		IsOpen = true;
		if (OnOpenMenu != null)
			OnOpenMenu();
	}

	/// <summary>Closes the menu and raises OnCloseMenu.</summary>
	public void CloseMenu(bool animated)
	{
		if (!IsOpen)
			return;
		IsOpen = false;
		if (OnCloseMenu != null)
			OnCloseMenu();
	}

	public void RemoveButton(string buttonName)
	{
		GameObject button = WJUtils.FindGameObjectByName(gameObject, buttonName);
		if (button != null)
			Destroy(button);
	}
}
