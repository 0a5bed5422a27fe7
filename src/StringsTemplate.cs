using System.Collections.Generic;
using System;
using System.Text;

public class StringsTemplate
{
	protected static Dictionary<string, StringsTemplate> msData = new Dictionary<string, StringsTemplate>();
	protected static bool msIsInit = false;
	public string key;
	public string text;


	/// <summary>
	/// Prefix match on colon-separated segments: "P040" becomes "P040:", which does not match
	/// "P040_day1". Only keys containing "P040:" would be returned, and an empty query returns
	/// every entry.
	/// </summary>
	public static List<StringsTemplate> Lis(params object[] keys)
	{
		Dic();
		string query = string.Empty;
		foreach (var key in keys)
		{
			query += key.ToString() + ":";
		}
		List<StringsTemplate> dados = new List<StringsTemplate>();

		foreach (KeyValuePair<string, StringsTemplate> e in msData)
		{
			if ((e.Key.ToString() + ":").StartsWith(query))
			{
				dados.Add(e.Value);
			}
		}
		return dados;
	}

	/// <summary>
	/// Fills once on first call. Each key must be unique because Dictionary.Add throws on a
	/// duplicate. The Store_pNNN keys pair by number with the icon_pNNN icons in StoreTemplate.
	/// </summary>
	public static Dictionary<string, StringsTemplate> Dic()
	{
		if (!msIsInit)
		{
			// Set before the adds, so a failure partway through leaves the table partly filled and
			// it is never retried.
			msIsInit = true;
			var tem = new StringsTemplate();
			tem.key = "Share";
			tem.text = "分享";
			msData.Add(tem.key, tem);
			tem = new StringsTemplate();
			tem.key = "Email";
			tem.text = "邮件";
			msData.Add(tem.key, tem);
			tem = new StringsTemplate();
			tem.key = "Photos";
			tem.text = "相册";
			msData.Add(tem.key, tem);
			tem = new StringsTemplate();
			tem.key = "Info";
			tem.text = "信息";
			msData.Add(tem.key, tem);
			tem = new StringsTemplate();
			tem.key = "contactUs";
			tem.text = "联系我们";
			msData.Add(tem.key, tem);
			tem = new StringsTemplate();
			tem.key = "likeUs";
			tem.text = "关注我们";
			msData.Add(tem.key, tem);
			tem = new StringsTemplate();
			tem.key = "rateUs";
			tem.text = "为我们点赞";
			msData.Add(tem.key, tem);
			tem = new StringsTemplate();
			tem.key = "Getfree";
			tem.text = "免费获得";
			msData.Add(tem.key, tem);
			tem = new StringsTemplate();
			tem.key = "Next";
			tem.text = "继续";
			msData.Add(tem.key, tem);
			tem = new StringsTemplate();
			tem.key = "P040_collect";
			tem.text = "领取奖励";
			msData.Add(tem.key, tem);
			tem = new StringsTemplate();
			tem.key = "P040_day1";
			tem.text = "第1天";
			msData.Add(tem.key, tem);
			tem = new StringsTemplate();
			tem.key = "P040_day2";
			tem.text = "第2天";
			msData.Add(tem.key, tem);
			tem = new StringsTemplate();
			tem.key = "P040_day3";
			tem.text = "第3天";
			msData.Add(tem.key, tem);
			tem = new StringsTemplate();
			tem.key = "P040_day4";
			tem.text = "第4天";
			msData.Add(tem.key, tem);
			tem = new StringsTemplate();
			tem.key = "P040_day5";
			tem.text = "第5天";
			msData.Add(tem.key, tem);
			tem = new StringsTemplate();
			tem.key = "P040_day6";
			tem.text = "第6天";
			msData.Add(tem.key, tem);
			tem = new StringsTemplate();
			tem.key = "P040_day7";
			tem.text = "第7天";
			msData.Add(tem.key, tem);
			tem = new StringsTemplate();
			// Holds the same text as P040_collect under its own key.
			tem.key = "P052";
			tem.text = "领取奖励";
			msData.Add(tem.key, tem);
			tem = new StringsTemplate();
			tem.key = "Tips_1";
			tem.text = "视频还未准备就绪，请稍后再试。";
			msData.Add(tem.key, tem);
			tem = new StringsTemplate();
			tem.key = "Tips_2";
			tem.text = "无法连接网络，请稍后再试。";
			msData.Add(tem.key, tem);
			tem = new StringsTemplate();
			tem.key = "Store_getall";
			tem.text = "解锁全部游戏内容，并移除广告";
			msData.Add(tem.key, tem);
			tem = new StringsTemplate();
			tem.key = "Store_noads";
			tem.text = "移除广告";
			msData.Add(tem.key, tem);
			tem = new StringsTemplate();
			tem.key = "Store_restore";
			tem.text = "恢复购买";
			msData.Add(tem.key, tem);
			tem = new StringsTemplate();
			tem.key = "Store_buy";
			tem.text = "解锁";
			msData.Add(tem.key, tem);
			tem = new StringsTemplate();
			tem.key = "Store_getfree";
			tem.text = "免费获得";
			msData.Add(tem.key, tem);
			tem = new StringsTemplate();
			tem.key = "Store_p001";
			tem.text = "小车泡泡浴";
			msData.Add(tem.key, tem);
			tem = new StringsTemplate();
			tem.key = "Store_p004";
			tem.text = "大象泡泡浴";
			msData.Add(tem.key, tem);
			tem = new StringsTemplate();
			tem.key = "Store_p005";
			tem.text = "洗衣机";
			msData.Add(tem.key, tem);
			tem = new StringsTemplate();
			tem.key = "Store_p007";
			tem.text = "竹子大餐";
			msData.Add(tem.key, tem);
			tem = new StringsTemplate();
			tem.key = "Store_p013";
			tem.text = "柠檬小吃";
			msData.Add(tem.key, tem);
			tem = new StringsTemplate();
			tem.key = "Store_p014";
			tem.text = "整理衣物";
			msData.Add(tem.key, tem);
			tem = new StringsTemplate();
			tem.key = "Store_p015";
			tem.text = "极速扫地机";
			msData.Add(tem.key, tem);
			tem = new StringsTemplate();
			tem.key = "Store_p017";
			tem.text = "大扫除";
			msData.Add(tem.key, tem);
			tem = new StringsTemplate();
			tem.key = "Store_p018";
			tem.text = "睡前牛奶";
			msData.Add(tem.key, tem);
			tem = new StringsTemplate();
			tem.key = "Store_p021";
			tem.text = "换尿布";
			msData.Add(tem.key, tem);
			tem = new StringsTemplate();
			tem.key = "Showstore_getall";
			tem.text = "解锁全部游戏内容，并移除广告";
			msData.Add(tem.key, tem);
			tem = new StringsTemplate();
			tem.key = "Showstore_buy";
			tem.text = "解锁此游戏";
			msData.Add(tem.key, tem);
			tem = new StringsTemplate();
			// The leading space is part of the stored text and is shown as-is.
			tem.key = "Showstore_watchads";
			tem.text = " 观看视频解锁";
			msData.Add(tem.key, tem);
			tem = new StringsTemplate();
			tem.key = "P019_buy";
			tem.text = "兑换";
			msData.Add(tem.key, tem);
			tem = new StringsTemplate();
			tem.key = "P019_cancel";
			tem.text = "取消";
			msData.Add(tem.key, tem);
			tem = new StringsTemplate();
			tem.key = "P019_tips";
			tem.text = "你没有足够的金币！";
			msData.Add(tem.key, tem);
		}
		return msData;
	}

	/// <summary>
	/// Key parts are joined with ":". Passing no arguments throws on keys[0], and a key not in the
	/// table returns null instead of throwing.
	/// </summary>
	public static StringsTemplate Tem(params object[] keys)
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
		StringsTemplate result;
		if (msData.TryGetValue(keyBuilder.ToString(), out result))
		{
			return result;
		}
		return null;
	}
}
