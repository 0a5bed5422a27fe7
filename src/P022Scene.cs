using UnityEngine;
using System.Collections.Generic;
using DG.Tweening;


public class P022Scene : PBaseScene
{
	GameObject mPanda;
	P022PandaManager mPandaManager;
	GameEndEffect mGameEnd;
	GameObject mOthers;
	GameObject mToy;
	GameObject mCoinManager;
	int mToyFlowerClickCount = 0;
	GameObject mTips;
	GameObject mToyFlowers;

	/// <summary>
	/// These are looked up by name through "music"+index+"Ps" in ClickToy, so the names set in
	/// InitParticles must stay in step with these fields.
	/// </summary>
	ParticleSystem music1Ps,music2Ps,music3Ps,music4Ps,music5Ps;
	ParticleSystem clickFlowerPs,clickToyPs,sleepPs;

	/// <summary>
	/// These are local coordinates that bound where drifting flowers may head. Keep min below max
	/// on each axis.
	/// </summary>
	public float mRectXmin;//生成矩形的四个界点
	public float mRectXmax;
	public float mRectYmin;
	public float mRectYmax;
	/// <summary>
	/// Units per second used to turn distance into tween time. It must be positive, because zero
	/// gives an infinite duration.
	/// </summary>
	public float snowSpeed;//得到每秒移动的距离
	GameObject fingerTip;
	FingerTip mFingerTip;
	List<GameObject> toyFlowerList;
	protected override PBaseScene.PageNumber GetPageNum ()
	{
		return PBaseScene.PageNumber.P022;
	}
	protected override  void SuperAwake ()
	{
		// Set before the base wakes, which presumably reads it.
		mAdPos = Common.AdsPosition.Bottom;
		base.SuperAwake ();
		Initialize ();
		InitParticles ();

	}
	protected override void SuperStart ()
	{
		base.SuperStart ();
		GameStart ();
	}
	protected override void SuperDestroy ()
	{
		base.SuperDestroy ();
	}
	protected override void OnFinishLoading()
	{
		base.OnFinishLoading ();
	}
	protected void Initialize()
	{
		mPanda = WJUtils.FindGameObjectByName (mCenter, "Panda");
		mPandaManager = mPanda.GetComponent<P022PandaManager> ();
		mGameEnd = mGameEndEffect.GetComponent<GameEndEffect> ();
		mOthers = WJUtils.FindGameObjectByName (mCenter, "Others");
		mToy = WJUtils.FindGameObjectByName (mOthers, "toy");
		mCoinManager = WJUtils.FindGameObjectByName (mCenter, "CoinManager");
		// Every item under Others starts hidden. Each part is shown only when its step begins.
		foreach(Transform item in mOthers.transform)
		{
			item.gameObject.SetActive (false);
		}
		mTips = WJUtils.FindGameObjectByName (mCenter, "Tips");
		mTips.SetActive (false);

		fingerTip = WJUtils.InstantiatePrefab ("UI/Prefab/FingerTip",mCenter);
		mFingerTip = fingerTip.GetComponent<FingerTip> ();
		mToyFlowers = WJUtils.FindGameObjectByName (mOthers, "toy_flowers");
		toyFlowerList = new List<GameObject> ();
		for(int i=0;i<mToyFlowers.transform.childCount;i++)
		{
			toyFlowerList.Add (mToyFlowers.transform.GetChild(i).gameObject);
		}
	}
	protected void InitParticles()
	{
		music1Ps = Common.ShowParticles("Particles/p022/music_1", mToy, -1);
		music1Ps.name = "music1Ps";
		music2Ps = Common.ShowParticles("Particles/p022/music_2", mToy, -1);
		music2Ps.name = "music2Ps";
		music3Ps = Common.ShowParticles("Particles/p022/music_3", mToy, -1);
		music3Ps.name = "music3Ps";
		music4Ps = Common.ShowParticles("Particles/p022/music_4", mToy, -1);
		music4Ps.name = "music4Ps";
		music5Ps = Common.ShowParticles("Particles/p022/music_5", mToy, -1);
		music5Ps.name = "music5Ps";
		clickToyPs = Common.ShowParticles ("Particles/p022/star_click_toy", mToy, -1);
		sleepPs = WJUtils.FindComponent<ParticleSystem> (mPanda, "zzz");
	}
	protected void GameStart()
	{
		mTips.SetActive (true);
		mPandaManager.PandaGameStart ();

		GameObject mArrowTip = WJUtils.FindGameObjectByName (mTips, "ArrowTip");
		Vector3 originScale = mArrowTip.transform.localScale;
		mArrowTip.transform.localScale = Vector3.zero;
		mArrowTip.transform.DOScale (originScale,0.5f).OnComplete(() => {
			mArrowTip.transform.DOLocalMove (mArrowTip.transform.localPosition + new Vector3 (10, 10), 1).SetLoops (-1, LoopType.Yoyo);
		});

		Common.PlaySoundEffect ("P022:baby_cry");
		Common.PlaySoundEffect ("P022:vo-girl-turn-it-on");


		fingerTip.transform.localPosition = mToy.transform.localPosition + new Vector3 (0, 50);
		FingerTip.Generate (fingerTip, "HandClick", false, 3, false);
		mFingerTip.EnableTip = true;
		mToy.SetActive (true);
		WJUtils.FindGameObjectByName (mOthers, "Bed").SetActive (true);
		if(mToy.GetComponent<UIButton>() != null)
		{
			// An existing button is dropped so the click handler is attached only once.
			Destroy (mToy.GetComponent<UIButton> ());
		}
		// The collider is sized to the texture so the whole toy image takes taps.
		mToy.AddComponent<BoxCollider>().size = mToy.GetComponent<UITexture> ().localSize;
		UIButton mToyButton =  mToy.AddComponent<UIButton> ();
		mToyButton.onClick.Add (new EventDelegate (() => {
			mFingerTip.EnableTip = false;
			mArrowTip.transform.DOScale (Vector3.zero,0.5f).SetEase(Ease.InBack).OnComplete(()=>{
				mArrowTip.SetActive(false);
			});
			clickToyPs.Play ();
			if(!Common.IsPlaySoundEffect("P022:click_button_switch"))
			{
				Common.PlaySoundEffect ("P022:click_button_switch");
			}
			// A Destroy call takes effect only at frame end. Clearing onClick as well stops a
			// second tap in the same frame from running this handler again.
			Destroy (mToy.GetComponent<UIButton> ());
			mToy.GetComponent<UIButton> ().onClick.Clear ();
			// After the 0.8s pulse the sleep sequence starts. The button is rebuilt there with a
			// handler that only shakes the X mark.
			mToy.transform.DOScale (mToy.transform.localScale * 1.05f, 0.4f).SetLoops (2, LoopType.Yoyo).OnComplete (PandaFeelSleepy);
		}));
	}

