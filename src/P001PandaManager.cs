using UnityEngine;
using DG.Tweening;

public class P001PandaManager : PBasePandaManager
{
	GameObject				mHair;			// 头发
	GameObject				mFoot;			// 脚
	GameObject				mEyesBg;		// 眼睛背景
	Vector3					mEyesBgOriginPos; // 眼睛背景原始坐标
	GameObject				mEyesSm;		// 眼睛小
	Vector3					mEyesSmOriginPos; // 眼睛小原始坐标
	GameObject				mDirty;		    // 泡沫
	GameObject				mArms;			// 手
	GameObject				mNecklace;		// 项链
	GameObject				mLeftFoot;		// 左脚
	GameObject				mRightFoot;		// 右脚
	Vector3					mLeftFootAngle; // 左脚角度
	Vector3					mRightFootAngle; // 右脚角度
	GameObject				mLeftFootFlex;	// 左脚运动时的渲染层
	GameObject				mRightFootFlex; // 右脚运动时的渲染层
	GameObject				mPandaStar;		// 发光色块

	override protected void SuperAwake()
	{
		base.SuperAwake();

		Initialize();
	}

	override protected void SuperStart()
	{
		base.SuperStart();
	}
	
	override protected void SuperDestroy()
	{
		base.SuperDestroy();
	}

	protected void Initialize()
	{
		// 获取头发
		mHair = WJUtils.FindGameObjectByName(mHead, "Hair");
		// 获取脚
		mFoot = WJUtils.FindGameObjectByName(mBody, "Foot");

		// 获取眼睛背景
		mEyesBg = WJUtils.FindGameObjectByName(mEyes, "EyesBg");
		// Saved so PandaFoam can move the eye background back after PandaHappy shifts it.
		mEyesBgOriginPos = mEyesBg.transform.localPosition;
		// 获取眼睛小
		mEyesSm = WJUtils.FindGameObjectByName(mEyes, "EyesSm");
		mEyesSmOriginPos = mEyesSm.transform.localPosition;

		// 泡沫
		mDirty = WJUtils.FindGameObjectByName(gameObject, "Dirty");

		// 获取手
		mArms = WJUtils.FindGameObjectByName(mBody, "Arms");

		// Every hair variant starts hidden, so each stage can switch on exactly one of them.
		foreach(Transform hairT in mHair.transform)
		{
			hairT.gameObject.SetActive(false);
		}

		// Every mouth variant starts hidden for the same reason.
		foreach(Transform temp in mMouthes.transform)
		{
			temp.gameObject.SetActive(false);
		}

		// 获取项链
		mNecklace = WJUtils.FindGameObjectByName(gameObject, "Necklace");
		mNecklace.SetActive(false);

		// 脚
		mLeftFoot = WJUtils.FindGameObjectByName(mFoot, "LeftFoot");
		mRightFoot = WJUtils.FindGameObjectByName(mFoot, "RightFoot");

		// 获取脚角度
		mLeftFootAngle = mLeftFoot.transform.localEulerAngles;
		mRightFootAngle = mRightFoot.transform.localEulerAngles;

		// 脚层
		mLeftFootFlex = WJUtils.FindGameObjectByName(mFoot, "LeftFoot_2");
		mRightFootFlex = WJUtils.FindGameObjectByName(mFoot, "RightFoot_2");

		// 发光色块
		mPandaStar = WJUtils.FindGameObjectByName(gameObject, "PandaStar");
	}

	// 洗之前
	public void PandaWashBefore()
	{
		// 开启脚运动
		mLeftFootFlex.SetActive(true);
		// The flex layers have to be visible before the twitch loop starts, otherwise the alpha
		// changes would not show.
		mRightFootFlex.SetActive(true);
		PandaFootFlex();

		// 开启眨眼
		PandaBlinkClose();

		// 显示脏脏头发
		WJUtils.FindGameObjectByName(mHair, "Hair_01").SetActive(true);

		// 显示黑线嘴
		WJUtils.FindGameObjectByName(mMouthes, "MouthDaze").SetActive(true);

		// 显示小手
		WJUtils.FindGameObjectByName(mBody, "Arms").SetActive(true);

		// 显示脚
		WJUtils.FindGameObjectByName(mBody, "Foot").SetActive(true);
	}

	// 洗的时候
	public void PandaWashing()
	{
		// 洗的时候头发
		BodyPartChange(WJUtils.FindGameObjectByName(mHair, "Hair_02"));
		
		// 洗的时候嘴
		BodyPartChange(WJUtils.FindGameObjectByName(mMouthes, "MouthWashing"));
		
		// 洗的时候眼睛
		FadeOut(WJUtils.FindGameObjectByName(mEyes, "EyesBg"), 1.0f, 0.1f);
		FadeIn(WJUtils.FindGameObjectByName(mEyes, "EyesSm"), 0.1f);
		
		// 洗的时候手
		WJUtils.FindGameObjectByName(mBody, "Arms").SetActive(false);
		WJUtils.FindGameObjectByName(mBody, "ArmWashing").SetActive(true);
		
		// 洗的时候脚
		WJUtils.FindGameObjectByName(mBody, "Foot").SetActive(false);
		WJUtils.FindGameObjectByName(mBody, "FootWashing").SetActive(true);
	}

