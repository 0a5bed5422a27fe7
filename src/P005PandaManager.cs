using UnityEngine;

/// <summary>
/// Swaps the panda's face, hair and arm sprites for each stage of the wash; every child is looked
/// up by name under the base manager's head, eyes and body objects.
/// </summary>
public class P005PandaManager : PBasePandaManager {

	private GameObject eyesBg;
	private GameObject eyesSm;
	private GameObject mouth;
	private GameObject mEyeLidsUp;
	private GameObject mEyeLidsDown;

	protected override void SuperAwake ()
	{
		base.SuperAwake ();
		Initialize ();
	}

	protected override void SuperStart ()
	{
		base.SuperStart ();
	}

	/// <summary>
	/// Runs from SuperAwake, so these lookups finish before any stage method can use them.
	/// </summary>
	protected void Initialize() {
		eyesBg = WJUtils.FindGameObjectByName (mEyes, "EyesBg");
		eyesSm = WJUtils.FindGameObjectByName (mEyes, "EyesSm");
		mouth = WJUtils.FindGameObjectByName (mHead, "Mouth");
		mEyeLidsUp = WJUtils.FindGameObjectByName (mEyes, "EyeLidsUp");
		mEyeLidsDown = WJUtils.FindGameObjectByName (mEyes, "EyeLidsDown");
	}

	/// <summary>
	/// Assumes MouthDaze is the mouth showing when the washer door closes; the closed mouth and
	/// happy brows replace it.
	/// </summary>
	public void PandaWasherClose() {
		WJUtils.FindGameObjectByName (mouth, "MouthDaze").SetActive (false);
		WJUtils.FindGameObjectByName (mouth, "MouthClose").SetActive (true); 
		WJUtils.FindGameObjectByName (mEyes, "EyeBrows").SetActive (false);
		WJUtils.FindGameObjectByName (mEyes, "HappyBrows").SetActive (true);
		eyesBg.SetActive (false);
		eyesSm.SetActive (true);
	}

	/// <summary>
	/// Expects PandaWasherClose to have run first, because it hides the MouthClose that it showed.
	/// </summary>
	public void PandaWasherRotate() {
		WJUtils.FindGameObjectByName (mouth, "MouthClose").SetActive (false);
		WJUtils.FindGameObjectByName (mouth, "MouthFear").SetActive (true);
	}

	/// <summary>
	/// Puts the face back to daze, swaps Hair_01 for Hair_02 and brings the front arms back for
	/// combing.
	/// </summary>
	public void PandaCombHair() {
		PandaBlinkClose ();

		WJUtils.FindGameObjectByName (WJUtils.FindGameObjectByName(mHead, "Hair"), "Hair_02").SetActive(true);
		WJUtils.FindGameObjectByName (WJUtils.FindGameObjectByName(mHead, "Hair"), "Hair_01").SetActive(false);
		WJUtils.FindGameObjectByName (mouth, "MouthFear").SetActive(false);
		WJUtils.FindGameObjectByName (mouth, "MouthDaze").SetActive(true);

		WJUtils.FindGameObjectByName (mBody, "Arms").SetActive (true);
		WJUtils.FindGameObjectByName (mBody, "ArmsBack").SetActive (false);
		eyesBg.SetActive(true);
		eyesSm.SetActive(false);
	}

	/// <summary>
	/// Blinking is cancelled first so a pending DelayBlink cannot reopen the lids during the final
	/// pose.
	/// </summary>
	public void PandaHappy() {
		CancelInvoke ("DelayBlink");
		WJUtils.FindGameObjectByName(mEyes, "EyeLidsDown").SetActive(true);
		FadeOut(mEyeLidsUp, 1f, 0.1f);
		FadeIn(mEyeLidsDown, 0.1f);

		GameObject happy = WJUtils.FindGameObjectByName (gameObject, "Happy");
		GameObject arms = WJUtils.FindGameObjectByName (mBody, "Arms");
		happy.SetActive (true);
		arms.SetActive (false);
	}
}
