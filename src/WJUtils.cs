using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

/// <summary>
/// The app's helpers: scene look-ups, prefabs, random numbers and NGUI units; purchase records
/// kept in PlayerPrefs; reward-video unlocks; and the calls handed to the device platform
/// (WJPlugin): billing, ads, notifications, rating, more games, sharing, screenshots, analytics.
/// </summary>
public static class WJUtils
{
	public enum ChartboostLocation
	{
		Default,
		HomeScreen,
		LevelComplete
	}

	private const string PURCHASED_KEY = "wj_iap_purchased:";
	private const string GET_FREE_KEY = "wj_getfree_unlocked:";
	private const string ADS_REMOVED_KEY = "wj_ads_removed";
	private const string IAP_DISABLED_KEY = "wj_iap_disabled";
	/// <summary>The height of the NGUI screen in its own units.</summary>
	private const float NGUI_SCREEN_HEIGHT = 768f;

	public static bool s_started = false;

	/// <summary>Raised with the key when a reward video has rewarded the player.</summary>
	public static event Action<string, int> OnGetFreeRewardVideoCallback;
	/// <summary>Raised with the key when a reward video has closed, rewarded or not.</summary>
	public static event Action<string, int> OnGetFreeRewardVideoClose;

	private static Texture2D s_lastScreenshot;

#region Scene
	/// <summary>The first object of that name under root, inactive ones included, nearest first.</summary>
	public static GameObject FindGameObjectByName(this GameObject root, string name)
	{
		if (root == null)
			return null;
		Queue<Transform> open = new Queue<Transform>();
		open.Enqueue(root.transform);
		while (open.Count > 0)
		{
			foreach (Transform child in open.Dequeue())
			{
				if (child.name == name)
					return child.gameObject;
				open.Enqueue(child);
			}
		}
		return null;
	}

	public static GameObject FindGameObjectByNameInAllChildren(this GameObject root, string name)
	{
		return FindGameObjectByName(root, name);
	}

	public static T FindComponent<T>(this GameObject root, string name) where T : Component
	{
		GameObject go = FindGameObjectByName(root, name);
		return go == null ? null : go.GetComponent<T>();
	}

	/// <summary>An instance of the prefab at the Resources path, under parent when one is given; null when there is no such prefab.</summary>
	public static GameObject InstantiatePrefab(string path, GameObject parent = null)
	{
		GameObject prefab = Resources.Load(path) as GameObject;
		if (prefab == null)
		{
			Debug.LogError("WJUtils.InstantiatePrefab: no prefab " + path);
			return null;
		}
		if (parent != null)
			return NGUITools.AddChild(parent, prefab);
		GameObject go = (GameObject)UnityEngine.Object.Instantiate(prefab);
		go.name = prefab.name;
		return go;
	}

	/// <summary>Puts child under parent, keeping its local place; with layerFollowParent its whole tree takes the parent's layer.</summary>
	public static GameObject AddChild(this GameObject parent, GameObject child, bool layerFollowParent)
	{
		child.transform.SetParent(parent.transform, false);
		if (layerFollowParent)
		{
			foreach (Transform t in child.GetComponentsInChildren<Transform>(true))
				t.gameObject.layer = parent.layer;
		}
		return child;
	}

	/// <summary>0 up to max, max itself excluded.</summary>
	public static int RandomInt(int max)
	{
		return UnityEngine.Random.Range(0, max);
	}

	public static float Pixel2Ngui(float pixels)
	{
		return pixels * NGUI_SCREEN_HEIGHT / Screen.height;
	}

	public static Vector2 Pixel2Ngui(Vector2 pixels)
	{
		return new Vector2(Pixel2Ngui(pixels.x), Pixel2Ngui(pixels.y));
	}

	/// <summary>"(x,y,z)" with plain or full-width parentheses; missing parts are 0, and an empty string is the origin.</summary>
	public static Vector3 ParseVector3String(string text)
	{
		Vector3 v = Vector3.zero;
		if (string.IsNullOrEmpty(text))
			return v;
		string[] parts = text.Trim().Trim('(', ')', '（', '）').Split(',', '，');
		for (int i = 0; i < parts.Length && i < 3; i++)
		{
			float f;
			if (!float.TryParse(parts[i].Trim(), NumberStyles.Float, CultureInfo.InvariantCulture, out f))
				continue;
			if (i == 0) v.x = f;
			else if (i == 1) v.y = f;
			else v.z = f;
		}
		return v;
	}
#endregion

#region Purchases
	public static bool IsInAppPurchased(string iapId)
	{
		return PlayerPrefs.GetInt(PURCHASED_KEY + iapId, 0) == 1;
	}

