using UnityEngine;
using System;
using DG.Tweening;

/// <summary>
/// Scene flow: cry, drag the guitar, band show with tappable notes for 17 s, then the end effect
/// and a return to the menu.
/// </summary>
public class P020Scene : PBaseScene
{
	private GameObject mPanel;

	private GameObject mPanda;

	private P020PandaManager mPandaManager;

	private GameEndEffect mGameEnd;

	private GameObject mOthers;

	private GameObject mBackground;

	private GameObject mBed;

	private GameObject mMusicNoteManager;

	private UIAtlas mSceneUIAtlas;

	private GameObject mSkeletonAnimation;

	private GameObject mCoinManager;

	private Vector3 mPandaOriginPosition, mPandaOriginScale;

	private Vector3 mBedOriginPosition, mBedOriginScale;

	private ParticleSystem starButtonPs;

	private GameObject fingerTip;

	private FingerTip mFingerTip;

	#region implemented abstract members of PScreen

	protected override PageNumber GetPageNum ()
	{
		return PageNumber.P020;
	}

	protected override void SuperAwake ()
	{
		// Set before base.SuperAwake so the base setup sees the ad position.
		this.mAdPos = Common.AdsPosition.Bottom;
		base.SuperAwake ();
		this.Initialize ();
		this.InitParticles ();
	}

	protected override void SuperStart ()
	{
		base.SuperStart ();
		this.GameStart ();
	}

	protected override void SuperDestroy ()
	{
		base.SuperDestroy ();
	}

	protected override void OnFinishLoading ()
	{
		base.OnFinishLoading ();
	}

	#endregion


	protected void Initialize ()
	{
		this.mPanel = this.mCenter.FindGameObjectByName ("Panel");
		this.mPanda = this.mPanel.FindGameObjectByName ("Panda");
		this.mPandaManager = mPanda.GetComponent<P020PandaManager> ();
		this.mGameEnd = this.mGameEndEffect.GetComponent<GameEndEffect> ();
		this.mOthers = this.mCenter.FindGameObjectByName ("Others");
		this.mCoinManager = this.mCenter.FindGameObjectByName ("CoinManager");
		this.mBackground = this.mCenter.FindGameObjectByName ("Background");
		this.mBed = this.mPanel.FindGameObjectByName ("Bed");
		this.mMusicNoteManager = this.mOthers.FindGameObjectByName ("MusicNoteManager");
		this.mSceneUIAtlas = Resources.Load<UIAtlas> ("UI/Atlas/SceneUI");
		this.mSkeletonAnimation = this.mOthers.FindGameObjectByName ("SkeletonAnimation");

		// Everything under Others and Background starts hidden; each step below turns on only the
		// pieces it needs.
		foreach (Transform child in this.mOthers.transform) {
			child.gameObject.SetActive (false);
		}

		foreach (Transform child in this.mBackground.transform) {
			child.gameObject.SetActive (false);
		}

		this.mPandaOriginPosition = this.mPanda.transform.localPosition;
		this.mPandaOriginScale = this.mPanda.transform.localScale;
		this.mBedOriginPosition = this.mBed.transform.localPosition;
		this.mBedOriginScale = this.mBed.transform.localScale;

		// A single FingerTip is shared by the whole scene and is reparented onto music notes
		// later.
		this.fingerTip = WJUtils.InstantiatePrefab ("UI/Prefab/FingerTip", this.mCenter);
		this.fingerTip.name = "FingerTip";
		this.mFingerTip = this.fingerTip.GetComponent<FingerTip> ();
	}

	protected void InitParticles ()
	{
		this.starButtonPs = mBottomRight.FindComponent<ParticleSystem> ("star_button");
	}

