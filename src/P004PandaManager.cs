using UnityEngine;
using DG.Tweening;
/// <summary>
/// Bathing steps call the Before/After pairs in order; each assumes the parts shown or hidden by
/// the previous step.
/// </summary>
public class P004PandaManager : PBasePandaManager {


	GameObject hairs;
	GameObject arms;
	GameObject mouthes;
	GameObject wodden;
	GameObject mEyeLidsDown;
    protected override void SuperAwake()
    {
        base.SuperAwake();
        Initialize();
    }

    protected override void SuperStart()
    {
        base.SuperStart();
    }


    /// <summary>
    /// Needs mBody, mHead and mEyes already set, so it runs after base.SuperAwake. Every mouth and
    /// hair starts hidden so each step can enable exactly one.
    /// </summary>
    protected void Initialize(){
		
		arms = WJUtils.FindGameObjectByName(mBody,"Arms");
		arms.SetActive(false);
		mouthes = WJUtils.FindGameObjectByName(mHead,"Mouth");
		hairs= WJUtils.FindGameObjectByName(mHead,"Hair");
		mEyeLidsDown=WJUtils.FindGameObjectByName(mEyes, "EyeLidsDown");
		wodden = WJUtils.FindGameObjectByName(GameObject.Find("UI Root/Screen_Center"),"layer_wooden");
		foreach (Transform item in mouthes.transform) {
			item.gameObject.SetActive(false);
		}
		foreach (Transform item in hairs.transform) {			
			item.gameObject.SetActive(false);
		}
	}
	//拿到皂块后
	public void PandaDown(){
		WJUtils.FindGameObjectByName(hairs,"Hair_01").SetActive (true);
		WJUtils.FindGameObjectByName(gameObject,"Dirty").SetActive (true);
		WJUtils.FindGameObjectByName(mBody,"ArmStretch").SetActive (true);
		WJUtils.FindGameObjectByName(mEyes,"EyesClose").SetActive (true);
		WJUtils.FindGameObjectByName(mouthes,"MouthHappy").SetActive (true);
	}
	//替换完毛发，代表拿到皂块后过一段时间
	public void PandaDownAfter(){
		WJUtils.FindGameObjectByName(mEyes,"EyesClose").SetActive (false);
		// ArmStretch fades out while the normal arms fade in over the same 0.2 seconds, so the
		// pose cross-fades.
		FadeOut (WJUtils.FindGameObjectByName (mBody, "ArmStretch"), 1, 0.2f);
		FadeIn (arms, 0.2f, () => {
			BodyPartChange(WJUtils.FindGameObjectByName(mouthes,"MouthSmile"));
		});
	}

