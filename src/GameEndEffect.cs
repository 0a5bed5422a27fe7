using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

/// <summary>
/// End-of-level reward controller. Awake hides every child, so each effect (light, falling stars,
/// stone) must be started explicitly by its public method.
/// </summary>
public class GameEndEffect : MonoBehaviour {
	protected PBaseScene mPBase;
	protected GameObject mStarDown;
	protected GameObject mLight;
	protected GameObject mStone;
	public GameObject mScreenTop;
	public GameObject goldBox;
	private GameObject mNextButton;
	private GameObject mToiletButton;

	private int goldCount;
	private int clickCount;
	private int lastExprience;

	public delegate void GameValueChange(int changeValue);

	public event GameValueChange UpdateCoins;
	public event GameValueChange UpdateExp;

	private ParticleSystem starPs1;
	private ParticleSystem starPs2;
	private ParticleSystem starPs3;
	private List<GameObject> starList = new List<GameObject>();

	private GameObject fingerTipStone;
	private bool isFinishImmediately = true;

	private void Awake() {
		starList.Clear();

		// Awake requires objects named "PBase", "UI Root/Screen_Top" and a "StarDown" child to
		// exist; if any is missing, this line or a later one throws.
		mPBase = GameObject.Find("PBase").GetComponent<PBaseScene>();
		mStarDown = WJUtils.FindGameObjectByName(gameObject, "StarDown");
		mLight = WJUtils.FindGameObjectByName(gameObject, "Light");
		mStone = WJUtils.FindGameObjectByName(gameObject, "Stone");
		fingerTipStone = WJUtils.FindGameObjectByName(gameObject, "FingerTipStone");

		mScreenTop = GameObject.Find("UI Root/Screen_Top");
		goldBox = WJUtils.FindGameObjectByName(mScreenTop, "GoldBox");

		goldCount = Singleton<GameProgressDate>.Instance.GetCoins();

		foreach (Transform child in transform) {
			child.gameObject.SetActive(false);
		}

		lastExprience = Singleton<GameProgressDate>.Instance.GetExperience();

		// starList holds the stars not yet tapped. The hint logic picks only from this list, so
		// taps remove entries from it.
		foreach (Transform child in mStarDown.transform) {
			starList.Add(child.gameObject);
		}
		
		InitParticles();
	}

	/// <summary>
	/// Three separate systems are created so that each of the three star taps can play its own
	/// burst. The names StarPs1..3 are looked up by tap count.
	/// </summary>
	protected void InitParticles() {
		starPs1 = Common.ShowParticles("Particles/Common/click_finalStar", gameObject, -1, false);
		starPs1.name = "StarPs1";
		starPs2 = Common.ShowParticles("Particles/Common/click_finalStar", gameObject, -1, false);
		starPs2.name = "StarPs2";
		starPs3 = Common.ShowParticles("Particles/Common/click_finalStar", gameObject, -1, false);
		starPs3.name = "StarPs3";
	}

	public void LightEffect() {
		mLight.SetActive(true);
		// Skips the sound while it is already playing, so chained effects do not stack the same
		// organ sound.
		if (!Common.IsPlaySoundEffect("Common:complete_organ")) {
			Common.PlaySoundEffect("Common:complete_organ");
		}
	}

	public delegate void StarDownCompelet();
	public void StarDownEffect(Vector3 startPos, Vector3 endPos, float duration = 1f, bool isFinishImme = true, StarDownCompelet callBack = null) {
		if (!Common.IsPlaySoundEffect("Common:complete_organ")) {
			Common.PlaySoundEffect("Common:complete_organ");
		}

		// Decides what happens after the third star: go home at once (true) or show the Next
		// button (false).
		isFinishImmediately = isFinishImme;

		mStarDown.SetActive(true);
		mStarDown.transform.localPosition = startPos;
		mStarDown.transform.DOLocalMove(endPos, duration).SetEase(Ease.OutBack).OnComplete(delegate() {
			if (callBack != null) {
				callBack();
			}

			OnCompeletedStarDown();
		});
	}