	protected void GameStart ()
	{
		Common.PlaySoundEffect ("P020:baby_cry");
		this.mPandaManager.PandaGameStart ();
		this.mBackground.FindGameObjectByName ("bg1").SetActive (true);
		this.mBackground.FindGameObjectByName ("BgMask").SetActive (true);
		this.mPanel.FindGameObjectByName ("Bed").SetActive (true);
		GameObject mGuitarShadow = this.mPanel.FindGameObjectByName ("guitar_shadow");
		mGuitarShadow.SetActive (true);
		// Starts fully transparent so the yoyo tween below pulses it between alpha 0 and 0.5 for
		// as long as the guitar waits.
		mGuitarShadow.GetComponent<UITexture> ().color = new Color (1f, 1f, 1f, 0f);
		DOTween.ToAlpha (() => {
			return mGuitarShadow.GetComponent<UITexture> ().color;
		}, x => {
			mGuitarShadow.GetComponent<UITexture> ().color = x;
		}, 0.5f, 1f).SetLoops (-1, LoopType.Yoyo);
		GameObject mGuitar = this.mPanel.FindGameObjectByName ("guitar");
		mGuitar.SetActive (true);
		Vector3 originLocalPos = mGuitar.transform.localPosition;
		// Starts at the right edge's x and slides back to its layout position over 0.5 s; dragging
		// is enabled only after it arrives.
		mGuitar.transform.localPosition = new Vector3 (this.mRight.transform.localPosition.x, originLocalPos.y);
		mGuitar.transform.DOLocalMoveX (originLocalPos.x, 0.5f).OnComplete (() => {
			this.GuitarDrag (mGuitarShadow, mGuitar);
		});
	}

	private void GuitarDrag (GameObject mGuitarShadow, GameObject mGuitar)
	{
		FingerTip.Generate (this.fingerTip, null, true, mGuitar.transform.position,
			this.mPanel.FindGameObjectByName ("guitar_shadow").transform.position, 3f, false);
		this.mFingerTip.EnableTip = true;
		DragObject dragGuitar = mGuitar.AddComponent<DragObject> ();
		// Returning false here leaves the touch to DragObject; only the hint is hidden.
		dragGuitar.OnTouchBegin += delegate (DragObject a) {
			this.mFingerTip.EnableTip = false;
			Common.PlaySoundEffect ("Common:button");
			return false;
		};

		dragGuitar.OnTouchEnd += delegate (DragObject a) {
			// Disabled first so the guitar cannot be grabbed again while it flies to its end
			// position.
			dragGuitar.GetComponent<BoxCollider> ().enabled = false;
			Common.PlaySoundEffect ("P020:guitar");
			GameObject endPos = mOthers.FindGameObjectByName ("guitar_end_pos");
			mGuitar.transform.DOLocalMove (endPos.transform.localPosition, 1f).SetEase (Ease.OutBack).OnComplete (() => {
				CreateGold (this.mPanel.FindGameObjectByName ("guitar_shadow").transform.localPosition);
				mGuitarShadow.SetActive (false);
				// The 1 s delay lets the coins from CreateGold play before the screen changes.
				Invoke ("DelayPlayGuitarShow", 1f);
			});
			DOTween.To (() => {
				// The rotation tween acts on a child that has the same name as the guitar, not on
				// the guitar root.
				return mGuitar.FindGameObjectByName (mGuitar.name).transform.localEulerAngles;
			}, x => {
				mGuitar.FindGameObjectByName (mGuitar.name).transform.localEulerAngles = x;
			}, endPos.transform.localEulerAngles, 1f).SetEase (Ease.OutBack);
			return true;
		};
	}

	private void DelayPlayGuitarShow ()
	{
		this.ChangeScreen (this.PlayGuitarShow);
	}