	public void ElephantDownBefore(){
		BodyPartChange(WJUtils.FindGameObjectByName(mouthes,"MouthFear"));
		WJUtils.FindGameObjectByName(mEyes,"EyesBg").SetActive (false);
		WJUtils.FindGameObjectByName(mEyes,"EyesSm").SetActive (true);
		FadeIn (WJUtils.FindGameObjectByName (mBody, "ArmStretch"), 0.5f, () => {
			UnityEngine.GameObject armStretch = WJUtils.FindGameObjectByName (mBody, "ArmStretch");
			// Endless yoyo rotation of 5 degrees; it is only stopped by the DOKill in
			// ElephantDownAfter.
			armStretch.transform.DOLocalRotate (armStretch.transform.localEulerAngles + new Vector3 (0, 0, 5), 1, RotateMode.Fast).SetEase (Ease.Linear).SetLoops (-1, LoopType.Yoyo);
		});
		arms.SetActive (false);
	}
	public void ElephantDownAfter(){
		BodyPartChange (WJUtils.FindGameObjectByName (mouthes, "MouthSmile"));
		FadeIn (WJUtils.FindGameObjectByName (mEyes, "EyesBg"), 0.5f);
		FadeOut (WJUtils.FindGameObjectByName (mEyes, "EyesSm"), 1, 0.5f);
		FadeIn (arms,0.5f);
		GameObject armStretch = WJUtils.FindGameObjectByName (mBody, "ArmStretch");
		FadeOut (armStretch, 1, 0.5f);
		// Kills the looping wiggle started in ElephantDownBefore; without it the arm keeps rocking
		// while hidden.
		armStretch.transform.DOKill (false);
		BodyPartChange(WJUtils.FindGameObjectByName (hairs, "Hair_03"));
    }
    public void PandaMoveLeft(){
		BodyPartChange (WJUtils.FindGameObjectByName (mouthes, "MouthDaze"));
	}
	public void WipeWaterBefore(){
		// Covers reaching this step while ArmStretch is still shown instead of the arms.
		if (!arms.activeSelf) {
			arms.SetActive (true);
			WJUtils.FindGameObjectByName (mBody, "ArmStretch").SetActive (false);
		}
		// Raises the front board's NGUI depth so it draws above the panda during wiping.
		WJUtils.FindGameObjectByName(wodden,"wooden_front").GetComponent<UITexture>().depth=30;
		WJUtils.FindGameObjectByName (arms, "LeftArm").transform.localEulerAngles = new Vector3 (0, 0, 0);
		WJUtils.FindGameObjectByName (arms, "RightArm").transform.localEulerAngles = new Vector3 (0, 180, 0);
	}
	public void WipeWaterAfter(){
		BodyPartChange (WJUtils.FindGameObjectByName (mouthes, "MouthSmile"));
		FadeOut (WJUtils.FindGameObjectByName (arms, "RightArm"), 1, 0.5f,0.2f);
		FadeIn (WJUtils.FindGameObjectByName (arms, "Arm_good"), 0.5f,0.2f);
	}

	public void PandaSoapBefore(){
		// Zero duration snaps RightArm and Arm_good back to the state before WipeWaterAfter.
		FadeIn (WJUtils.FindGameObjectByName (arms, "RightArm"), 0);
		FadeOut (WJUtils.FindGameObjectByName (arms, "Arm_good"), 1, 0);
		BodyPartChange (WJUtils.FindGameObjectByName (mouthes, "MouthDaze"));
	}
	//泡沫越来越多,闭眼；头发 、身上变干净，很自然的过度到跟象一样的类型
	public void PandaSoapAfter(){
		PandaBlinkClose ();
		FadeOut (WJUtils.FindGameObjectByName (gameObject, "Dirty"), 1, 0.2f,1);
		mEyeLidsDown.SetActive (true);
		BodyPartChange (WJUtils.FindGameObjectByName (mouthes, "MouthSmile"));
	}
	public void PandaHairDryBefore(){
		BodyPartChange (WJUtils.FindGameObjectByName (mouthes, "MouthDaze"));

	}
	public void PandaHairDryAfter(){
		BodyPartChange (WJUtils.FindGameObjectByName (mouthes, "MouthSmile"));
	}
	//双手抱象属于最终状态
	public void PandaGameEnd(){
		WJUtils.FindGameObjectByName (arms, "RightArm").SetActive (false);
		WJUtils.FindGameObjectByName (arms, "Arm_right_01").SetActive (true);
		mEyeLidsDown.SetActive (false);
		WJUtils.FindGameObjectByName (mEyes, "EyesBg").transform.localPosition = new Vector3 (5, -10, 0);
	}
	public void MouthChange(GameObject mouth){
		foreach (Transform item in mouthes.transform) {
			if (item.gameObject.activeSelf && item.gameObject != mouth) {
				// Visible mouths fade to alpha 0 over 0.5 seconds but stay active; hidden ones are
				// just kept inactive.
				DOTween.ToAlpha (() => item.gameObject.GetComponent<UITexture> ().color, (x) => item.gameObject.GetComponent<UITexture> ().color = x, 0,0.5f);
			} else {
				item.gameObject.SetActive (false);
			}
		}
		// The new mouth fades in while the old one fades out, giving a 0.5 second cross-fade.
		mouth.SetActive (true);
		DOTween.ToAlpha (()=>mouth.GetComponent<UITexture>().color,(x)=>mouth.GetComponent<UITexture>().color=x,1,0.5f);
	}
}