	// 洗完之后
	public void PandaWashAfter()
	{
		// 关闭眨眼
		StopBlinkClose();

		// 关闭脚运动
		StopPandaFootFlex();
		// The flex layers are hidden only after the timers are cancelled and the feet are reset to
		// opaque.
		mLeftFootFlex.SetActive(false);
		mRightFootFlex.SetActive(false);

		// 关闭洗澡脚
		WJUtils.FindGameObjectByName(mBody, "FootWashing").SetActive(false);
		mFoot.SetActive(true);

		// 获取脚
		GameObject leftFoot = WJUtils.FindGameObjectByName(mFoot, "LeftFoot");
		GameObject rightFoot = WJUtils.FindGameObjectByName(mFoot, "RightFoot");
			
		
		// 设置成跑的状态
		leftFoot.transform.localEulerAngles = new Vector3(0, 0, -23);
		// The 180 degree Y rotation mirrors the right foot so both feet lean the same way with the
		// same Z angle.
		rightFoot.transform.localEulerAngles = new Vector3(0, 180, -23);
		
		// 嘴
		BodyPartChange(WJUtils.FindGameObjectByName(mMouthes,"MouthDaze"));
		
		// 眼睛
		FadeIn(WJUtils.FindGameObjectByName(mEyes, "EyesBg"), 0.1f);
		FadeOut(WJUtils.FindGameObjectByName(mEyes, "EyesSm"), 1.0f, 0.1f);
	}

	// 泡泡干净了
	public void PandaHappy()
	{
		// 手
		WJUtils.FindGameObjectByName(mBody, "ArmWashing").SetActive(false);
		WJUtils.FindGameObjectByName(mBody, "ArmHappy").SetActive(true);
		
		// 洗完之后一瞬间的嘴
		BodyPartChange(WJUtils.FindGameObjectByName(mMouthes, "MouthHappy"));
		
		// 眼睛
		mEyesBg.transform.localPosition = new Vector3(-2, -2);
	}
	
	// 泡沫马上会干
	public void PandaFoam()
	{
		// 嘴
		BodyPartChange(WJUtils.FindGameObjectByName(mMouthes, "MouthDaze"));

		//眼睛
		mEyesBg.transform.localPosition = mEyesBgOriginPos;

		// 手
		WJUtils.FindGameObjectByName(mBody, "ArmHappy").SetActive(false);
		WJUtils.FindGameObjectByName(mBody, "Arms").SetActive(true);
	}

	// 干了
	public void PandaFormed()
	{
		// 关闭眼睛背景
		mEyesBg.SetActive(false);

		// 显示眼睛小
		mEyesSm.SetActive(true);
		// The object is activated first, because a fade on an inactive object would not be
		// visible.
		FadeIn(mEyesSm, 0.1f);

		// 移动
		mEyesSm.transform.DOLocalMove(new Vector3(15, -14, 0), 0.2f);
	}

	// 刷牙
	public void PandaBrushig()
	{
		// 关闭眼睛小
		mEyesSm.SetActive(false);
		
		// 显示眼睛大
		mEyesBg.SetActive(true);

		// 泡沫渐变
		DOTween.ToAlpha(() => mDirty.GetComponent<UITexture>().color, x => mDirty.GetComponent<UITexture>().color = x, 0.0f, 1.0f).SetDelay(1.0f);
	}

	// 刷好了
	public void PandaBrushed()
	{
		// 隐藏眼睛大
		mEyesBg.SetActive(false);

		// 眼睛闭上
		WJUtils.FindGameObjectByName(mEyes, "EyesBrushed").SetActive(true);

		// 洗好头发
		BodyPartChange(WJUtils.FindGameObjectByName(mHair, "Hair_03"));
	}

	// 吹之前
	public void PandaAirDryBefore()
	{
		// 关闭眼睛
		WJUtils.FindGameObjectByName(mEyes, "EyesBrushed").SetActive(false);
		mEyesBg.SetActive(true);

		// 设置眼睛背景偏移位置
		mEyesBg.transform.localPosition = new Vector3(-2, -2, 0);
	}

	// 吹
	public void PandaAirDrying()
	{
		// 惊恐
		WJUtils.FindGameObjectByName(mEyes, "EyesClose_01").SetActive(true);

		// 干头发
		FadeOut(WJUtils.FindGameObjectByName(mHair, "Hair_03"), 1.0f, 0.5f, 2.0f);
		FadeIn(WJUtils.FindGameObjectByName(mHair, "Hair_04"), 0.5f, 2.0f);
	}

	// 吹干
	public void PandaAirDryAfter()
	{
		// 眼睛归位
		mEyesBg.transform.localPosition = new Vector3(-4, -13);
		WJUtils.FindGameObjectByName(mEyes, "EyesClose_01").SetActive(false);
	}

