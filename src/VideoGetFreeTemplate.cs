using System.Collections.Generic;
using System;
using System.Text;

public class VideoGetFreeTemplate
{
	protected static Dictionary<string, VideoGetFreeTemplate> msData = new Dictionary<string, VideoGetFreeTemplate>();
	protected static bool msIsInit = false;
	public string key;
	public int GetFreeTimes;


	/// <summary>
	/// Matches whole segments, with an empty query listing all entries. Example: "Car" matches
	/// nothing, because "CarWash:" does not start with "Car:".
	/// </summary>
	public static List<VideoGetFreeTemplate> Lis(params object[] keys)
	{
		Dic();
		string query = string.Empty;
		foreach (var key in keys)
		{
			query += key.ToString() + ":";
		}
		List<VideoGetFreeTemplate> dados = new List<VideoGetFreeTemplate>();

		foreach (KeyValuePair<string, VideoGetFreeTemplate> e in msData)
		{
			if ((e.Key.ToString() + ":").StartsWith(query))
			{
				dados.Add(e.Value);
			}
		}
		return dados;
	}

	/// <summary>
	/// Keys match the StoreTemplate keys for single mini-games. GetAll and NoAds have no entry
	/// here, so Tem returns null for them.
	/// </summary>
	public static Dictionary<string, VideoGetFreeTemplate> Dic()
	{
		if (!msIsInit)
		{
			// Set before filling, so the table is only ever filled once.
			msIsInit = true;
			var tem = new VideoGetFreeTemplate();
			tem.key = "WashingMachine";
			tem.GetFreeTimes = 15;
			msData.Add(tem.key, tem);
			tem = new VideoGetFreeTemplate();
			tem.key = "ClosetCleanup";
			tem.GetFreeTimes = 10;
			msData.Add(tem.key, tem);
			tem = new VideoGetFreeTemplate();
			tem.key = "CarWash";
			tem.GetFreeTimes = 10;
			msData.Add(tem.key, tem);
			tem = new VideoGetFreeTemplate();
			tem.key = "LemonSnack";
			tem.GetFreeTimes = 12;
			msData.Add(tem.key, tem);
			tem = new VideoGetFreeTemplate();
			tem.key = "BambooTreat";
			tem.GetFreeTimes = 10;
			msData.Add(tem.key, tem);
			tem = new VideoGetFreeTemplate();
			tem.key = "FloorBuffer";
			tem.GetFreeTimes = 10;
			msData.Add(tem.key, tem);
			tem = new VideoGetFreeTemplate();
			tem.key = "ElephantShower";
			tem.GetFreeTimes = 10;
			msData.Add(tem.key, tem);
			tem = new VideoGetFreeTemplate();
			tem.key = "VacuumCleaner";
			tem.GetFreeTimes = 10;
			msData.Add(tem.key, tem);
			tem = new VideoGetFreeTemplate();
			tem.key = "MilkDrink";
			tem.GetFreeTimes = 10;
			msData.Add(tem.key, tem);
			tem = new VideoGetFreeTemplate();
			tem.key = "Diaper";
			tem.GetFreeTimes = 10;
			msData.Add(tem.key, tem);
		}
		return msData;
	}

	/// <summary>
	/// Returns null for a key with no entry, so callers must handle a missing grant count.
	/// </summary>
	public static VideoGetFreeTemplate Tem(params object[] keys)
	{
		Dic();
		StringBuilder keyBuilder = new StringBuilder(keys[0].ToString());
		if (keys.Length > 1)
		{
			for (int i = 1; i < keys.Length; i++)
			{
				keyBuilder.Append(":").Append(keys[i].ToString());
			}
		}
		VideoGetFreeTemplate result;
		if (msData.TryGetValue(keyBuilder.ToString(), out result))
		{
			return result;
		}
		return null;
	}
}
