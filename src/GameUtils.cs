using System.Collections.Generic;
using System.IO;
using UnityEngine;

public class GameUtils {
	private static bool s_IsAdsRemoved = false;

	public static Vector3 String2Vector3(string vector3Str) {
		// Accepts both ASCII and full-width parentheses, e.g. "（1,2,3）" gives (1,2,3). float.Parse
		// uses the current culture, so a locale with a decimal comma misreads "0.5".
		vector3Str = vector3Str.Replace("(", string.Empty).Replace(")", string.Empty).Replace("（", string.Empty).Replace("）", string.Empty);
		string[] strs = vector3Str.Split(',');
		return new Vector3(float.Parse(strs[0]), float.Parse(strs[1]), float.Parse(strs[2]));
	}

	public static Vector2 String2Vector2(string vector2Str) {
		vector2Str = vector2Str.Replace("(", string.Empty).Replace(")", string.Empty).Replace("（", string.Empty).Replace("）", string.Empty);
		string[] strs = vector2Str.Split(',');
		return new Vector2(float.Parse(strs[0]), float.Parse(strs[1]));
	}

	/// <summary>
	/// True when num lies beyond reference on the same side of zero, or when reference is near
	/// zero; e.g. (5,3) is true and (-2,-3) is false.
	/// </summary>
	public static bool CompareAbs(float num, float reference) {
		bool result = false;
		if (reference > 0 && num > reference) {
			result = true;
		} else if (reference < 0 && num < reference) {
			result = true;
		} else if (floatEquals(reference, 0)) {
			result = true;
		}
		return result;
	}


	/// <summary>
	/// Each character must be a digit: "307" gives [3,0,7], and any other character throws.
	/// </summary>
	public static List<int> getIntList(string value) {
		char[] chs = value.ToCharArray();
		List<int> intList = new List<int>();
		for (int i = 0; i < chs.Length; i++) {
			int num = int.Parse(chs[i].ToString());
			intList.Add(num);
		}
		return intList;
	}



	public static bool floatEquals(float a, float b) {
		// Tolerance is half the fixed timestep; with the default 0.02 that is 0.01.
		float fMaxErr = Time.fixedDeltaTime / 2;
		float fAbsErr = Mathf.Abs(a-b);
		if( fAbsErr <= fMaxErr ) {
			return true;
		}
		return false;
	}


	/// <summary>
	/// Saves the texture. png 
	/// </summary>
	/// <param name="texture">Image.</param>
	/// <param name="toFileNameFullPath">To file name full path.</param>
	public static bool SaveTexture(Texture2D texture, string toFileNameFullPath) {
		if (texture != null) {
			File.WriteAllBytes(toFileNameFullPath, texture.EncodeToPNG());
			return true;
		}
		return false;
	}
	/// <summary>
	/// Gets the texture.
	/// </summary>
	/// <returns>The texture.</returns>
	/// <param name="toFileNameFullPath">To file name full path.</param>
	public static Texture2D GetTexture(string toFileNameFullPath) {
		if (File.Exists(toFileNameFullPath)) {
			byte[] byFileData = File.ReadAllBytes(toFileNameFullPath);
			// The 2x2 size is a placeholder; LoadImage resizes the texture to the decoded image.
			Texture2D texture = new Texture2D(2, 2, TextureFormat.ARGB32, false);
			texture.LoadImage(byFileData);
			return texture;
		}
		return null;
	}
	/// <summary>
	/// Removes the texture.
	/// </summary>
	/// <returns><c>true</c>, if texture was removed, <c>false</c> otherwise.</returns>
	/// <param name="toFileNameFullPath">To file name full path.</param>
	public static bool RemoveTexture(string toFileNameFullPath) {
		if (File.Exists(toFileNameFullPath)) {
			File.Delete(toFileNameFullPath);
			return true;
		}
		return false;
	}

	public static Sprite GetSprite(string name) {
		Texture2D tex = GetTextureFrom(name);
		if (!tex) {
			return null;
		}

		Sprite sprite = Sprite.Create(tex, new Rect(0, 0, tex.width, tex.height), new Vector2(0.5f, 0.5f));
		return sprite;
	}