	protected void PlayGuitarShow ()
	{
		this.mPandaManager.PandaGuitarShowIn ();
		GameObject pandaPos = this.mCenter.FindGameObjectByName ("Panda_RockPos");
		this.mPanda.transform.localPosition = pandaPos.transform.localPosition;
		this.mPanda.transform.localScale = pandaPos.transform.localScale;
		GameObject bedPos = this.mOthers.FindGameObjectByName ("Bed_RockPos");
		this.mBed.transform.localPosition = bedPos.transform.localPosition;
		this.mBed.transform.localScale = bedPos.transform.localScale;

		Common.PlaySoundEffect ("P020:baby_oohhoo");
		this.mPandaManager.PandaGuitarPlayBefore ();
		this.mPanel.FindGameObjectByName ("guitar").SetActive (false);
		this.mBackground.FindGameObjectByName ("bg1").SetActive (false);
		this.mBackground.FindGameObjectByName ("bg2").SetActive (true);
		this.mBackground.FindGameObjectByName ("bg2_DanceLight").SetActive (true);
		this.mBackground.FindGameObjectByName ("BgMask").SetActive (false);
		GameObject lightBg = this.mBackground.FindGameObjectByName ("bg2_light");
		DOTween.To (() => {
			return lightBg.GetComponent<UIWidget> ().alpha;
		}, x => {
			lightBg.GetComponent<UIWidget> ().alpha = x;
		}, 1f, 0f).SetDelay (2f).OnPlay (() => {
			lightBg.SetActive (true);
		});
		this.mPanel.FindGameObjectByName ("guitar_hand").SetActive (true);
		GameObject instrument = this.mPanel.FindGameObjectByName ("Instrument");
		instrument.SetActive (true);
		GameObject drum = this.mOthers.FindGameObjectByName ("drum");
		drum.SetActive (true);
		Vector3 localPos = drum.transform.localPosition;
		// Each band member and piece of gear starts at a screen edge (left, right or bottom) and
		// slides into its layout spot in 0.5 s.
		drum.transform.localPosition = new Vector3 (this.mLeft.transform.localPosition.x, localPos.y);
		drum.transform.DOLocalMoveX (localPos.x, 0.5f);
		GameObject microphone = instrument.FindGameObjectByName ("microphone");
		localPos = microphone.transform.localPosition;
		microphone.transform.localPosition = new Vector3 (localPos.x, this.mBottom.transform.localPosition.y);
		microphone.transform.DOLocalMoveY (localPos.y, 0.5f);
		GameObject amplifier_left = instrument.FindGameObjectByName ("amplifier_left");
		localPos = amplifier_left.transform.localPosition;
		amplifier_left.transform.localPosition = new Vector3 (this.mLeft.transform.localPosition.x, localPos.y);
		amplifier_left.transform.DOLocalMoveX (localPos.x, 0.5f);
		GameObject amplifier_right = instrument.FindGameObjectByName ("amplifier_right");
		localPos = amplifier_right.transform.localPosition;
		amplifier_right.transform.localPosition = new Vector3 (this.mRight.transform.localPosition.x, localPos.y);
		amplifier_right.transform.DOLocalMoveX (localPos.x, 0.5f);
		this.mSkeletonAnimation.SetActive (true);
		GameObject dog = this.mSkeletonAnimation.FindGameObjectByName ("dog");
		localPos = dog.transform.localPosition;
		dog.transform.localPosition = new Vector3 (this.mLeft.transform.localPosition.x, localPos.y);
		dog.transform.DOLocalMoveX (localPos.x, 0.5f);
		GameObject cheetah = this.mSkeletonAnimation.FindGameObjectByName ("cheetah");
		localPos = cheetah.transform.localPosition;
		cheetah.transform.localPosition = new Vector3 (this.mRight.transform.localPosition.x, localPos.y);
		cheetah.transform.DOLocalMoveX (localPos.x, 0.5f);
		GameObject giraffe = this.mSkeletonAnimation.FindGameObjectByName ("giraffe");
		localPos = giraffe.transform.localPosition;
		giraffe.transform.localPosition = new Vector3 (this.mRight.transform.localPosition.x, localPos.y);
		giraffe.transform.DOLocalMoveX (localPos.x, 0.5f);
		this.mOthers.FindGameObjectByName ("MusicNotePos").SetActive (true);
		this.mOthers.FindGameObjectByName ("MusicNoteManager").SetActive (true);
		// A new note every second, starting after 2 s, until GameEnd cancels it.
		InvokeRepeating ("CreateMusicNote", 2f, 1f);

		FingerTip.Generate (this.fingerTip, "HandClick", false, 3f, false);
		this.mFingerTip.EnableTip = true;

		// Every second, tries to park the hint on the newest note.
		this.InvokeRepeating ("FingerTipRandom", 2f, 1f);

		// The show lasts 17 s; DelayGameEnd stops the hint before the screen changes.
		this.Invoke ("DelayGameEnd", 17f);
	}