	protected void OnCompeletedStarDown() {
		// Repeats every 5 seconds from now; it is cancelled only once three stars have been
		// tapped.
		InvokeRepeating("RandomFingerTip", 0, 5);

		for (int i = 0; i < mStarDown.transform.childCount; i++) {
			// Adds a UIButton only when one is missing, so a prefab that already has a button
			// keeps its settings.
			if (mStarDown.transform.GetChild(i).GetComponent<UIButton>() == null) {
				mStarDown.transform.GetChild(i).gameObject.AddComponent<UIButton>();
			}
			StarRandomJump(i);
			
			var button = mStarDown.transform.GetChild(i).GetComponent<UIButton>();
			// Adds a listener without clearing earlier ones. Running this method a second time
			// would run each tap handler twice.
			button.onClick.Add(new EventDelegate(delegate() {
				starList.Remove(button.gameObject);

				Common.PlaySoundEffect("Common:click_ding");

				button.gameObject.SetActive(false);
				CreateGold(WJUtils.FindGameObjectByName(GameObject.Find("UI Root/Screen_Center"), "CoinManager"), button.transform.localPosition + mStarDown.transform.localPosition);
				clickCount++;
				
				// clickCount runs 1..3 here, matching StarPs1..3. A fourth tap would find no
				// "StarPs4" and ps would be null.
				var ps = WJUtils.FindComponent<ParticleSystem>(gameObject, "StarPs" + clickCount);
				ps.transform.localPosition = button.transform.localPosition + mStarDown.transform.localPosition;
				ps.Play();

				// Assumes exactly three stars. With more children, the end triggers on the third
				// tap. With fewer, it never triggers.
				if (clickCount >= 3) {
					CancelInvoke("RandomFingerTip");

					if (isFinishImmediately) {
						PlayerLevel.Instance.IsPopLevelUp = false;
						GoToHome();
					}
					else {
						InitNextButton();
					}
				}
			}));
		}
	}

	protected void StarRandomJump(int index) {
		// Integer Range excludes the max, so the delay is 0, 1 or 2 seconds.
		int delay = Random.Range(0, 3);
		Transform star = mStarDown.transform.GetChild(index);
		Vector3 originPos = star.localPosition;

		// Kills running tweens first, so a restart does not stack moves and drift the star away
		// from originPos.
		star.DOKill();
		star.DOLocalMove(originPos + new Vector3(0, 100, 0), 1).SetDelay(delay).OnComplete(delegate() {
			// Recursion through OnComplete loops the bob forever, 1s up and 1s down, until the
			// tween is killed.
			star.DOLocalMove(originPos, 1).OnComplete(delegate() {
				StarRandomJump(index);
			});
		});
	}

	protected void RandomFingerTip() {
		Debug.Log("starList.Count ============= " + starList.Count);
		if (starList.Count == 0) {
			return;
		}

		bool hasRunning = false;
		for (int i = 0; i < starList.Count; i++) {
			// Expects each star's first child to carry a FingerTip; a star without one throws
			// here.
			if (starList[i].transform.GetChild(0).GetComponent<FingerTip>().IsTipRunning) {
				hasRunning = true;
				break;
			}
		}
		int index = Random.Range(0, starList.Count);
		// Shows a new hand hint only when no hint is running, and disables the others so only one
		// star is hinted at a time.
		if (!hasRunning) {
			for (int i = 0; i < starList.Count; i++) {
				starList[i].transform.GetChild(0).GetComponent<FingerTip>().EnableTip = false;
			}
			FingerTip.Generate(starList[index].transform.GetChild(0).gameObject, "HandClick", false, 3);
			starList[index].transform.GetChild(0).GetComponent<FingerTip>().EnableTip = true;
		}
	}

	public void StoneEffect(Vector3 startPos, Vector3 endPos, float duration = 1f) {
		if (!Common.IsPlaySoundEffect("Common:complete_organ")) {
			Common.PlaySoundEffect("Common:complete_organ");
		}

		mStone.SetActive(true);
		mStone.transform.localPosition = startPos;
		mStone.transform.DOLocalMove(endPos, duration).SetEase(Ease.OutBack, 3).OnComplete(delegate() {
			FingerTip.Generate(fingerTipStone, "HandClick", false, 3);
			fingerTipStone.SetActive(true);
			fingerTipStone.transform.position = mStone.transform.position;
			fingerTipStone.GetComponent<FingerTip>().EnableTip = true;

			OnCompeletedStone();
		});
	}

	private void OnCompeletedStone() {
		var button = mStone.GetComponent<UIButton>();
		// A collider is added on every call. The 192x248 size is in the stone's local units, so it
		// gives NGUI a hit area for the tap.
		BoxCollider collider = mStone.AddComponent<BoxCollider>();
		collider.size = new Vector3(192f, 248f);
		if (button == null) {
			button = mStone.AddComponent<UIButton>();
		}
		button.onClick.Add(new EventDelegate(delegate() {
			fingerTipStone.GetComponent<FingerTip>().EnableTip = false;
			Common.PlaySoundEffect("Common:diamond");
			var ps = WJUtils.FindComponent<ParticleSystem>(gameObject, "click_diamond");
			ps.gameObject.SetActive(true);
			ps.transform.localPosition = mStone.transform.localPosition;
			ps.Play();

			// The 0.5s delay lets the diamond particles play before the scene changes.
			Invoke("GoToHome", 0.5f);
			mStone.SetActive(false);
		}));
	}

	public delegate void GameOverCallBack();