	/// <summary>True when the item or the product that unlocks everything is bought.</summary>
	public static bool IsInAppPurchased(string iapId, string getAllIapId)
	{
		return IsInAppPurchased(iapId) || IsInAppPurchased(getAllIapId);
	}

	public static void SetInAppPurchased(string iapId, bool purchased)
	{
		PlayerPrefs.SetInt(PURCHASED_KEY + iapId, purchased ? 1 : 0);
		PlayerPrefs.Save();
	}

	/// <summary>Asks the store to buy iapId; once it is paid the purchase is recorded and callback gets (tag, iapId).</summary>
	public static void InAppPurchase(int tag, string iapId, Action<int, string> callback)
	{
		WJPlugin.InAppPurchase(iapId, delegate(bool paid)
		{
			if (!paid)
			{
				Debug.Log("WJUtils.InAppPurchase: not paid " + iapId);
				return;
			}
			SetInAppPurchased(iapId, true);
			if (callback != null)
				callback(tag, iapId);
		});
	}

	/// <summary>Asks the store for earlier purchases; what it restores is recorded and callback gets (tag, "R").</summary>
	public static void InAppRestore(int tag, Action<int, string> callback)
	{
		WJPlugin.InAppRestore(delegate(List<string> iapIds)
		{
			if (iapIds.Count == 0)
				return;
			foreach (string iapId in iapIds)
				SetInAppPurchased(iapId, true);
			if (callback != null)
				callback(tag, "R");
		});
	}

	public static List<object> GetProductInfoList()
	{
		return WJPlugin.GetProductInfoList();
	}

	public static bool IsIapDisabled()
	{
		return PlayerPrefs.GetInt(IAP_DISABLED_KEY, 0) == 1;
	}

	public static void SetIapDisabled(bool disabled)
	{
		PlayerPrefs.SetInt(IAP_DISABLED_KEY, disabled ? 1 : 0);
		PlayerPrefs.Save();
	}

	public static bool IsAdsRemoved()
	{
		return PlayerPrefs.GetInt(ADS_REMOVED_KEY, 0) == 1;
	}

	public static void SetAdsRemoved(bool removed)
	{
		PlayerPrefs.SetInt(ADS_REMOVED_KEY, removed ? 1 : 0);
		PlayerPrefs.Save();
		if (removed)
			HideAds();
	}
#endregion

#region Reward videos
	public static bool IsGetFreeRewardVideoReady(bool showTips)
	{
		return WJPlugin.IsRewardVideoReady();
	}

	/// <summary>Plays a reward video for key: a reward unlocks the key and raises OnGetFreeRewardVideoCallback; the close raises OnGetFreeRewardVideoClose.</summary>
	public static void PlayGetFreeRewardVideo(string key, bool showTips)
	{
		WJPlugin.PlayRewardVideo(key, delegate(string rewardedKey, int rewarded)
		{
			PlayerPrefs.SetInt(GET_FREE_KEY + rewardedKey, 1);
			PlayerPrefs.Save();
			if (OnGetFreeRewardVideoCallback != null)
				OnGetFreeRewardVideoCallback(rewardedKey, rewarded);
		}, delegate(string closedKey, int rewarded)
		{
			if (OnGetFreeRewardVideoClose != null)
				OnGetFreeRewardVideoClose(closedKey, rewarded);
		});
	}

	public static bool IsGetFreeUnlocked(string key)
	{
		return PlayerPrefs.GetInt(GET_FREE_KEY + key, 0) == 1;
	}
#endregion

#region Platform
	public static void CallAction_Void(WJPlugin.AndroidFuncID funcId)
	{
		CallAction_Void((int)funcId, string.Empty);
	}

	public static void CallAction_Void(int funcId, string arg)
	{
		WJPlugin.CallAction(funcId, arg);
	}

	public static void ShowAds(string adId, char size, int x, int y)
	{
		WJPlugin.ShowBanner(adId, size, x, y);
	}

	public static void HideAds()
	{
		WJPlugin.HideBanner();
	}

	public static bool IsAdsVisible()
	{
		return WJPlugin.BannerVisible;
	}

	public static bool IsAdsReallyVisible()
	{
		return WJPlugin.BannerVisible && !IsAdsRemoved();
	}

	/// <summary>The banner's size in pixels.</summary>
	public static Vector2 GetAdsRealSize(char size)
	{
		return WJPlugin.BannerSize(size);
	}

	public static void PrepareAdsFullScreen(string adId)
	{
		WJPlugin.PrepareInterstitial(adId);
	}

	public static void ClearAllLocalNotifications()
	{
		WJPlugin.ClearLocalNotifications();
	}

