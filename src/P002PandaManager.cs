using UnityEngine;

/// <summary>
/// Runs the panda's steps in order: undress, lightning, rain, wipe, comb, happy.
/// </summary>
public class P002PandaManager : PBasePandaManager {

	public P002Scene mP002Scene;

	protected GameObject head;
	protected GameObject body;
	protected GameObject eyes;
	protected GameObject clothes;
	protected GameObject underpants;
	protected GameObject thunder;
	protected GameObject eyesBg;
	protected GameObject thunderBefore;
	protected GameObject thunderStrucking;
	protected GameObject thunderAfter;
	protected GameObject eyesClose;
	protected GameObject dirty;
	protected GameObject eyeLidsUp;
	protected GameObject eyeLidsDown;

	protected Vector3 eyesBgOriginPos;

	public delegate void PandaManagerEvent();
	public event PandaManagerEvent OnDragUnderpantsBefore;
	public event PandaManagerEvent OnDragUnderpantsComplete;

	private GameObject mEyeBrows;private GameObject mHair;

	protected override void SuperAwake () {
		base.SuperAwake ();
		Initialize ();
	}

	protected override void SuperStart () {
		base.SuperStart ();

		// Blinking starts only after the base start-up has run.
		PandaBlinkClose ();
	}

	protected void Initialize() {
		mP002Scene = GameObject.Find ("PBase").GetComponent<P002Scene> ();

		head = WJUtils.FindGameObjectByName (this.gameObject, "Head");
		body = WJUtils.FindGameObjectByName (this.gameObject, "Body");
		eyes = WJUtils.FindGameObjectByName (head, "Eyes");
		eyesBg = WJUtils.FindGameObjectByName (eyes, "EyesBg");
		clothes = WJUtils.FindGameObjectByName (this.gameObject, "Clothes");
		underpants = WJUtils.FindGameObjectByName (clothes, "Underpants");
		thunder = WJUtils.FindGameObjectByName (this.gameObject, "Thunderstruck");
		thunderBefore = WJUtils.FindGameObjectByName (thunder, "ThunderStruckBefore");
		thunderStrucking = WJUtils.FindGameObjectByName (thunder, "ThunderStrucking");
		thunderAfter = WJUtils.FindGameObjectByName (thunder, "ThunderStruckAfter");
		eyesClose = WJUtils.FindGameObjectByName (eyes, "EyesClose_01");
		dirty = WJUtils.FindGameObjectByName (this.gameObject, "Dirty");
		eyeLidsUp = WJUtils.FindGameObjectByName(eyes, "EyeLidsUp");
		eyeLidsDown = WJUtils.FindGameObjectByName(eyes, "EyeLidsDown");

		// Record the eye background's starting position once, so later steps can offset it and
		// return it exactly.
		eyesBgOriginPos = eyesBg.transform.localPosition;

		mEyeBrows = WJUtils.FindGameObjectByName (eyes, "EyeBrows");

		// init default mouth
		foreach (Transform tranMouth in mMouthes.transform) {
			tranMouth.gameObject.SetActive (false);
		}
		WJUtils.FindGameObjectByName (mMouthes, "MouthClose").SetActive (true);

		// init default hair
		mHair = WJUtils.FindGameObjectByName(mHead, "Hair");
		// Hide every hair child so that only Hair_01 is visible at startup.
		foreach (Transform tranHair in mHair.transform) {
			tranHair.gameObject.SetActive (false);
		}
		WJUtils.FindGameObjectByName (mHair, "Hair_01").SetActive (true);
	}

	// 脱衣服后身体的变化
	public void PandaTakeOffClothesAfter() {
		GameObject Arms_ = WJUtils.FindGameObjectByName (body, "Arms");
		GameObject ArmsBack_ = WJUtils.FindGameObjectByNameInAllChildren (body, "ArmsBack");

		// Fade the front arms in while the back arms fade out, so the two sets cross-fade.
		FadeIn (Arms_, 0.3f, 0.2f, null);
		FadeOut (ArmsBack_, 1f, 0.3f, 0.2f, null);
	}

	// 戴发卡
	public void PandaWearHairBand() {
		BodyPartChange (WJUtils.FindGameObjectByName (mMouthes, "MouthOpen"));
	}

	// 被雷劈
	public void ThunderstruckBefore() {
		// Raise the eye background 20 units above the position captured in Initialize;
		// Thunderstruck restores it from that same saved value, so the offset never accumulates
		// across repeated calls.
		eyesBg.transform.localPosition = eyesBgOriginPos + new Vector3 (0, 20, 0);
	}

	public void Thunderstruck() {
		eyesBg.transform.localPosition = eyesBgOriginPos;

		thunderBefore.SetActive (true);
		thunderStrucking.SetActive (true);

		BodyPartChange (WJUtils.FindGameObjectByName (mMouthes, "MouthTongue"));
	}

	public void ThunderstruckOver() {
		// The eye background stays hidden until PandaRainAfter turns it back on.
		eyesBg.SetActive (false);

		thunderBefore.SetActive (false);
		thunderStrucking.SetActive (false);

		BodyPartChange (WJUtils.FindGameObjectByName (mMouthes, "MouthOpen"));
		thunderAfter.SetActive (true);
	}

	// 被雷劈后淋雨
	public void PandaRainning() {
		eyesClose.SetActive (true);
		// Fade out the scorch and dirt while the rain plays, and switch to Hair_03 at the same
		// time.
		FadeOut (thunderAfter, 1, 0.5f, 1, null);
		FadeOut (dirty, 1, 0.5f, 1, null);

		BodyPartChange (WJUtils.FindGameObjectByName (mHair, "Hair_03"));
	}

	public void PandaRainAfter() {
		eyesBg.SetActive (true);
		eyesClose.SetActive (false);
	}

	// 被淋湿后擦湿头发
	public void PandaWipe() {
		// EyesClose_01 is searched for under mEyes here and again in PandaComb, which hides it.
		WJUtils.FindGameObjectByName (mEyes, "EyesClose_01").SetActive (true);

		BodyPartChange (WJUtils.FindGameObjectByName (mEyeBrows, "HappyBrows"));
	}

	// 被淋湿后梳理头发
	public void PandaComb() {
		WJUtils.FindGameObjectByName (mEyes, "EyesClose_01").SetActive (false);
	}

	public void PandaHappy() {
		// Stop the pending DelayBlink call so the blink loop cannot reopen the eyelids after the
		// happy face is set.
		CancelInvoke ("DelayBlink");

		FadeOut(eyeLidsUp, 1, 0, null);
		FadeIn(eyeLidsDown, 0, null);
		BodyPartChange (WJUtils.FindGameObjectByName (mMouthes, "MouthHappy"));

		// 开心的时候前爪会抬起
		GameObject Arms_ = WJUtils.FindGameObjectByName (body, "Arms");
		// ArmHappy is looked up under mBody, while Arms is found under body; the raised arm is
		// shown and the normal arms are hidden.
		WJUtils.FindGameObjectByName (mBody, "ArmHappy").SetActive (true);
		Arms_.SetActive (false);
	}

}
