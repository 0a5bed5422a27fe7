using UnityEngine;

/// <summary>
/// Handles the screenshot panel buttons, again dispatched by button object name.
/// </summary>
public class Snapshot : MonoBehaviour 
{
	public delegate void EventClose();
	public event EventClose OnClickClose;

	void OnSnapshotButtonClick()
	{
		string name = UIButton.current.name;
		
		if(name == "ButtonShare")
		{
			Common.PlaySoundEffect("Common:button");
			// The screenshot is saved just before use, so each press writes a fresh file.
			WJUtils.SharePhoto(WJUtils.SaveLastScreenshot(false), string.Empty, "YOUR_FACEBOOK_APP_ID");
		}
		else if(name == "ButtonEmail")
		{
			Common.PlaySoundEffect("Common:button");

			// The '|' characters split the string into fields for SendEMail, and the screenshot
			// path is appended as the last field.
			WJUtils.SendEMail("|照顾熊猫宝宝璐璐!|找到一个很好玩的儿童游戏，赶快下载下来玩玩吧!\n\n 这是下载地址: http://appstore.huawei.com/app/C100218197|" + WJUtils.SaveLastScreenshot(false));
		}
		else if(name == "ButtonPhotos")
		{
			Common.PlaySoundEffect("Common:button");
			WJUtils.SaveLastScreenshotToSystemAlbum("pandalucare");
		}
		else if(name == "ButtonClose")
		{
			Common.PlaySoundEffect("Common:close");
			
			if(OnClickClose != null)
				OnClickClose();
		}
	}
}
