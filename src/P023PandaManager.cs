using UnityEngine;
using DG.Tweening;


public class P023PandaManager : PBasePandaManager
{
	GameObject mArms;
	GameObject mEyeBrows;
	GameObject mFoot,mLeftFoot,mRightFoot;
	GameObject mEyesBg, mEyesBg_1, mEyesBg_2;

	Vector3 mEyesBgOriginPos;

	Vector3 mPandaOriginPos;

	protected override void SuperAwake ()
	{
		base.SuperAwake ();
		Initialize();
	}
	protected override void SuperStart ()
	{
		base.SuperStart ();
	}

	protected override void SuperDestroy ()
	{
		base.SuperDestroy ();
	}

	protected void Initialize()
	{
		// The start position is captured at wake, before any scene code moves the panda.
		mPandaOriginPos = this.transform.localPosition;
		mEyesBg = WJUtils.FindGameObjectByName (mEyes, "EyesBg");
		mEyesBg_1 = WJUtils.FindGameObjectByName (mEyesBg, "EyesBg_1");
		mEyesBg_2 = WJUtils.FindGameObjectByName (mEyesBg, "EyesBg_2");
		// Only EyesBg_1's start is stored, because PandaFlushTheToilet moves it back here.
		mEyesBgOriginPos = mEyesBg_1.transform.localPosition;
		mEyeBrows = WJUtils.FindGameObjectByName (mEyes, "EyeBrows");
		SetChildrenFalse (mEyeBrows);
		mArms = WJUtils.FindGameObjectByName (mBody, "Arms");
		SetChildrenFalse (mArms);
		mFoot = WJUtils.FindGameObjectByName (mBody, "Foot");
		mLeftFoot = WJUtils.FindGameObjectByName (mFoot, "LeftFoot");
		mRightFoot = WJUtils.FindGameObjectByName (mFoot, "RightFoot");
	}
	protected void SetChildrenFalse(GameObject parent)
	{
		foreach(Transform item in parent.transform)
		{
			item.gameObject.SetActive (false);
		}
	}
	public void PandaGoStool()
	{
		BodyPartChange (mEyesBg_2);
		WJUtils.FindGameObjectByName (mEyes, "EyeLidsDown").SetActive (true);
		// The body keeps breathing at 0.97 scale with a 0.8s loop. PandaStoolAfter kills this one
		// and starts a slower 1.2s loop on the same transform.
		WJUtils.FindGameObjectByName (mBody, "Body").transform.DOScale (Vector3.one * 0.97f, 0.8f).SetLoops (-1, LoopType.Yoyo);
		WJUtils.FindGameObjectByName (mArms, "Arms_03").SetActive (true);
		BodyPartChange (WJUtils.FindGameObjectByName (mMouthes, "MouthHurt"));
		BodyPartChange (WJUtils.FindGameObjectByName (mEyeBrows, "EyeBrows_03"));
		GameObject mFaceRed = WJUtils.FindGameObjectByName (this.gameObject, "FaceRed");
		mFaceRed.SetActive (true);
		mFaceRed.GetComponent<UITexture> ().color = new Color(1, 1, 1, 0);
		// The blush pulses between transparent and half alpha, never fully opaque.
		DOTween.ToAlpha(()=>mFaceRed.GetComponent<UITexture>().color,
			x=>mFaceRed.GetComponent<UITexture>().color=x, 0.5f, 1f).SetLoops(-1, LoopType.Yoyo);
		PandaBlinkClose ();
	}
	public void PandaStoolAfter()
	{
		BodyPartChange (mEyesBg_1);
		WJUtils.FindGameObjectByName (mBody, "Body").transform.DOKill ();
		WJUtils.FindGameObjectByName (mBody, "Body").transform.DOScale (Vector3.one * 0.97f, 1.2f).SetLoops (-1, LoopType.Yoyo);
		WJUtils.FindGameObjectByName (this.gameObject, "FaceRed").SetActive (false);
		// The right foot keeps a 180 degree Y turn as the mirrored side, and tilts to the same 53
		// degrees.
		mLeftFoot.transform.DOLocalRotate (new Vector3 (0, 0, 53), 0.5f);
        mRightFoot.transform.DOLocalRotate(new Vector3(0, 180, 53), 0.5f).OnComplete(() =>
        {
            Common.PlaySoundEffect("P023:baby_oohhoo");
        });
		BodyPartChange (WJUtils.FindGameObjectByName (mMouthes, "MouthDaze"));
		BodyPartChange (WJUtils.FindGameObjectByName (mEyeBrows, "EyeBrows_02"));
		// Arms_03 fades out over 0.1s after a 1s delay, while Arms_04 fades in at once.
		FadeOut (WJUtils.FindGameObjectByName (mArms, "Arms_03"), 1.0f, 0.1f, null);
		FadeIn (WJUtils.FindGameObjectByName (mArms, "Arms_04"), 0.1f, null);
		Invoke ("PandaStooled", 2.0f);
	}
	protected void PandaStooled()
	{
		Common.PlaySoundEffect ("P023:click_baby");
		BodyPartChange (WJUtils.FindGameObjectByName (mMouthes, "MouthHappy"));
	}
	public void PandaFlushTheToiletBefore()
	{
		BodyPartChange (mEyesBg_2);
		BodyPartChange (WJUtils.FindGameObjectByName (mEyeBrows, "EyeBrows_01"));
		WJUtils.FindGameObjectByName (mArms, "Arms_04").SetActive (false);
		WJUtils.FindGameObjectByName (mArms, "Arms_05").SetActive (true);
		// OnPlay runs after the 1.1s delay, so the eye swap happens exactly as the glance begins.
		mEyesBg_1.transform.DOLocalMove (new Vector3(2.3f, -8.1f), 0.2f).SetDelay (1.1f).OnPlay (()=>{
			BodyPartChange (mEyesBg_1);
		});
		WJUtils.FindGameObjectByName (mEyes, "EyeLidsDown").SetActive (true);
	}
	public void PandaFlushTheToilet()
	{
		// The eyes return to the stored start position, then switch back to EyesBg_2 when the move
		// ends.
		mEyesBg_1.transform.DOLocalMove (mEyesBgOriginPos, 0.2f).SetDelay (1.1f).OnComplete (()=>{
			BodyPartChange (mEyesBg_2);
		});
	}
	public void PandaFlushTheToiletAfter()
	{
		BodyPartChange (mEyesBg_1);
		BodyPartChange (WJUtils.FindGameObjectByName (mEyeBrows, "EyeBrows_02"));
		WJUtils.FindGameObjectByName (mArms, "Arms_05").SetActive (false);
		WJUtils.FindGameObjectByName (mArms, "Arms_06").SetActive (true);
	}
	public void PandaGameEnd()
	{
		BodyPartChange (mEyesBg_1);
		WJUtils.FindGameObjectByName (mArms, "Arms_06").SetActive (false);
		WJUtils.FindGameObjectByName (mArms, "ArmsStretch").SetActive (true);
		WJUtils.FindGameObjectByName (mEyes, "EyeLidsDown").SetActive (true);
	}
}