	protected void DelayGameEnd ()
	{
		this.CancelInvoke ("FingerTipRandom");
		this.mFingerTip.EnableTip = false;
		this.ChangeScreen (this.GameEnd);
	}

	protected void CreateMusicNote ()
	{
		GameObject musicNotePos = this.mOthers.FindGameObjectByName ("MusicNotePos");
		GameObject musicNoteManager = this.mOthers.FindGameObjectByName ("MusicNoteManager");
		// Int overload, so rand is 1 to 5 and picks music_01 to music_05.
		int rand = UnityEngine.Random.Range (1, 6);
		string spriteName = "music_0" + rand;
		GameObject mMusicNote = WJNGUITools.AddButton (musicNoteManager, this.mSceneUIAtlas, spriteName);
		mMusicNote.name = "MusicNote";
		// Chooses one of the first three children of MusicNotePos as the spawn lane.
		int u = WJUtils.RandomInt (3);
		mMusicNote.transform.localPosition = musicNotePos.transform.GetChild (u).transform.localPosition;
		UIButton button = mMusicNote.GetComponent<UIButton> ();
		// Depth 400 keeps the note sprite drawn above the rest of the scene.
		mMusicNote.transform.GetChild (0).GetComponent<UISprite> ().depth = 400;
		// All button state colours are white, so tapping does not tint the note.
		button.hover = new Color (1f, 1f, 1f, 1f);
		button.pressed = new Color (1f, 1f, 1f, 1f);
		button.disabledColor = new Color (1f, 1f, 1f, 1f);
		button.onClick.Add (new EventDelegate (delegate {
			// Toggling off and on restarts the hint.
			mFingerTip.EnableTip = false;
			mFingerTip.EnableTip = true;
			// If the hint is parented to this note, it is moved back to the center first so
			// Destroy does not take it with the note.
			if ((bool)WJUtils.FindComponent<FingerTip> (mMusicNote, "FingerTip")) {
				this.fingerTip.transform.parent = this.mCenter.transform;
			}
			ParticleSystem ps = Common.ShowParticles ("Particles/p020/click_music", mOthers);
			ps.transform.localPosition = mMusicNote.transform.localPosition;
			ps.Play ();
			Common.PlaySoundEffect ("P020:click_ding");
			this.CreateGold (mMusicNote.transform.localPosition);
			Destroy (mMusicNote);
		}));

		// Sprites 4 and 5 spin a full turn every 0.5 s; sprites 1 to 3 pulse their scale.
		if (rand >= 4) {
			DOTween.To (() => {
				return mMusicNote.transform.GetChild (0).localEulerAngles;
			}, x => {
				mMusicNote.transform.GetChild (0).localEulerAngles = x;
			}, new Vector3 (0f, 0f, 360f) + mMusicNote.transform.GetChild (0).localEulerAngles, 0.5f).SetEase (Ease.Linear).SetLoops (-1);
		} else {
			mMusicNote.transform.DOScale (Vector3.one * 0.95f, 0.1f).SetLoops (-1, LoopType.Yoyo);
		}

		// Notes travel to 100 units past the left edge in 3 s and are destroyed there unless
		// tapped first.
		mMusicNote.transform.DOLocalMoveX (mLeft.transform.localPosition.x - 100f, 3f).SetEase (Ease.Linear).OnComplete (() => {
			if ((bool)WJUtils.FindComponent<FingerTip> (mMusicNote, "FingerTip")) {
				this.fingerTip.transform.parent = this.mCenter.transform;
			}
			Destroy (mMusicNote);
		});
	}

