using UnityEngine;

/// <summary>
/// Persists progress in PlayerPrefs. Flags default to "first time" (1) until the matching Disenable
/// method stores 0.
/// </summary>
public class GameProgressDate : Singleton<GameProgressDate> {
	//	第一次进主界面
	public bool IsFirstRunMainScene() {
		// Setters without PlayerPrefs.Save rely on Unity's save at normal quit. A crash before
		// then loses the change.
		return PlayerPrefs.GetInt("IsFirstRunMainScene", 1) == 1;
	}
	public void DisenableFirstRunMainScene() {
		PlayerPrefs.SetInt("IsFirstRunMainScene", 0);
	}
	
	//	第一次进小游戏
	public bool IsFirstRunMiniGame() {
		return PlayerPrefs.GetInt("IsFirstRunMiniGame", 1) == 1;
	}
	public void DisenableFirstRunMiniGame() {
		PlayerPrefs.SetInt("IsFirstRunMiniGame", 0);
	}

	//	第一次进Achieve
	public bool IsFirstRunAchieveScene() {
		return PlayerPrefs.GetInt("IsFirstAchieveScene", 1) == 1;
	}
	public void DisenableFirstRunAchieceScene() {
		PlayerPrefs.SetInt("IsFirstAchieveScene", 0);
	}

	/**
	 * 	完成游戏的次数
	 */	
	public bool IsCompleteFirstGame() {
		// These match exactly, so they are true only after the first or second completion, not at
		// later counts.
		return (PlayerPrefs.GetInt("CompleteGameTimes", 0) == 1);
	}
	public bool IsCompleteSecondGame() {
		return (PlayerPrefs.GetInt("CompleteGameTimes", 0) == 2);
	}
	public void AddCompleteGameTimes() {
		int times = PlayerPrefs.GetInt("CompleteGameTimes", 0);
		PlayerPrefs.SetInt("CompleteGameTimes", times + 1);
		PlayerPrefs.Save();
	}

	/**
	 * 	第一次游戏开始
	 */	
	public bool IsFirstLanuchGame() {
		return PlayerPrefs.GetInt("IsFirstLanuchGame", 1) == 1;
	}
	public void DisenableFirstLanuchGame() {
		PlayerPrefs.SetInt("IsFirstLanuchGame", 0);
	}

	/**
	 * 	从Home界面，点击Play进入到场景607的时候
	 */
	public bool IsClickPlayRunMainScene() {
		return PlayerPrefs.GetInt("IsClickPlayRunMainScene", 0) == 1;
	}
	public void ClickPlayRunMainScene() {
		PlayerPrefs.SetInt("IsClickPlayRunMainScene", 1);
	}
	public void DisenableClickPlayRunMainScene() {
		PlayerPrefs.SetInt("IsClickPlayRunMainScene", 0);
	}

	public string GetTextureFilePath() {
		return "UI/SceneTexture";
	}

	/**
	 * 	Coins
	 */
	public int GetCoins() {
		return PlayerPrefs.GetInt("CollectCoins", 0);
	}
	public void SaveCoins(int value) {
		PlayerPrefs.SetInt("CollectCoins", value);
		PlayerPrefs.Save();
	}
	public void ChangeCoins(int changeValue) {
		// No bounds check. A negative changeValue can take coins below zero.
		int coins = GetCoins() + changeValue;
		SaveCoins(coins);
	}

	public bool IsPurchasedByCoin(string key) {
		if (PlayerPrefs.GetInt("PurchasedByCoin_" + key, 0) > 0) {
			return true;
		}
		return false;
	}
	
	public void PurchasedByCoin(string key) {
		PlayerPrefs.SetInt("PurchasedByCoin_" + key, 1);
		PlayerPrefs.Save();
	}

	/**
	 * 	Sign System
	 */
	//	第一次进签到界面
	public bool IsRunnedSignSceneToday() {
		return PlayerPrefs.GetInt("IsFirstRunSignSceneToday", 0) == 1;
	}
	public void RunSignSceneToday() {
		PlayerPrefs.SetInt("IsFirstRunSignSceneToday", 1);
	}
	public void DisenableRunSignSceneToday() {
		PlayerPrefs.SetInt("IsFirstRunSignSceneToday", 0);
	}
	//	获取签到的时间、次数
	public string GetSignInfo() {
		// Default is a date and count joined by "_", the same shape SaveSignInfo is expected to
		// store.
		return PlayerPrefs.GetString("SignInfo", "1970/1/1_0");
	}
	//	保存签到的时间、次数
	public void SaveSignInfo(string info) {
		PlayerPrefs.SetString("SignInfo", info);
		PlayerPrefs.Save();
	}