	protected void PandaFeelSleepy()
	{
		GameObject mXMark = WJUtils.FindGameObjectByName (mOthers, "XMark");
		mPandaManager.PandaSleep ();
		if(mToy.GetComponent<UIButton>() != null)
		{
			Destroy (mToy.GetComponent<UIButton> ());
		}
		UIButton mToyButton =  mToy.AddComponent<UIButton> ();
		// During the first 4s of sleep, a tap only plays feedback (a switch click and an X mark
		// shake), not music.
		mToyButton.onClick.Add (new EventDelegate (() => {
			if(!Common.IsPlaySoundEffect("P022:click_button_switch"))
			{
				Common.PlaySoundEffect ("P022:click_button_switch");
			}
			if(!mXMark.activeSelf)
			{
				mXMark.SetActive (true);
			}
			// The running shake is killed and the scale reset, so rapid taps restart the shake
			// cleanly instead of compounding it.
			mXMark.transform.DOKill();
			mXMark.transform.localScale = Vector3.one;
			mXMark.transform.DOShakeScale (0.5f, 1, 10, 90, true).OnComplete (()=> {
				mXMark.SetActive(false);
			});
		}));
		Invoke ("ClickToy", 4.0f);
	}
	protected void ClickToy()
	{
		// The loop never ends, so this OnComplete never fires. The pulse goes on until ToyUp moves
		// the toy away.
		mToy.transform.DOScale (mToy.transform.localScale * 1.05f, 1.0f).SetLoops (-1, LoopType.Yoyo).OnComplete (PandaFeelSleepy);;
		if(mToy.GetComponent<UIButton>() != null)
		{
			Destroy (mToy.GetComponent<UIButton> ());
		}
		UIButton mToyButton =  mToy.AddComponent<UIButton> ();
		mToyButton.onClick.Add (new EventDelegate (() => {
			//music suiji
			int index = Random.Range(1,6);
			string musicPs = "music"+index + "Ps";

			ParticleSystem m = WJUtils.FindGameObjectByName(mToy, musicPs).GetComponent<ParticleSystem>();
			m.Play();
			if(!Common.IsPlaySoundEffect("P022:click_button_switch"))
			{
				Common.PlaySoundEffect ("P022:click_button_switch");
			}
		}));
		// Music taps are open for 7s, then the toy flies off. The whole toy phase is 4s + 7s after
		// the first tap.
		Invoke ("ToyUp", 7f);
	}
	protected void ToyUp()
	{
		music1Ps.Stop ();
		music2Ps.Stop ();
		music3Ps.Stop ();
		music4Ps.Stop ();
		music5Ps.Stop ();
		Common.StopSoundEffect ("P022:sleepsong");
		Common.PlaySoundEffect ("P022:boom");
		// Rising 400 units over 0.5s moves the toy off-screen, and only then do the flowers
		// appear.
		mToy.transform.DOLocalMoveY(mToy.transform.localPosition.y+400,0.5f).OnComplete(()=>{
			mToy.SetActive(false);
			ToyFlowers();
		});
	}
	protected void ToyFlowers()
	{
		mToyFlowers.SetActive (true);
		mFingerTip.EnableTip = true;
		// The finger tip is checked every second, and moves only when it is idle.
		InvokeRepeating ("FingerTipRandom", 0, 1);
		foreach(Transform item in mToyFlowers.transform)
		{
			ToyFlowerIn (item.gameObject);
			// The hit area sits on a child so it does not rotate with the inner "ToyFlower" image.
			// It is a fixed 64x64.
			UIButton mToyFlowerButton = NGUITools.AddChild (item.gameObject).AddComponent<UIButton> ();
			mToyFlowerButton.name = "Button";
			mToyFlowerButton.gameObject.AddComponent<BoxCollider>().size = new Vector3(64,64);
			mToyFlowerButton.onClick.Add (new EventDelegate (()=>{
				mFingerTip.EnableTip = false;
				// Turning the tip off then on restarts the hint after each tap.
				mFingerTip.EnableTip = true;
				ParticleSystem mClickFlowerPs = Common.ShowParticles ("Particles/p022/star_click_flower", mOthers, -1);
				mClickFlowerPs.transform.localPosition = item.localPosition;
				mClickFlowerPs.Play ();
				Common.PlaySoundEffect ("P022:click_ding");
				mToyFlowerClickCount++;
				item.gameObject.SetActive (false);
				toyFlowerList.Remove (item.gameObject);
				CreateGold (item.transform.localPosition);
				// The game ends once taps reach the child count. Each flower hides on its tap, so
				// each counts once.
				if(mToyFlowerClickCount >= mToyFlowers.transform.childCount)
				{
					mFingerTip.EnableTip = false;
					Invoke ("GameEnd", 0.5f);
				}
			}));
		}
	}

