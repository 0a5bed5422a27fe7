public class SignRewardsTemplate {

public string key;

public int Number;

public static System.Collections.Generic.List<SignRewardsTemplate> Lis(params object[] keys) {
	Dic();
	 string key = string.Empty;
	 // Each key gets a trailing ":", so Lis("Coin_0") builds "Coin_0:" and matches nothing, while
	 // Lis("Coin_01") builds "Coin_01:" and matches only that entry.
	 foreach(object o in keys) {
		 key += o.ToString() + ":";
	 }
	System.Collections.Generic.List<SignRewardsTemplate> lis = new System.Collections.Generic.List<SignRewardsTemplate>();
	foreach (System.Collections.Generic.KeyValuePair<string, SignRewardsTemplate> pair in SignRewardsTemplate.msData) {
		// Appending ":" to each stored key makes the prefix match stop at segment ends; with no
		// keys the prefix is empty and every entry is returned. Stored keys contain no ":", so two
		// or more keys match nothing.
		if((pair.Key.ToString() + ":").StartsWith(key)) {
			lis.Add(pair.Value);
		}
	}
	return lis;
}
 
 public static System.Collections.Generic.Dictionary<string, SignRewardsTemplate> Dic() {
	if(!SignRewardsTemplate.msIsInit) {
		// The flag is set before filling, so a failure partway leaves the table partly filled and
		// it is never retried.
		SignRewardsTemplate.msIsInit = true;
		SignRewardsTemplate t = null;
				t = new SignRewardsTemplate();
				t.key = "Coin_01";
				    t.Number = 200;
						SignRewardsTemplate.msData.Add(t.key, t);
				t = new SignRewardsTemplate();
				t.key = "Coin_02";
				    t.Number = 350;
						SignRewardsTemplate.msData.Add(t.key, t);
				t = new SignRewardsTemplate();
				t.key = "Coin_03";
				    t.Number = 500;
						SignRewardsTemplate.msData.Add(t.key, t);
				t = new SignRewardsTemplate();
				t.key = "Coin_04";
				    t.Number = 800;
						SignRewardsTemplate.msData.Add(t.key, t);
				t = new SignRewardsTemplate();
				t.key = "Coin_05";
				    t.Number = 1400;
						SignRewardsTemplate.msData.Add(t.key, t);
				t = new SignRewardsTemplate();
				t.key = "Coin_06";
				    t.Number = 2600;
						SignRewardsTemplate.msData.Add(t.key, t);
				t = new SignRewardsTemplate();
				t.key = "Coin_07";
				    t.Number = 5000;
						SignRewardsTemplate.msData.Add(t.key, t);
				t = new SignRewardsTemplate();
				t.key = "Level_01";
				    t.Number = 100;
						SignRewardsTemplate.msData.Add(t.key, t);
				t = new SignRewardsTemplate();
				t.key = "Level_02";
				    t.Number = 400;
						SignRewardsTemplate.msData.Add(t.key, t);
				t = new SignRewardsTemplate();
				t.key = "Level_03";
				    t.Number = 900;
						SignRewardsTemplate.msData.Add(t.key, t);
				t = new SignRewardsTemplate();
				t.key = "Level_04";
				    t.Number = 1600;
						SignRewardsTemplate.msData.Add(t.key, t);
				t = new SignRewardsTemplate();
				t.key = "Level_05";
				    t.Number = 2500;
						SignRewardsTemplate.msData.Add(t.key, t);
		 }
		return msData;
	}

 public static SignRewardsTemplate Tem(params object[] keys) {
	 SignRewardsTemplate.Dic();
	// An empty call throws on keys[0]; several keys join with ":" to form one exact key, e.g.
	// ("Level_01") looks up "Level_01".
	System.Text.StringBuilder sb = new System.Text.StringBuilder(keys[0].ToString());
	if(keys.Length > 1) {
		 for(int i = 1;i<keys.Length;i++) {
		 	sb.Append(":").Append(keys[i].ToString());
		}
	 }
	 SignRewardsTemplate t = null;
	 if(SignRewardsTemplate.msData.TryGetValue(sb.ToString(), out t)) {
		 return t;
	 }
	 // An unknown key yields null rather than throwing.
	 return null;
}

 protected static System.Collections.Generic.Dictionary<string, SignRewardsTemplate> msData = new System.Collections.Generic.Dictionary<string, SignRewardsTemplate>();
	protected static bool msIsInit = false;
}