	/**
	 * 	人物升级系统
	 *
	 */
	//	经验值
	public int GetExperience() {
		return PlayerPrefs.GetInt("Exp", 0);
	}
	public void SaveExperience(int value) {
		PlayerPrefs.SetInt("Exp", value);
		PlayerPrefs.Save();
	}
	public void ChangeExperience(int value) {
		int exp = GetExperience() + value;
		SaveExperience(exp);
	}
	//	等级
	public int GetLevel() {
		return PlayerPrefs.GetInt("Level", 0);
	}
	public void SaveLevel(int value) {
		PlayerPrefs.SetInt("Level", value);
		PlayerPrefs.Save();
	}
	public void ChangeLevel(int value) {
		int level = GetLevel() + value;
		SaveLevel(level);
	}


	/**
	 * 	环境系统
	 */
	//  人物衣服
	public string GetDress(string dressType) {
		// dressType is used directly as the key, so it must not collide with any other key in this
		// class, such as "Exp" or "Level".
		return PlayerPrefs.GetString(dressType, string.Empty);
	}
	//	人物衣服
	public void SetDress(string dressType, string dressKey) {
		PlayerPrefs.SetString(dressType, dressKey);
		PlayerPrefs.Save();
	}
	//	刮头毛
	public bool IsShaverHair(string hairName) {
		return (PlayerPrefs.GetInt(hairName + "IsShaverHair", 0) == 1);
	}
	public void DefaultShaverHair(string hairName) {
		PlayerPrefs.SetInt(hairName + "IsShaverHair", 0);
	}
	public void ChangeShaverHair(string hairName) {
		PlayerPrefs.SetInt(hairName + "IsShaverHair", 1);
	}
	public int GetIsChangedHair() {
		return PlayerPrefs.GetInt("IsChangedHair", 0);
	}
	public void SetIsChangedHair() {
		PlayerPrefs.SetInt("IsChangedHair", 1);
	}

	//	毛发角度
	public string GetHairAngle (string hairName) {
		return PlayerPrefs.GetString(hairName + "Angle", "(0,0,0)");
	}
	public void SetHairAngle(string hairName, string hairAngle) {
		PlayerPrefs.SetString(hairName + "Angle", hairAngle);
		PlayerPrefs.Save();
	}
	//	毛发位置
	public string GetHairPosition(string hairName) {
		return PlayerPrefs.GetString(hairName + "Pos", "(0,0,0)");
	}
	public void SetHairPosition(string hairName, string hairPosition) {
		PlayerPrefs.SetString(hairName + "Pos", hairPosition);
		PlayerPrefs.Save();
	}
	public string GetHairMeshVertices(string hairName) {
		// Defaults describe a unit quad centred on the origin: four "/"-separated vertices, UVs
		// (0,0)-(1,1), and two triangles 0-1-2 and 0-2-3 joined by "_".
		string path = "(-0.5,-0.5,0)/(-0.5,0.5,0)/(0.5,0.5,0)/(0.5,-0.5,0)";
		return PlayerPrefs.GetString(hairName + "Vertices", path);
	}
	public void SetHairMeshVertices(string hairName, string hairMeshVertices) {
		PlayerPrefs.SetString(hairName + "Vertices", hairMeshVertices);
		PlayerPrefs.Save();
	}

	public string GetHairMeshuv(string hairName) {
		string path = "(0,0)/(0,1)/(1,1)/(1,0)";
		return PlayerPrefs.GetString(hairName + "UV", path);
	}
	public void SetHairMeshuv(string hairName, string hairMeshuv) {
		PlayerPrefs.SetString(hairName + "UV", hairMeshuv);
		PlayerPrefs.Save();
	}

	public string GetHairMeshTriangles(string hairName) {
		string path = "0_1_2_0_2_3";
		return PlayerPrefs.GetString(hairName + "Triangles", path);
	}
	public void SetHairMeshTriangles(string hairName, string hairMeshStriangles) {
		PlayerPrefs.SetString(hairName + "Triangles", hairMeshStriangles);
		PlayerPrefs.Save();
	}

	//	Achievements
	public bool IsAchieve(string achieveName) {
		// Achievement names are raw keys, and achieveName+"Pos" stores the award position in the
		// same "(x,y,z)" form.
		return PlayerPrefs.GetInt(achieveName, 0) == 1;
	}
	public void AchievedAward(string achieveName) {
		PlayerPrefs.SetInt(achieveName, 1);
		PlayerPrefs.Save();
	}
	public string GetAwardPostion(string achieveName) {
		return PlayerPrefs.GetString(achieveName + "Pos", "(0,0,0)");
	}
	public void SetAwardPosition(string achieveName, string awardPosition) {
		PlayerPrefs.SetString(achieveName + "Pos", awardPosition);
		PlayerPrefs.Save();
	}
}