	protected void GameEnd()
	{
		// The repeating tip relocation is stopped before hiding the tip, or it would keep
		// reparenting it.
		CancelInvoke ("FingerTipRandom");
		mFingerTip.EnableTip = false;
		fingerTip.SetActive (false);
		sleepPs.Play ();
		Common.PlaySoundEffect ("P022:baby_hannnnn");
		Common.PlaySoundEffect ("P022:vo-girl-good-job-lu-is-sleeping");
		mPandaManager.PandaGameEnd ();
		mGameEndEffect.SetActive (true);
		mGameEnd.LightEffect ();
		// The stone effect travels from the top anchor to 200 units below the centre over 1s.
		mGameEnd.StoneEffect (mTop.transform.localPosition, mCenter.transform.localPosition-new Vector3(0,200,0), 1.0f);

	}

	protected void CreateGold(Vector3 startPos)
	{
		// Each collected flower releases 10 coins from its own position.
		mGameEnd.CreateGold (mCoinManager, startPos, 10);
	}


	protected void ToyFlowerIn(GameObject toyFlower)
	{
		toyFlower.transform.localScale = Vector3.one * 0.5f;
		toyFlower.transform.DOScale (Vector3.one, 0.3f).SetEase(Ease.OutBack).OnComplete(()=>{
			ToyFlowerMove(toyFlower);
		});
	}
	protected Vector2 GetRandomPos()
	{
		Vector2 pos;
		float x = Random.Range(mRectXmin, mRectXmax);
		float y = Random.Range(mRectYmin, mRectYmax);
		pos = new Vector2(x, y);
		return pos;
	}


	protected  Vector3 GetRandomAngle()
	{
		Vector3 angle;
		// The upper bound is exclusive for ints, giving 0 to 360 degrees.
		int eulerAnglesZ = Random.Range(0, 361);
		angle = new Vector3(0, 0, eulerAnglesZ);
		return angle;
	}

	protected void ToyFlowerMove(GameObject toyFlower)
	{
		Vector2 randomPos = GetRandomPos ();
		Debug.Log ("randomPos =============== "+randomPos);
		Vector2 currentPos = toyFlower.transform.localPosition;
		// This is the actual distance, not a squared one. For example, 300 units at snowSpeed 150
		// takes 2s.
		float sqr = (randomPos- currentPos).magnitude;//得到两点之间的距离
		float time = sqr/snowSpeed;//根据距离和速度得到移动需要的时间
		// Four times in five the flower also turns while moving. Otherwise it keeps its angle.
		if (WJUtils.RandomInt (5) < 4) {
			Vector3 angle = GetRandomAngle () * -1;
			WJUtils.FindGameObjectByName (toyFlower, "ToyFlower").transform.DOLocalRotate (angle, time, RotateMode.Fast);
		}
		// Each move starts the next on completion, so flowers drift without end. Hidden flowers
		// keep tweening too.
		toyFlower.transform.DOLocalMove (randomPos, time).OnComplete(()=>{
			ToyFlowerMove(toyFlower);
		});
	}
	protected void FingerTipRandom()
	{
		if (mFingerTip.IsTipRunning)
			return;
		if (toyFlowerList.Count == 0)
			return;
		int random = WJUtils.RandomInt (toyFlowerList.Count);
		// The tip is reparented and reset to the flower's origin and unit scale, so it rides along
		// with the moving flower.
		fingerTip.transform.parent = toyFlowerList[random].transform;
		fingerTip.transform.localPosition = Vector3.zero;
		fingerTip.transform.localScale = Vector3.one;
	}
}