	// 游戏结束
	public void PandaGameEnd()
	{
		BodyPartChange(WJUtils.FindGameObjectByName(mMouthes,"MouthHappy"));

		mRightFootFlex.SetActive(true);
		mLeftFootFlex.SetActive(true);
		
		//获取脚
		GameObject leftFoot = WJUtils.FindGameObjectByName(mFoot, "LeftFoot");
		GameObject rightFoot = WJUtils.FindGameObjectByName(mFoot, "RightFoot");
		
		// 设置眼睛
		mEyesBg.transform.localPosition = new Vector3(-4, -13);
		// 设置腿角度
		leftFoot.transform.localEulerAngles = mLeftFootAngle;
		rightFoot.transform.localEulerAngles = mRightFootAngle;
		// Shrinks the whole panda to 95 percent of its size for the end scene.
		transform.localScale = Vector3.one * 0.95f;
		mNecklace.SetActive(true);
	}

	public void PandaGood()
	{
		mPandaStar.SetActive(true);
		
		foreach(Transform star in mPandaStar.transform)
		{
			// 计算延迟
			float delay = (float)(WJUtils.RandomInt(7))/(float)10;
			// Each star starts invisible. With loops set to -1, Yoyo keeps it pulsing between
			// alpha 0 and 1 indefinitely.
			star.GetComponent<UIWidget>().color = new Color(1,1,1,0);
			DOTween.ToAlpha(() => star.GetComponent<UIWidget>().color, x => star.GetComponent<UIWidget>().color = x, 1.0f, 0.7f).SetDelay(delay).SetLoops(-1, LoopType.Yoyo);
		}

		// 开启脚运动
		PandaFootFlex();

		PandaBlinkClose();
		// 冲胖闭眼睛
		WJUtils.FindGameObjectByName(mEyes, "EyeLidsDown").SetActive(true);

		// 显示手
		WJUtils.FindGameObjectByName(mArms, "LeftArm").GetComponent<UITexture>().depth = 27;
		WJUtils.FindGameObjectByName(mArms, "RightArm").SetActive(false);
		WJUtils.FindGameObjectByName(mArms, "HandGood").SetActive(true);
	}

	private void PandaFootFlex()
	{
		PandaLeftFootFlex();
		PandaRightFootFlex();
	}

	private void PandaLeftFootFlex()
	{
		// With two int arguments Random.Range returns a whole number from 0 to 9, so each foot
		// waits 0 to 9 full seconds before its next twitch.
		float delayTime = Random.Range(0, 10);
		Invoke("PandaLeftFootFlexDelay", delayTime);//参数1:方法名  参数2:时间多久后开始执行
	}
	
	private void PandaLeftFootFlexDelay()
	{
		
		// Fades the foot to alpha 0 in 0.1s, then Yoyo brings it back, so one twitch takes 0.2s.
		// OnComplete schedules the next twitch, so this keeps repeating until StopPandaFootFlex
		// cancels the pending Invoke and kills the running tween.
		DOTween.ToAlpha(() => mLeftFoot.GetComponent<UITexture>().color, x => mLeftFoot.GetComponent<UITexture>().color = x, 0.0f, 0.1f).SetTarget(mLeftFoot).SetLoops(2, LoopType.Yoyo).OnComplete(()=>
                                                                                                        {
			PandaLeftFootFlex();
			// Forces the foot fully opaque after each twitch, so the next fade always starts from
			// alpha 1.
			mLeftFoot.GetComponent<UITexture>().color = new Color(1,1,1,1);
		});
	}

	private void PandaRightFootFlex()
	{
		float delayTime = Random.Range(0, 10);
		Invoke("PandaRightFootFlexDelay", delayTime);//参数1:方法名  参数2:时间多久后开始执行
	}
	
	private void PandaRightFootFlexDelay()
	{
		
		// Same twitch as the left foot. Each foot has its own random timer, so the two feet never
		// move in step.
		DOTween.ToAlpha(() => mRightFoot.GetComponent<UITexture>().color, x => mRightFoot.GetComponent<UITexture>().color = x, 0.0f, 0.1f).SetTarget(mRightFoot).SetLoops(2, LoopType.Yoyo).OnComplete(()=>
		                                                                                              {
			PandaRightFootFlex();
			mRightFoot.GetComponent<UITexture>().color = new Color(1,1,1,1);
		});
	}

	private void StopPandaFootFlex()
	{
		// CancelInvoke only removes twitches that are still waiting to start. The color resets
		// below leave both feet fully opaque.
		CancelInvoke("PandaLeftFootFlexDelay");
		CancelInvoke("PandaRightFootFlexDelay");
		DOTween.Kill(mLeftFoot);
		DOTween.Kill(mRightFoot);
		mLeftFoot.GetComponent<UITexture>().color = new Color(1,1,1,1);
		mRightFoot.GetComponent<UITexture>().color = new Color(1,1,1,1);
	}
}
