using System.Collections.Generic;
using System;
using System.Text;

public class StoreTemplate
{
	protected static Dictionary<string, StoreTemplate> msData = new Dictionary<string, StoreTemplate>();
	protected static bool msIsInit = false;
	public string key;
	public string Icon;
	public string IapId;
	public int GetCoin;


	/// <summary>
	/// Matches whole colon-separated segments only: query ("Store") becomes "Store:", so
	/// "Store_p001" ("Store_p001:") is not returned, while a key "Store:x" would be. With no
	/// arguments the query is empty and every entry is returned.
	/// </summary>
	public static List<StoreTemplate> Lis(params object[] keys)
	{
		// Fills the table on first use, so listing works before anything else has touched it.
		Dic();
		string query = string.Empty;
		foreach (var key in keys)
		{
			query += key.ToString() + ":";
		}
		List<StoreTemplate> dados = new List<StoreTemplate>();

		foreach (KeyValuePair<string, StoreTemplate> e in msData)
		{
			if ((e.Key.ToString() + ":").StartsWith(query))
			{
				dados.Add(e.Value);
			}
		}
		return dados;
	}

	/// <summary>
	/// Builds the table once on first call and returns the same shared dictionary after that.
	/// Callers that change it change it for everyone.
	/// </summary>
	public static Dictionary<string, StoreTemplate> Dic()
	{
		if (!msIsInit)
		{
			// Set before the adds, so a second call skips filling even if an add below throws.
			// Adding the same key twice throws ArgumentException.
			msIsInit = true;
			var tem = new StoreTemplate();
			tem.key = "GetAll";
			tem.Icon = "button_green";
			tem.IapId = "lb20171215plbbcall";
			tem.GetCoin = 0;
			msData.Add(tem.key, tem);
			tem = new StoreTemplate();
			tem.key = "NoAds";
			tem.Icon = "noads";
			tem.IapId = "lb20171215plbbcna";
			tem.GetCoin = 0;
			msData.Add(tem.key, tem);
			tem = new StoreTemplate();
			tem.key = "WashingMachine";
			tem.Icon = "icon_p005";
			tem.IapId = "lb20171215plbbcwm";
			tem.GetCoin = 0;
			msData.Add(tem.key, tem);
			tem = new StoreTemplate();
			tem.key = "ClosetCleanup";
			tem.Icon = "icon_p014";
			tem.IapId = "lb20171215plbbccc";
			tem.GetCoin = 0;
			msData.Add(tem.key, tem);
			tem = new StoreTemplate();
			tem.key = "CarWash";
			tem.Icon = "icon_p001";
			tem.IapId = "lb20171215plbbccw";
			tem.GetCoin = 0;
			msData.Add(tem.key, tem);
			tem = new StoreTemplate();
			tem.key = "LemonSnack";
			tem.Icon = "icon_p013";
			tem.IapId = "lb20171215plbbcls";
			tem.GetCoin = 0;
			msData.Add(tem.key, tem);
			tem = new StoreTemplate();
			tem.key = "BambooTreat";
			tem.Icon = "icon_p007";
			tem.IapId = "lb20171215plbbcbt";
			tem.GetCoin = 0;
			msData.Add(tem.key, tem);
			tem = new StoreTemplate();
			tem.key = "FloorBuffer";
			tem.Icon = "icon_p015";
			tem.IapId = "lb20171215plbbcfb";
			tem.GetCoin = 0;
			msData.Add(tem.key, tem);
			tem = new StoreTemplate();
			tem.key = "ElephantShower";
			tem.Icon = "icon_p004";
			tem.IapId = "lb20171215plbbces";
			tem.GetCoin = 0;
			msData.Add(tem.key, tem);
			tem = new StoreTemplate();
			tem.key = "VacuumCleaner";
			tem.Icon = "icon_p017";
			tem.IapId = "lb20171215plbbcvc";
			tem.GetCoin = 0;
			msData.Add(tem.key, tem);
			tem = new StoreTemplate();
			tem.key = "MilkDrink";
			tem.Icon = "icon_p018";
			tem.IapId = "lb20171215plbbcbm";
			tem.GetCoin = 0;
			msData.Add(tem.key, tem);
			tem = new StoreTemplate();
			tem.key = "Diaper";
			tem.Icon = "icon_p021";
			tem.IapId = "lb20171215plbbcdp";
			tem.GetCoin = 0;
			msData.Add(tem.key, tem);
		}
		return msData;
	}

	/// <summary>
	/// Joins the arguments with ":" to form the key ("A", "B" becomes "A:B"). Calling it with no
	/// arguments throws, because keys[0] is read unconditionally. An unknown key returns null.
	/// </summary>
	public static StoreTemplate Tem(params object[] keys)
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
		StoreTemplate result;
		if (msData.TryGetValue(keyBuilder.ToString(), out result))
		{
			return result;
		}
		return null;
	}
}