	public delegate void CreateGoldComplete();
	public void CreateGold(GameObject parent, Vector3 startPos, int coinPrice = 10, CreateGoldComplete callback = null) {
		Debug.Log("<color=yellow>获得金币</color>");
		GameObject gold = WJUtils.FindGameObjectByName(parent, "Gold");
		// Reuses an idle "Gold" child. If none exists, or the existing one is still flying, a new
		// one is instantiated so taps in quick succession each get their own coin.
		if (gold == null || gold.activeSelf) {
			string goldPath = "UI/Prefab/GoldPrefab";
			gold = NGUITools.AddChild(parent, Resources.Load(goldPath) as GameObject);
			gold.name = "Gold";
		}

		Common.PlaySoundEffect("Effect:particle_coreect_1");

		gold.SetActive(true);
		gold.transform.localPosition = startPos;
		gold.transform.localScale = Vector3.one;
		Debug.Log("startPos ============= " + startPos);

		GameObject goldIcon = WJUtils.FindGameObjectByName(goldBox, "Gold");
		// Target is the gold icon inside GoldBox, offset by Screen_Top's y so the coin lands on
		// the top bar.
		var targetPos = new Vector3(goldBox.transform.localPosition.x + goldIcon.transform.localPosition.x, mScreenTop.transform.localPosition.y + goldBox.transform.localPosition.y, 0);
		// SetUpdate(true) runs on unscaled time, so the coin still flies when timeScale is 0.
		// Coins are only credited when the flight completes.
		gold.transform.DOLocalMove(targetPos, 0.5f).SetDelay(0.1f).SetEase(Ease.InOutQuad).SetUpdate(true).OnComplete(delegate() {

			gold.SetActive(false);
			Singleton<GameProgressDate>.Instance.ChangeCoins(coinPrice);
			Common.PlaySoundEffect("Common:coin_get");
			if (callback != null) {
				callback();
			}
		});
		Debug.Log("endPos ============= " + targetPos);

		//创建经验
		if (coinPrice == 10) {
			CreateExperience();
		}
	}

	public void CreateExperience(int exp = 10) {
		Singleton<GameProgressDate>.Instance.ChangeExperience(exp);
	}

	protected void InitNextButton() {
		// Destroys any earlier button so repeated calls leave one instance.
		if (mNextButton != null) {
			Destroy(mNextButton);
		}

		string buttonPath = "UI/Prefab/NextButton";
		mNextButton = WJUtils.InstantiatePrefab(buttonPath, GameObject.Find("UI Root/Screen_BottomRight"));
		mNextButton.name = "NextButton";
		mNextButton.SetActive(true);

		GameObject nextButton = WJUtils.FindGameObjectByName(mNextButton, "NextButton");
		UIButton button = nextButton.GetComponent<UIButton>();
		button.onClick.Add(new EventDelegate(delegate() {
			GoToHome();
		}));
	}

	public void InitToiletButton() {
		if (mToiletButton != null) {
			Destroy(mToiletButton);
		}

		string buttonPath = "UI/Prefab/ToiletButton";
		mToiletButton = WJUtils.InstantiatePrefab(buttonPath, GameObject.Find("UI Root/Screen_Center"));
		mToiletButton.GetComponent<TweenScale>().enabled = false;
		mToiletButton.name = "ToiletButton";
		mToiletButton.SetActive(true);
		var clickPs = WJUtils.FindComponent<ParticleSystem>(mToiletButton, "star_click_button");
		
		// Keeps the prefab's authored scale as the bounce target before collapsing to zero.
		// TweenScale stays disabled until the bounce ends so the two animations do not fight.
		Vector3 targetPos = mToiletButton.transform.localScale;
		mToiletButton.transform.localScale = Vector3.zero;
		mToiletButton.transform.DOScale(targetPos, 1.0f).SetEase(Ease.OutBounce).OnComplete(delegate() {
			mToiletButton.GetComponent<TweenScale>().enabled = true;
		});
		
		UIButton button = mToiletButton.GetComponent<UIButton>();
		button.onClick.Add(new EventDelegate(delegate() {
			clickPs.Play();
			Singleton<GameProgressDate>.Instance.AddCompleteGameTimes();
			LoadingScene.GotoScene("P023", "LoadingScene", 1.0f);
		}));
	}

	/// <summary>
	/// Counts a completed game on every exit path here. InitToiletButton's handler also counts one,
	/// so each route increments once.
	/// </summary>
	protected void GoToHome() {
		Common.PlaySoundEffect("Common:button");
		Singleton<GameProgressDate>.Instance.AddCompleteGameTimes();
		LoadingScene.GotoScene("P051", "LoadingScene", 1.0f);
		Debug.LogFormat("<color=yellow>Quit This Scene</color>");
	}
}
