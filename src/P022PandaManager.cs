using UnityEngine;
using DG.Tweening;


public class P022PandaManager : PBasePandaManager
{
	GameObject mEyesBg;
	GameObject mEyeBrows;
	GameObject mEyeLidsUp,mEyeLidsDown;
	GameObject mEyeClose;
	GameObject mEyesClose1;
	GameObject mEyeStars;

	Vector3 mEyesBgOriginPos;
	int mSleepyCount = 0;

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
		mEyesBg = WJUtils.FindGameObjectByName (mEyes, "EyesBg");
		mEyesBgOriginPos = mEyesBg.transform.localPosition;
		mEyeBrows = WJUtils.FindGameObjectByName (mEyes, "EyeBrows");
		foreach(Transform item in mEyeBrows.transform)
		{
			item.gameObject.SetActive (false);
		}
		mEyeLidsUp = WJUtils.FindGameObjectByName (mEyes, "EyeLidsUp");
		mEyeLidsDown = WJUtils.FindGameObjectByName (mEyes, "EyeLidsDown");
		mEyeClose = WJUtils.FindGameObjectByName (mEyes, "EyesClose");
		mEyesClose1 = WJUtils.FindGameObjectByName (mEyes, "EyesClose_1");
		mEyeStars = WJUtils.FindGameObjectByName (mEyes, "EyeStar");
		mEyeStars.SetActive (false);
	}

	public void PandaGameStart()
	{
		WJUtils.FindGameObjectByName (mEyeBrows, "EyeBrows_01").SetActive (true);
		mEyesBg.transform.DOLocalMoveY (mEyesBgOriginPos.y+15,0.3f);
	}

	public void PandaSleep()
	{
		Invoke ("PandaFeelSleepy", 1.0f);
		Invoke ("StarBlink", 1.0f);
		PandaMouth (WJUtils.FindGameObjectByName (mMouthes, "MouthDaze"),
			        WJUtils.FindGameObjectByName (mMouthes, "MouthClose"), true);
	}
	/// <summary>
	/// Re-entered through the lid tween's OnComplete, so it runs as a self-repeating chain. Calls 1
	/// to 3 blink and nudge the lids 10 units closer each. The fourth call fades in the fully
	/// closed eyes and ends the chain.
	/// </summary>
	protected void PandaFeelSleepy()
	{
		if(!mEyeLidsUp.activeSelf)
		{
			mEyeLidsUp.SetActive (true);
		}
		if(!mEyeLidsDown.activeSelf)
		{
			mEyeLidsDown.SetActive (true);
		}
		mSleepyCount++;
		// Only the first pass starts the snore, lullaby and voice line, so the repeats do not
		// stack the sounds.
		if (mSleepyCount == 1)
		{
			Common.PlaySoundEffect ("P022:baby_snore");
			Common.PlaySoundEffect ("P022:sleepsong");
			Common.PlaySoundEffect ("P022:vo-girl-goodnight-baby-lu");
		}
		// At 1.0s start plus about 1.1s per pass, the closed eyes appear roughly 4s in. Any later
		// call keeps taking this branch, because the counter is never reset.
		if (mSleepyCount >= 4)
		{
			mEyeLidsUp.SetActive (true);
			mEyeLidsDown.SetActive (true);

			mEyesClose1.SetActive (true);
			// The fade starts from transparent. Otherwise a texture left opaque from an earlier
			// run would pop in at full strength.
			mEyesClose1.GetComponent<UIWidget>().color = new Color (1, 1, 1, 0);
			DOTween.ToAlpha(()=>mEyesClose1.GetComponent<UITexture>().color, 
				x=>mEyesClose1.GetComponent<UITexture>().color=x, 1, 0.5f)
				.OnComplete(()=> {
				// The lids and blink layer are hidden only after the fade-in finishes, so the eyes
				// never show empty mid-fade.
				mEyeClose.SetActive (false);
				mEyeLidsUp.SetActive(false);
				mEyeLidsDown.SetActive(false);
			});
		}
		else
		{
			mEyeClose.SetActive (true);
			mEyeClose.GetComponent<UITexture> ().color = new Color (1, 1, 1, 0);
			// One 0.2s yoyo loop fades the blink in and back out after a 0.5s hold, so each blink
			// lasts 0.9s in total.
			DOTween.ToAlpha(()=>mEyeClose.GetComponent<UITexture>().color, 
				x=>mEyeClose.GetComponent<UITexture>().color=x, 1, 0.2f).SetLoops(2, LoopType.Yoyo).SetDelay(0.5f)
				.OnComplete(()=> {
				mEyeLidsUp.transform.DOLocalMoveY (mEyeLidsUp.transform.localPosition.y-10,0.3f);
				mEyeLidsDown.transform.DOLocalMoveY (mEyeLidsDown.transform.localPosition.y+10,0.3f).OnComplete(PandaFeelSleepy);
			});
		}
	}
	public void StarBlink()
	{
		mEyeStars.SetActive (true);
		foreach (Transform item in mEyeStars.transform) {
			// Each star gets its own delay of 0 to 0.6s, so the endless yoyo fades stay out of
			// step.
			float delayTime = WJUtils.RandomInt (7) / 10.0f;
			item.GetComponent<UIWidget>().color = new Color (1, 1, 1, 0);
			DOTween.ToAlpha(()=>item.GetComponent<UIWidget>().color, 
				x=>item.GetComponent<UIWidget>().color=x, 1, 0.7f).SetDelay(delayTime).SetLoops(-1, LoopType.Yoyo);
		}
	}
	public void PandaGameEnd()
	{
		// The mouth blink has to stop before the smile is swapped in, or it would keep overwriting
		// the mouth.
		StopPandaMouthBlink ();
		BodyPartChange (WJUtils.FindGameObjectByName (mEyeBrows, "EyeBrows_02"));
		BodyPartChange (WJUtils.FindGameObjectByName (mMouthes, "MouthSmile"));
	}
}