	/// <summary>
	/// 保存Texture
	/// </summary>
	/// <returns><c>true</c>, if texture to playerpref was saved, <c>false</c> otherwise.</returns>
	/// <param name="texture">Image.</param>
	/// <param name="name">Name.</param>
	public static bool SaveTextureToPersistent(Texture2D texture, string name) {
		return SaveTexture(texture, Application.persistentDataPath + "/" + name + ".png");
	}

	public static Texture2D GetTextureFrom(string name) {
		Debug.Log("GetTextureFrom   =========== " + Application.persistentDataPath + "/" + name + ".png");
		return GetTexture(Application.persistentDataPath + "/" + name + ".png");

	}

	public static bool RemoveTextureToPersistent(string name) {
		return RemoveTexture(Application.persistentDataPath + "/" + name + ".png");
	}

	/// <summary>
	/// 判断是否有关闭虚拟货币消费
	/// </summary>
	public static bool IsIapDisabled() {
		return WJUtils.IsIapDisabled();
	}

	public static void SetIapDisabled(bool disabled) {
		WJUtils.SetIapDisabled(disabled);
	}

	/// <summary>
	/// 判断是否已经去广告
	/// </summary>
	public static bool IsAdsRemoved() {
		return s_IsAdsRemoved;
	}

	/// <summary>
	/// 设置切广告标记
	/// </summary>
	public static void SetAdsRemoved(bool value) {
		s_IsAdsRemoved = value;

		WJUtils.SetAdsRemoved(value);
	}

	private static bool s_IsCoinsStoreRemoved = true;

	/// <summary>
	/// 判断是否打开虚拟商店入口
	/// </summary>
	public static bool IsCoinsStoreRemoved() {
		return s_IsCoinsStoreRemoved;
	}

	/// <summary>
	/// 设置虚拟商店入口标志
	/// </summary>
	public static void SetCoinsStoreRemoved(bool value) {
		s_IsCoinsStoreRemoved = value;
	}

	private static bool s_IsCoinsAdsRemoved = true;

	/// <summary>
	/// 虚拟商店去广告
	/// </summary>
	public static bool IsCoinsAdsRemoved() {
		return s_IsCoinsAdsRemoved;
	}

	/// <summary>
	/// 设置虚拟商店去广告
	/// </summary>
	public static void SetCoinsAdsRemoved(bool value) {
		s_IsCoinsAdsRemoved = value;
	}

	/// <summary>
	/// 判断激励视频是否已经准备好
	/// </summary>
	/// <returns><c>true</c>, if get free reward video ready was ised, <c>false</c> otherwise.</returns>
	public static bool IsGetFreeRewardVideoReady() {
		return WJUtils.IsGetFreeRewardVideoReady(true);
	}

	public static ED_Void s_GetFreeRewardVideoCallback = null;


	/// <summary>
	/// 播放激励视频
	/// </summary>
	/// <param name="getFreeLockKey">Get free lock key.</param>
	/// <param name="callBack">Call back.</param>
	public static void PlayGetFreeRewardVideo(string getFreeLockKey, ED_Void callBack) {
		// Only one video can be pending; a second call replaces the callback and adds the handlers
		// again.
		s_GetFreeRewardVideoCallback = callBack;
		isReward = false;
		WJUtils.OnGetFreeRewardVideoCallback += RewardVideoCallback;
		WJUtils.OnGetFreeRewardVideoClose += CloseVideoCallback;
		WJUtils.PlayGetFreeRewardVideo(getFreeLockKey, true);
	}

	public static bool isReward = false;
	public static void RewardVideoCallback(string getFreeLockKey, int rewarded) {
		isReward = true;
	}
	public static void CloseVideoCallback(string getFreeLockKey, int rewarded) {
		// The caller's callback runs only if a reward event arrived before close. State is reset
		// and handlers removed after every close.
		if (s_GetFreeRewardVideoCallback != null && isReward) {
			s_GetFreeRewardVideoCallback();
		}
		s_GetFreeRewardVideoCallback = null;
		isReward = false;
		WJUtils.OnGetFreeRewardVideoCallback -= RewardVideoCallback;
		WJUtils.OnGetFreeRewardVideoClose -= CloseVideoCallback;
	}
}
