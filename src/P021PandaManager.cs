using UnityEngine;
using DG.Tweening;

/// <summary>
/// Switches the panda's face, arm and foot parts for each step of the p021 scene.
/// </summary>
public class P021PandaManager : PBasePandaManager
{

	private GameObject mArms;

	private GameObject mEyeBrows;

	private GameObject mBuns;

	private GameObject mFaceRed;

	private GameObject mFoot;

	private GameObject mLeftFoot;

	private GameObject mRightFoot;

	#region implemented abstract members of PBasePandaManager

	protected override void SuperAwake ()
	{
		base.SuperAwake ();
		this.Initialize ();
	}

	protected override void SuperStart ()
	{
		base.SuperStart ();
	}

	protected override void SuperDestroy ()
	{
		base.SuperDestroy ();
	}

	#endregion

	protected void Initialize ()
	{
		this.mArms = this.mBody.FindGameObjectByName ("Arms");
		this.mEyeBrows = this.mEyes.FindGameObjectByName ("EyeBrows");
		// The buns are hidden at start and replace the body while it is hidden.
		this.mBuns = this.gameObject.FindGameObjectByName ("Buns");
		this.mBuns.SetActive (false);
		this.mFaceRed = this.gameObject.FindGameObjectByName ("FaceRed");

		// All brows, mouths and arms start hidden; each step turns on just the variant it needs.
		foreach (Transform child in mEyeBrows.transform) {
			child.gameObject.SetActive (false);
		}
		foreach (Transform child in mMouthes.transform) {
			child.gameObject.SetActive (false);
		}
		foreach (Transform child in mArms.transform) {
			child.gameObject.SetActive (false);
		}
		this.mFoot = this.mBody.FindGameObjectByName ("Foot");
		this.mLeftFoot = this.mFoot.FindGameObjectByName ("LeftFoot");
		this.mRightFoot = this.mFoot.FindGameObjectByName ("RightFoot");
	}
		
	public void PandaGameStart ()
	{
		this.PandaBlinkClose ();
		this.mMouthes.FindGameObjectByName ("MouthClose").SetActive (true);
		this.mEyeBrows.FindGameObjectByName ("EyeBrows_02").SetActive (true);
		this.mArms.FindGameObjectByName ("ArmsBack").SetActive (true);
	}

	public void PandaWipeShit ()
	{
		// The body and the buns are never shown together; PandaWearPurpleClothes swaps them back.
		this.mBody.SetActive (false);
		this.mBuns.SetActive (true);
	}
	
	public void PandaPowder ()
	{
		this.BodyPartChange (this.mMouthes.FindGameObjectByName ("MouthDaze"));
	}

	public void PandaFaceRed ()
	{
		this.mFaceRed.SetActive (true);
	}

	public void PandaFaceRedEnd ()
	{
		mFaceRed.SetActive (false);
	}

	public void PandaPowderAfter ()
	{
		this.BodyPartChange (this.mMouthes.FindGameObjectByName ("MouthSmile"));
		this.BodyPartChange (this.mEyeBrows.FindGameObjectByName ("EyeBrows_01"));
		// A 5° wobble that yoyos 8 times, so it settles back after eight 1 s legs.
		mBuns.transform.DOLocalRotate (new Vector3 (0f, 0f, 5f), 1f, RotateMode.Fast).SetLoops (8, LoopType.Yoyo);
	}

	public void PandaWearPurpleClothes ()
	{
		this.mBuns.SetActive (false);
		this.mBody.SetActive (true);
		this.PandaFootFlex ();
		this.BodyPartChange (this.mMouthes.FindGameObjectByName ("MouthDaze"));
		this.mArms.FindGameObjectByName ("ArmsBack").SetActive (false);
		GameObject mArmsStretch = this.mArms.FindGameObjectByName ("ArmsStretch");
		mArmsStretch.SetActive (true);
	}

	public void PandaWearPurpleClothesAfter ()
	{
		this.BodyPartChange (this.mMouthes.FindGameObjectByName ("MouthSmileClose"));
		// Stops the stretch swing so the arms hold still after dressing.
		this.mArms.FindGameObjectByName ("ArmsStretch").GetComponent<TweenRotation> ().enabled = false;
	}

	public void PandaGameEnd ()
	{
		this.BodyPartChange (this.mMouthes.FindGameObjectByName ("MouthSmile"));
		this.mEyes.FindGameObjectByName ("EyeLidsDown").SetActive (true);
		this.mArms.FindGameObjectByName ("ArmsStretch").SetActive (false);
		GameObject mArms1 = this.mArms.FindGameObjectByName ("Arms_01");
		mArms1.SetActive (true);
		this.mArms.FindGameObjectByName ("HandGood").SetActive (true);
	}

	private void PandaFootFlex ()
	{
		this.PandaLeftFootFlex ();
		this.PandaRightFootFlex ();
	}

	private void PandaLeftFootFlex ()
	{
		// Int overload, so the wait is a whole number of seconds from 0 to 9.
		float t = UnityEngine.Random.Range (0, 10);
		this.Invoke ("PandaLeftFootFlexDelay", t);
	}

	private void PandaLeftFootFlexDelay ()
	{
		DOTween.ToAlpha (() => {
			return this.mLeftFoot.GetComponent<UITexture> ().color;
		}, x => {
			this.mLeftFoot.GetComponent<UITexture> ().color = x;
		}, 0f, 0.1f).SetLoops (2, LoopType.Yoyo).OnComplete (() => {
			this.PandaLeftFootFlex ();
			// Forces full opacity after each flex so the foot never stays partly faded.
			this.mLeftFoot.GetComponent<UITexture> ().color = new Color (1f, 1f, 1f, 1f);
		});
	}

	private void PandaRightFootFlex ()
	{
		float t = UnityEngine.Random.Range (0, 10);
		this.Invoke ("PandaRightFootFlexDelay", t);
	}

	private void PandaRightFootFlexDelay ()
	{
		DOTween.ToAlpha (() => {
			return this.mRightFoot.GetComponent<UITexture> ().color;
		}, x => {
			this.mRightFoot.GetComponent<UITexture> ().color = x;
		}, 0f, 0.1f).SetLoops (2, LoopType.Yoyo).OnComplete (() => {
			this.PandaRightFootFlex ();
			this.mRightFoot.GetComponent<UITexture> ().color = new Color (1f, 1f, 1f, 1f);
		});
	}
}
