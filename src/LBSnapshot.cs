using UnityEngine;

/// <summary>
/// The photo panel, hidden until ShowSnapshot puts the screenshot on its picture and shows it;
/// its buttons' clicks reach the object's OnSnapshotButtonClick receivers while UIButton.current
/// names the button, and "ButtonClose" hides it again.
/// </summary>
public class LBSnapshot : MonoBehaviour
{
	public static LBSnapshot Current { get; private set; }

	void Awake()
	{
		Current = this;
		foreach (UIButton button in GetComponentsInChildren<UIButton>(true))
			button.onClick.Add(new EventDelegate(OnButtonClick));
		gameObject.SetActive(false);
	}

	void OnDestroy()
	{
		if (Current == this)
			Current = null;
	}

	void OnButtonClick()
	{
		SendMessage("OnSnapshotButtonClick", SendMessageOptions.DontRequireReceiver);
		if (UIButton.current.name == "ButtonClose")
			gameObject.SetActive(false);
	}

	public void ShowSnapshot(Texture2D texture)
	{
		gameObject.SetActive(true);
		UITexture picture = GetComponentInChildren<UITexture>(true);
		if (picture != null)
			picture.mainTexture = texture;
	}
}