	protected void GameEnd ()
	{
		this.mFingerTip.EnableTip = false;
		this.mPanda.transform.localPosition = this.mPandaOriginPosition;
		this.mPanda.transform.localScale = this.mPandaOriginScale;
		this.mBed.transform.localPosition = this.mBedOriginPosition;
		this.mBed.transform.localScale = this.mBedOriginScale;
		foreach (Transform child in this.mBackground.transform) {
			child.gameObject.SetActive (false);
		}
		this.mBackground.FindGameObjectByName ("bg1").SetActive (true);
		this.mBackground.FindGameObjectByName ("BgMask").SetActive (true);
		this.mSkeletonAnimation.SetActive (false);
		// The show's looping sounds are stopped by name before the ending voice lines play.
		Common.StopSoundEffect ("P020:babybaby_sing");
		Common.StopSoundEffect ("P020:guitarrock");
		Common.StopSoundEffect ("P020:drumbeat");
		Common.PlaySoundEffect ("P020:vo-girl-rock-and-roll");
		Common.PlaySoundEffect ("P020:vo-girl-hm-shes-still-awake");
		Common.PlaySoundEffect ("P020:baby_stun");
		this.mMusicNoteManager.SetActive (false);
		this.mPanel.FindGameObjectByName ("Instrument").SetActive (false);
		this.mOthers.FindGameObjectByName ("drum").SetActive (false);
		this.mPanel.FindGameObjectByName ("guitar_hand").SetActive (false);
		this.CancelInvoke ("CreateMusicNote");
		this.mPandaManager.PandaGameEnd ();
		this.mGameEndEffect.SetActive (true);
		UIButton backButton = this.mBottomRight.FindGameObjectByName ("BackButton").FindGameObjectByName ("BackButton").GetComponent<UIButton> ();
		// The TweenScale is disabled during the elastic pop-in and enabled again once the pop-in
		// finishes, so the two scale changes do not fight.
		backButton.GetComponent<TweenScale> ().enabled = false;
		backButton.gameObject.SetActive (true);
		this.starButtonPs.Play ();
		backButton.transform.localScale = Vector3.zero;
		backButton.transform.DOScale (Vector3.one, 1f).SetEase (Ease.OutElastic).OnComplete (() => {
			backButton.GetComponent<TweenScale> ().enabled = true;
		});
		backButton.onClick.Add (new EventDelegate (delegate {
			Common.PlaySoundEffect ("Common:button");
			this.GotoHome ();
		}));
		// The scene leaves by itself after 8 s if the back button is not tapped.
		this.Invoke ("GotoHome", 8f);
	}

	protected void CreateGold (Vector3 startPos)
	{
		// Always bursts 10 coins from startPos into CoinManager.
		this.mGameEnd.CreateGold (mCoinManager, startPos, 10, null);
	}

	protected void GotoHome ()
	{
		// GotoHome can be reached both from the button and from the 8 s timer; the collider is
		// disabled and the timer is cancelled so only one of them changes scene.
		this.mBottomRight.FindGameObjectByName ("BackButton").FindGameObjectByName ("BackButton").GetComponent<BoxCollider> ().enabled = false;
		this.CancelInvoke ("GotoHome");
		this.GotoScene ("P051", "LoadingScene");
	}

	protected void FingerTipRandom ()
	{
		// Skips the move while a hint is running or while there are no notes on screen.
		if (this.mFingerTip.IsTipRunning || this.mMusicNoteManager.transform.childCount == 0) {
			return;
		}

		// The last child is the note spawned most recently.
		this.fingerTip.transform.parent = this.mMusicNoteManager.transform.GetChild (this.mMusicNoteManager.transform.childCount - 1);
		this.fingerTip.transform.localPosition = Vector3.zero;
	}
}
