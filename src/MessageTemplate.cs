using System.Collections.Generic;
using System.Text;

/// <summary>
/// The texts of the reminder notifications, in the form of StringsTemplate: Tem joins its
/// arguments with ":" and returns null for a key not in the table.
/// </summary>
public class MessageTemplate
{
	protected static Dictionary<string, MessageTemplate> msData = new Dictionary<string, MessageTemplate>();
	protected static bool msIsInit = false;
	public string key;
	public string Text;

	public static Dictionary<string, MessageTemplate> Dic()
	{
		if (!msIsInit)
		{
			msIsInit = true;
			var tem = new MessageTemplate();
			tem.key = "notify:nextday";
			tem.Text = "熊猫宝宝璐璐想你了，快来陪她玩吧！";
			msData.Add(tem.key, tem);
			tem = new MessageTemplate();
			tem.key = "notify:thirdday";
			tem.Text = "璐璐该洗澡吃饭啦，快来照顾她吧！";
			msData.Add(tem.key, tem);
			tem = new MessageTemplate();
			tem.key = "notify:fourthday";
			tem.Text = "好几天没见到你了，璐璐在等你回来！";
			msData.Add(tem.key, tem);
		}
		return msData;
	}

	public static MessageTemplate Tem(params object[] keys)
	{
		Dic();
		StringBuilder keyBuilder = new StringBuilder(keys[0].ToString());
		for (int i = 1; i < keys.Length; i++)
		{
			keyBuilder.Append(":").Append(keys[i].ToString());
		}
		MessageTemplate result;
		if (msData.TryGetValue(keyBuilder.ToString(), out result))
		{
			return result;
		}
		return null;
	}
}