	/// <summary>Schedules the reminders for the next day, the third day and the fourth day from today.</summary>
	public static void AddCommonLocalNotifications(string nextDay, string thirdDay, string fourthDay)
	{
		WJPlugin.AddLocalNotification(nextDay, 1);
		WJPlugin.AddLocalNotification(thirdDay, 2);
		WJPlugin.AddLocalNotification(fourthDay, 3);
	}

	public static void RegisterNotification()
	{
		WJPlugin.RegisterNotification();
	}

	public static void SyncHuaWeiStorePlist()
	{
		WJPlugin.Call("SyncHuaWeiStorePlist");
	}

	public static void UpdateMoreGameData(string appId)
	{
		WJPlugin.Call("UpdateMoreGameData", appId);
	}

	public static void CheckRatingOnStartup(string title, string message, string url, bool rateAgainOnNewVersion)
	{
		WJPlugin.Call("CheckRatingOnStartup", url, rateAgainOnNewVersion);
	}

	public static void FirstTimeRating(string title, string message, string url)
	{
		WJPlugin.Call("FirstTimeRating", url);
	}

	public static void UmengEvent(string eventId)
	{
		WJPlugin.Call("UmengEvent", eventId);
	}

	public static bool IsMoreGameEnabled()
	{
		return WJPlugin.IsMoreGameEnabled();
	}

	/// <summary>Shows the more-games dialog; its show, selection and close reach the app's OnMoreGameEvent.</summary>
	public static void ShowMoreGameDialog(string appId, string defaultUrl)
	{
		WJPlugin.ShowMoreGameDialog(appId, defaultUrl, delegate(string e)
		{
			if (WJApplication.AppInstance != null)
				WJApplication.AppInstance.OnMoreGameEvent((WJApplication.MoreGameEvent)Enum.Parse(typeof(WJApplication.MoreGameEvent), e));
		});
	}

	public static void GameCenterShowLeaderBoard()
	{
		WJPlugin.Call("GameCenterShowLeaderBoard");
	}

	public static void SharePhoto(string photoPath, string text, string facebookAppId)
	{
		WJPlugin.Call("SharePhoto", photoPath, text);
	}

	/// <summary>fields: "to|subject|body|attachment".</summary>
	public static void SendEMail(string fields)
	{
		WJPlugin.Call("SendEMail", fields);
	}
#endregion

#region Screenshots
	/// <summary>A screenshot of the screen, kept as the last one.</summary>
	public static Texture2D CaptureScreen(Camera camera, bool keepUI)
	{
		s_lastScreenshot = new Texture2D(Screen.width, Screen.height, TextureFormat.ARGB32, false);
		s_lastScreenshot.ReadPixels(new Rect(0, 0, Screen.width, Screen.height), 0, 0);
		s_lastScreenshot.Apply();
		return s_lastScreenshot;
	}

	/// <summary>Shows the watermark, takes the screenshot again with it after delay seconds, hides it and hands the picture on.</summary>
	public static void AppendWatermarkTemplate(GameObject watermark, Action<Texture2D> done, float delay, int depth)
	{
		if (watermark == null)
		{
			done(s_lastScreenshot);
			return;
		}
		watermark.SetActive(true);
		Schedule.scheduleOnce(watermark, delegate(float time)
		{
			CaptureScreen(Camera.main, true);
			watermark.SetActive(false);
			done(s_lastScreenshot);
		}, delay);
	}

	/// <summary>Writes the last screenshot as a PNG and returns its path; empty when there is none.</summary>
	public static string SaveLastScreenshot(bool toAlbum)
	{
		if (s_lastScreenshot == null)
			return string.Empty;
		System.IO.Directory.CreateDirectory(Application.persistentDataPath);
		string path = System.IO.Path.Combine(Application.persistentDataPath, "last_screenshot.png");
		GameUtils.SaveTexture(s_lastScreenshot, path);
		return path;
	}

	public static void SaveLastScreenshotToSystemAlbum(string albumName)
	{
		WJPlugin.Call("SaveToAlbum", albumName, SaveLastScreenshot(true));
	}

	public static void ReleaseLastScreenshot()
	{
		s_lastScreenshot = null;
	}

	/// <summary>Whether a ray from the camera through the screen point hits the object's collider, or with children one of theirs.</summary>
	public static bool IsScreenPointHitGameObject(Vector2 screenPoint, GameObject go, Camera camera, bool includeChildren)
	{
		foreach (RaycastHit hit in Physics.RaycastAll(camera.ScreenPointToRay(screenPoint)))
		{
			Transform t = hit.collider.transform;
			if (t == go.transform || (includeChildren && t.IsChildOf(go.transform)))
				return true;
		}
		return false;
	}
#endregion
}
