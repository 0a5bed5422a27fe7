using UnityEngine;
using DG.Tweening;

/// <summary>
/// Runs the three steps in order (shampoo, washer, comb), moving between them with Invoke, DOTween
/// callbacks and drag events; IsFinish marks the step currently in progress as done.
/// </summary>
public class P005Scene : PBaseScene {

	/// <summary>
	/// 洗衣机
	/// </summary>
	private GameObject mWasher;	
	/// <summary>
	/// store others
	/// </summary>
	private GameObject mOthers;
	/// <summary>
	/// the panda
	/// </summary>
	private GameObject mPanda;
	/// <summary>
	/// appear at beginning 
	/// </summary>
	private GameObject mTools;
	/// <summary>
	/// 金币管理器
	/// </summary>
	private GameObject mCoinManager;
	/// <summary>
	/// 洗衣机按钮
	/// </summary>
	private UIButton mWasherButton;
	/// <summary>
	/// 熊猫头管理器
	/// </summary>
	public P005PandaManager mPandaManager;
	/// <summary>
	/// 游戏结束管理器
	/// </summary>
	private GameEndEffect mGameEnd;
	/// <summary>
	/// camera
	/// </summary>
	private Camera mCamera;

	//comb
	private GameObject comb;
	private GameObject hairCollider;
	[HeaderAttribute("Comb移动距离，时间")]
	public float CombMoveDelta;
	public int CombMoveTimes;
	private int combCount;

	/// <summary>
	/// 熊猫的头
	/// </summary>
	private GameObject mHead;

	/// <summary>
	/// 洗衣机内部
	/// </summary>
	private GameObject mWasherBig;
	/// <summary>
	/// The HairSoap.
	/// </summary>
	private GameObject mHeadSoap;
	/// <summary>
	/// 重绘工具
	/// </summary>
	public XMCanvas mSoapCanvas;
	/// <summary>
	/// Saves the texture.
	/// </summary>
	private Texture2D mSoapSaveTexture;
	/// <summary>
	/// Targets the texture.
	/// </summary>
	private Texture mSoapTargetTexture;
	[HeaderAttribute("Soap涂抹判定条件")]
	public float SoapTMid;
	public float SoapFactor;
	/// <summary>
	/// Is the save?
	/// </summary>
	private bool mSoapIsSave;
	/// <summary>
	/// Is the finish?
	/// </summary>
	private bool IsFinish;
	/// <summary>
	/// The shampo ps.
	/// </summary>
	private ParticleSystem shampoPs;
	private ParticleSystem stunPs;
	private ParticleSystem combPs;

	private GameObject mTips;
	/// <summary>
	/// 波纹Tip
	/// </summary>
	private GameObject mArrowTip;
	private GameObject fingerTip;
	private FingerTip mFingerTip;

	/// <summary>
	/// Makes sure only one delayed release is scheduled per shampoo pass; OnHairSoapGoBack sets it
	/// again.
	/// </summary>
	private bool IsNeedRun=true;

	protected override void SuperAwake () {
		mAdPos = Common.AdsPosition.Bottom;
		base.SuperAwake ();

		Init ();
		InitParticles ();
	}

	protected override void SuperStart ()
	{
		base.SuperStart ();
		GameStart ();
	}

	protected override void OnFinishLoading ()
	{
		base.OnFinishLoading ();
	}

	protected override void SuperDestroy ()
	{
		base.SuperDestroy ();
	}

	/// <summary>
	/// Hides everything under Others and Tools so GameStart and CombHair can show each item only
	/// when its step begins.
	/// </summary>
	protected void Init ()
	{
		mWasher = WJUtils.FindGameObjectByName (mCenter, "Washer");
		mWasher.SetActive (false);
		mWasherBig = WJUtils.FindGameObjectByName (mCenter, "Washer_big");
		mWasherBig.SetActive (false);

		mPanda = WJUtils.FindGameObjectByName (mCenter, "Panda");
		mPandaManager = mPanda.GetComponent<P005PandaManager> ();

		mOthers = WJUtils.FindGameObjectByName (mCenter, "Others");
		foreach (Transform child in mOthers.transform) {
			child.gameObject.SetActive (false);
		}


		mTools = WJUtils.FindGameObjectByName (mCenter, "Tools");
		foreach (Transform child in mTools.transform) {
			child.gameObject.SetActive (false);
		}
		mCoinManager = WJUtils.FindGameObjectByName (mCenter, "CoinManager");

		mHead = WJUtils.FindGameObjectByName (mPanda, "Head");

		mHeadSoap = WJUtils.FindGameObjectByName (mPanda, "HeadSoap");
		mSoapCanvas = mHeadSoap.GetComponent<XMCanvas> ();

		mWasherButton = WJUtils.FindGameObjectByName (mWasher, "WasherButton").GetComponent<UIButton> ();

		mGameEnd = mGameEndEffect.GetComponent<GameEndEffect> ();

		mCamera = WJUtils.FindGameObjectByName (GameObject.Find ("UI Root"), "Camera").GetComponent<Camera> ();

		//comb
		comb=WJUtils.FindGameObjectByName (mOthers, "Comb");

		hairCollider = WJUtils.FindGameObjectByName (WJUtils.FindGameObjectByName (mPanda, "ColliderManager"), "HairCollider");
		hairCollider.SetActive (false);
		//重绘
		mSoapCanvas.SetDefaultCanvasMaterial ();
		// The save texture matches the size of the canvas main texture so SaveResultToTexture can
		// copy into it.
		Texture tTexture=mSoapCanvas.CanvasMaterial.GetTexture ("_MainTex");
		mSoapTargetTexture=mSoapCanvas.CanvasMaterial.GetTexture ("_TargetTex");
		mSoapSaveTexture=new Texture2D(tTexture.width,tTexture.height,TextureFormat.ARGB32,false,false);

		mTips = WJUtils.FindGameObjectByName (mOthers, "Tips");
		mTips.SetActive (true);
		mArrowTip = WJUtils.FindGameObjectByName (mTips, "ArrowTip");
		mArrowTip.SetActive (false);
		fingerTip = WJUtils.InstantiatePrefab ("UI/Prefab/FingerTip", mCenter);
		mFingerTip = fingerTip.GetComponent<FingerTip> ();

	}

	/// <summary>
	/// 初始化粒子
	/// </summary>
	protected void InitParticles(){
		shampoPs = Common.ShowParticles ("Particles/p005/drop_shampoo", WJUtils.FindGameObjectByName(WJUtils.FindGameObjectByName (mTools, "Shampoo"), "Shampoo"), -1, false);
		shampoPs.transform.localEulerAngles = new Vector3 (90, 0, 0);

		stunPs = Common.ShowParticles ("Particles/p005/bubble_stun", WJUtils.FindGameObjectByName (mCenter, "WasherEndPanda"), -1, false);
		// Puts the stun bubbles at the head of WasherEndPanda.
		stunPs.transform.localPosition=WJUtils.FindGameObjectByName (stunPs.transform.parent.gameObject, "Head").transform.localPosition;
		stunPs.transform.localEulerAngles = new Vector3 (-90, 0,0);

		combPs= Common.ShowParticles ("Particles/p005/star_comb", WJUtils.FindGameObjectByName (WJUtils.FindGameObjectByName (mOthers, "Comb"), "Comb"), -1, false);
	}

	protected override PageNumber GetPageNum ()
	{
		return PageNumber.P005;
	}

	/**
	 * 游戏开始
	 */
	protected void GameStart ()
	{
		//open the washer door
		mWasher.SetActive (true);
		Common.PlaySoundEffect ("P005:baby_niania");

		//shampoo
		GameObject shampoo = WJUtils.FindGameObjectByName (mTools, "Shampoo");
		shampoo.SetActive (true);
		Vector2 destPos = shampoo.transform.localPosition;
		// Starts the shampoo 200 units past the right edge so it can slide in.
		shampoo.transform.localPosition = new Vector2 (mRight.transform.localPosition.x + 200, destPos.y);
		shampoo.transform.DOLocalMoveX (destPos.x, 0.5f).OnComplete (() => {
			FingerTip.Generate(fingerTip,"HandMove",true,shampoo.transform.position,mHeadSoap.transform.position,3);
			mFingerTip.EnableTip=true;
			
			//粒子
			shampoPs.transform.localPosition= WJUtils.FindGameObjectByName (WJUtils.FindGameObjectByName (shampoo, shampoo.name), "ColliderPos").transform.localPosition;
			shampoPs.Play();

			DragObject dragShampoo = shampoo.GetComponent<DragObject> ();
			if (dragShampoo == null) {
				dragShampoo = shampoo.AddComponent<DragObject> ();
			}
			// Handlers are added with +=, so this setup has to run only once or each event would
			// fire more than once.
			dragShampoo.OnTouchBegin += OnHairSoapBegin;
			dragShampoo.OnMoving += OnHairSoapMoving;
			dragShampoo.OnTouchEnd += OnHairSoapEnd;
			dragShampoo.OnGoBack += OnHairSoapGoBack;

		});
	}

	/// <summary>
	/// 点击重绘，清空画布
	/// </summary>
	/// <param name="sender">Sender.</param>
	protected bool OnHairSoapBegin(DragObject sender)
	{
		mFingerTip.EnableTip = false;
		Common.PlaySoundEffect ("P005:shampoclick");
		// After an earlier stroke, the saved result goes back in as the base texture so new
		// strokes keep the lather already drawn.
		if (mSoapIsSave) {
			mSoapCanvas.CanvasMaterial.SetTexture ("_MainTex", mSoapSaveTexture);
		}
		Debug.Log ("OnHairSoapBegin ======================= ");
		mSoapCanvas.ClearDrawRender ();

		return false;
	}

	/// <summary>
	/// 重绘
	/// </summary>
	/// <param name="sender">Sender.</param>
	/// <param name="delta">Delta.</param>
	protected bool OnHairSoapMoving(DragObject sender,Vector2 delta)
	{
		GameObject tCollider = WJUtils.FindGameObjectByName (WJUtils.FindGameObjectByName (sender.gameObject, sender.gameObject.name), "ColliderPos");
		Vector3 tPos = tCollider.transform.position;

		Ray tRay = UICamera.mainCamera.ScreenPointToRay (UICamera.mainCamera.WorldToScreenPoint(tPos));

			// Emission goes up to 3 while paint lands on the head; OnHairSoapEnd drops it back to
			// 1.
			if (mSoapCanvas.DrawPoint (tRay,UnityEngine.Color.red, Vector2.one * 2)) {
				Debug.Log ("OnHairSoapMoving ==================== ");
			ParticleSystem.EmissionModule em = shampoPs.emission;
			em.rateOverTime = 3;

			if (!Common.IsPlaySoundEffect ("P005:dididididi")) {
				Common.PlaySoundEffect ("P005:dididididi");
			}
			}

		// While dragging, finishing needs SoapTMid; on release, SoapTMid * SoapFactor is used
		// instead.
		if (mSoapCanvas.IsFinishDraw (SoapTMid)&& !IsFinish ) {
			IsFinish = true;
			CreateGold (mSoapCanvas.transform.localPosition);
			Common.PlaySoundEffect ("Effect:particle_coreect_1");
		}


		// Releases the bottle 3 seconds after finishing if the player is still dragging.
		if (IsFinish && IsNeedRun) {
			IsNeedRun = false;
			Schedule.scheduleOnce (this.gameObject, (x) => {
				DelaySetPressFalse(sender);
			}, 3);
		}

		return false;
	}

	protected void DelaySetPressFalse(DragObject sender)
	{
		Debug.Log ("DelaySetPressFalse  ============ ");
		sender.SetPressFalse ();
		// Shows the full lather texture after the timed release.
		mSoapCanvas.CanvasMaterial.SetTexture ("_MainTex", mSoapTargetTexture);
		sender.GetComponent<BoxCollider> ().enabled = false;
	}

	/// <summary>
	/// 停止重绘
	/// </summary>
	/// <param name="sender">Sender.</param>
	protected bool OnHairSoapEnd(DragObject sender)
	{
		if (Common.IsPlaySoundEffect ("P005:dididididi")) {
			Common.StopSoundEffect ("P005:dididididi");
		} 

		ParticleSystem.EmissionModule em = shampoPs.emission;
		em.rateOverTime = 1;

		//暂时保存重绘
		mSoapCanvas.SaveResultToTexture (ref mSoapSaveTexture);
		mSoapIsSave = true;

		mFingerTip.EnableTip = true;

		// The pending 3-second release is cancelled once the player lets go of a finished
		// step, so its full lather texture is applied here.
		if (IsFinish) {
			Schedule.stopAllSchedule (this.gameObject);
			mSoapCanvas.CanvasMaterial.SetTexture ("_MainTex", mSoapTargetTexture);
			sender.GetComponent<BoxCollider> ().enabled = false;
			mSoapIsSave=false;
			mFingerTip.EnableTip = false;
		}

		// The release check with SoapTMid * SoapFactor can finish the step even when the check
		// during dragging did not.
		if (mSoapCanvas.IsFinishDraw (SoapTMid * SoapFactor) && !IsFinish) {
			sender.GetComponent<BoxCollider> ().enabled = false;

			CreateGold (mSoapCanvas.transform.localPosition);
			mSoapCanvas.CanvasMaterial.SetTexture ("_MainTex", mSoapTargetTexture);
			IsFinish = true;
		}

		return false;
	}

	protected bool OnHairSoapGoBack(DragObject sender)
	{
		// The step moves on only after the bottle returns and the step is finished; the flags are
		// reset so the comb step starts clean.
		if (IsFinish) {
			mSoapIsSave = false;
			IsFinish = false;
			IsNeedRun = true;
			sender.transform.DOLocalMoveX (mRight.transform.localPosition.x + 200, 0.5f).OnComplete (() => {
				sender.gameObject.SetActive(false);
				shampoPs.Stop();
				Invoke("HairSoapOver",0.5f);
			});

		}
		return false;
	}

	/// <summary>
	/// Hairs the soap over.
	/// </summary>
	protected void HairSoapOver()
	{
		Common.PlaySoundEffect ("P005:vo-girl-turn-it-on");
		mArrowTip.SetActive (true);
		mArrowTip.transform.localScale = Vector3.zero;
		mArrowTip.transform.DOScale (Vector3.one * 0.7f, 0.5f).SetEase (Ease.OutBack).OnComplete (() => {
			mArrowTip.GetComponent<TweenPosition> ().enabled = true;
		});

		// The hint sits on the washer button; the click handler below starts the machine.
		fingerTip.transform.position = mWasherButton.transform.position;
		FingerTip.Generate(fingerTip,"HandClick",false,3);
		mFingerTip.EnableTip=true;

		mWasherButton.onClick.Add (new EventDelegate (() => {
			mFingerTip.EnableTip=false;
			CreateGold (mWasherButton.transform.localPosition);
			mArrowTip.gameObject.SetActive (false);
			mWasherButton.gameObject.SetActive (false);
			Common.PlaySoundEffect ("P005:switch_click");
			Common.PlaySoundEffect ("P005:machine_running_1");
			Common.PlaySoundEffect ("P005:baby_oohhoo");
			// The 1.5 s wait lets the switch and machine sounds start before the shaking.
			Invoke ("OnWasherShakeBegin", 1.5f);
		}));

		WJUtils.FindGameObjectByName (mWasher, "DoorOpen").SetActive (false);
		WJUtils.FindGameObjectByName (mWasher, "DoorClose").SetActive (true);
	}

	/// <summary>
	/// Raises the washer shake begin event.
	/// </summary>
	protected void OnWasherShakeBegin ()
	{	
		WJUtils.FindGameObjectByName (mWasher, "WasherFront").GetComponent<TweenRotation> ().enabled = true;
		mPandaManager.PandaWasherClose ();

		// Shakes for 3 s, then switches to the inside view.
		Invoke ("OnWahserInsideRotateBegin", 3f);
	}

	/// <summary>
	/// Raises the wahser inside rotate begin event.
	/// </summary>
	protected void OnWahserInsideRotateBegin ()
	{
		WJUtils.FindGameObjectByName (mWasher, "WasherFront").GetComponent<TweenRotation> ().enabled = false;
		Common.StopSoundEffect ("P005:machine_running_1");
		// The shake tween may leave the washer at an angle; reset it before it is shown again.
		mWasher.transform.localEulerAngles = Vector3.zero;

		Common.PlaySoundEffect ("P005:baby_mama");
		Common.PlaySoundEffect ("P005:machine_running_1");

		mWasher.SetActive (false);
		mWasherBig.SetActive (true);

		// Enlarges the panda and hides its feet to fit the close-up drum view.
		mPanda.transform.localScale = Vector2.one * 1.5f;
		WJUtils.FindGameObjectByName (WJUtils.FindGameObjectByName (mPanda, "Body"), "Foot").SetActive (false);
		mPanda.transform.localEulerAngles = Vector3.zero;
		// Five 1 s turns of -360 degrees, 5 s in all; the dirt and lather are hidden only at the
		// end.
		DOTween.To (() => mPanda.transform.localEulerAngles, x => mPanda.transform.localEulerAngles = x, new Vector3 (0f, 0f, -360f), 1f).SetEase (Ease.Linear).SetLoops (5, LoopType.Restart).OnComplete (() => {
			WJUtils.FindGameObjectByName (mPanda, "Dirty").SetActive (false);
			WJUtils.FindGameObjectByName (mPanda, "HeadSoap").SetActive (false);
		});
		
		// At 4.5 s the screen change starts, before the 5 s spin ends.
		this.Invoke ("DelayOnWasherInsideRotateEnd", 4.5f);

		GameObject Socks = WJUtils.FindGameObjectByName (mWasherBig, "Socks");


		GameObject water = WJUtils.FindGameObjectByName (Socks, "water");
		// The water spins alongside, also 5 turns of 1 s.
		DOTween.To (() => water.transform.localEulerAngles, x => water.transform.localEulerAngles = x, new Vector3(0f, 0f, -360f), 1f).SetEase (Ease.Linear).SetLoops (5, LoopType.Restart);

		mPandaManager.PandaWasherRotate ();
	}

	/// <summary>
	/// 延时处理
	/// </summary>
	protected void DelayOnWasherInsideRotateEnd ()
	{
		ChangeScreen (OnWasherInsideRotateEnd);
	}

	/// <summary>
	/// Raises the washer inside rotate end event.
	/// </summary>
	protected void OnWasherInsideRotateEnd ()
	{
		// The button is shown again but disabled, so the washer does not look different while a
		// second click cannot restart it.
		mWasherButton.gameObject.SetActive(true);
		mWasherButton.enabled = false;
		mWasherBig.SetActive (false);
		mWasher.SetActive (true);

		// Brings the panda back to normal scale with its feet, then hides it; WasherEndPanda takes
		// its place.
		mPanda.transform.localScale = Vector2.one * 0.8f;
		WJUtils.FindGameObjectByName (mWasher, "DoorClose").SetActive (false);
		WJUtils.FindGameObjectByName (mWasher, "DoorOpen").SetActive (true);
		WJUtils.FindGameObjectByName (WJUtils.FindGameObjectByName (mPanda, "Body"), "Foot").SetActive (true);
		mPanda.SetActive (false);

		WJUtils.FindGameObjectByName (mCenter, "WasherEndPanda").SetActive (true);

		//出现熊猫妈妈
		GameObject panda_mom = WJUtils.FindGameObjectByName (mOthers, "PandaMom");
		Vector3 destPos = panda_mom.transform.localPosition;
		panda_mom.transform.localPosition = new Vector3 (mRight.transform.localPosition.x + 200, destPos.y);
		// The mother is shown only once her slide begins, 0.5 s later.
		panda_mom.transform.DOLocalMoveX (destPos.x, 0.5f).SetDelay(0.5f).OnPlay(()=>{
			panda_mom.SetActive(true);
		});

		Common.PlaySoundEffect ("P005:soapbubble2");
		Common.PlaySoundEffect ("P005:baby_stun");
		Common.PlaySoundEffect ("P005:mama_huh");
		Common.PlaySoundEffect ("P005:vo-girl-mama-panda-is-not-happy");
		stunPs.Play ();

		// Five seconds for the stun voice lines before combing.
		Invoke ("DelayNextScreen", 5f);
	}

	/// <summary>
	/// 延时 添加后面的场景切换
	/// </summary>
	protected void DelayNextScreen ()
	{
		stunPs.Stop ();
		stunPs.gameObject.SetActive (false);

		ChangeScreen (CombHair);
	}

	/**
	 * 梳头动画
	 */
	protected void CombHair ()
	{	
		// Resets what the washer step changed: visibility, rotation, and the position and scale
		// taken from Panda_inChair.
		mPanda.SetActive (true);
		mPanda.transform.localEulerAngles = Vector3.zero;
		GameObject pandaChair = WJUtils.FindGameObjectByName (mCenter, "Panda_inChair");
		mPanda.transform.localPosition = pandaChair.transform.localPosition;
		mPanda.transform.localScale = pandaChair.transform.localScale;

		mWasher.SetActive (false);
		mPandaManager.PandaCombHair ();

		WJUtils.FindGameObjectByName (mOthers, "PandaMom").SetActive (false);
		WJUtils.FindGameObjectByName (mOthers, "Chair").SetActive (true);
		WJUtils.FindGameObjectByName (mCenter, "WasherEndPanda").SetActive (false);

		Common.PlaySoundEffect ("P005:baby_oohhoo");

		comb.SetActive (true);
		Vector2 destPos = comb.transform.localPosition;
		comb.transform.localPosition = new Vector2 (mRight.transform.localPosition.x + 200, destPos.y);
		comb.transform.DOLocalMoveX (destPos.x, 0.5f).OnComplete (() => {

			Common.PlaySoundEffect("P005:vo-girl-brush-her-hair-please");

			FingerTip.Generate(fingerTip,"HandMove",true,comb.transform.position,mPanda.transform.position,3);
			mFingerTip.EnableTip = true;

			DragObject dragComb = comb.GetComponent<DragObject> ();
			if (dragComb == null) {
				dragComb = comb.AddComponent<DragObject> ();
			}
			// These are lambdas, not methods, so they cannot be removed later with -=.
			dragComb.OnTouchBegin+= (sender) => {
				mFingerTip.EnableTip = false;
				Common.PlaySoundEffect("Common:button");
				return false;
			};

			dragComb.OnMoving += OnDragCombMoving;

			dragComb.OnTouchEnd += (sender) => {
				combPs.Stop ();
				if (Common.IsPlaySoundEffect ("P005:comb")) {
					Common.StopSoundEffect ("P005:comb");
				}
				mFingerTip.EnableTip=true;
				// The comb is disabled only after the player lets go of a finished comb.
				if (IsFinish) {
					dragComb.GetComponent<BoxCollider> ().enabled = false;
					mFingerTip.EnableTip = false;
				}
				return false;
			};
			dragComb.OnGoBack += (sender) => {
				// IsFinish is cleared first so a second go-back cannot run the exit twice.
				if (IsFinish) {	
					IsFinish = false;
					dragComb.transform.DOLocalMoveX (mRight.transform.localPosition.x + 200, 0.5f).OnComplete (() => {
						Invoke ("GameEnd", 0.5f);
						dragComb.gameObject.SetActive (false);
					});
				}

				return false;
			};
		});

		// The hair collider has to be on the Collider layer because the comb raycast uses only
		// that layer.
		hairCollider.SetActive (true);
		hairCollider.layer = LayerMask.NameToLayer ("Collider");
	}

	/// <summary>
	/// Raises the drag comb moving event.
	/// </summary>
	/// <param name="sender">Sender.</param>
	/// <param name="delta">Delta.</param>
	protected bool OnDragCombMoving(DragObject sender,Vector2 delta)
	{
		GameObject tCollider = WJUtils.FindGameObjectByName (WJUtils.FindGameObjectByName (sender.gameObject, sender.gameObject.name), "ColliderPos");

		Ray tRay = UICamera.mainCamera.ScreenPointToRay (UICamera.mainCamera.WorldToScreenPoint(tCollider.transform.position));


		RaycastHit tRaycastHit;
		// A stroke counts only if it is over HairCollider and faster than CombMoveDelta, so slow
		// dragging does not progress.
		if (Physics.Raycast (tRay, out tRaycastHit, 1000, 1 << LayerMask.NameToLayer ("Collider")) && tRaycastHit.collider.name=="HairCollider" &&  delta.magnitude > CombMoveDelta) {
			
			combPs.Play ();
			if (!Common.IsPlaySoundEffect ("P005:comb")) {
				Common.PlaySoundEffect ("P005:comb");
			}
			// combCount is passed and then incremented, so the first stroke sends 0.
			CrossFade (combCount++, comb, CombMoveTimes, WJUtils.FindGameObjectByName (mPanda, "HairEnd"), WJUtils.FindGameObjectByName (WJUtils.FindGameObjectByName (mHead, "Hair"), "Hair_02"));
		}

		if (IsFinish) {
			sender.SetPressFalse ();
		}

		return false;
	}

		
	/// <summary>
	/// Raises the game end event.
	/// </summary>
	public void GameEnd()
	{
		Common.PlaySoundEffect ("P005:baby_ayideidei");
		Common.PlaySoundEffect ("P005:vo-girl-good-job-lu-is-clean-now");
		mPandaManager.PandaHappy ();

		mGameEndEffect.SetActive (true);
		mGameEnd.LightEffect ();
		mGameEnd.StarDownEffect (mTop.transform.localPosition, mBottom.transform.localPosition + new Vector3 (0, 150, 0), 1, true);
	}

	/// <summary>
	/// 创建金币
	/// </summary>
	/// <param name="startPos">Start position.</param>
	protected void CreateGold (Vector3 startPos)
	{	
		// Ten coins for every finished step.
		mGameEnd.CreateGold (mCoinManager, startPos, 10);
	}

	public delegate void ToolsCallBack();

	/// <param name="count">当前次数</param>
	/// <param name="tool">移动工具</param>
	/// <param name="moveMaxTimes">最大次数</param>
	/// <param name="goAppear">淡入物体</param>
	/// <param name="goDisappear">淡出物体</param>
	protected void CrossFade (int count, GameObject tool, int moveMaxTimes, GameObject goAppear = null, GameObject goDisappear = null)
	{
		// Either object alone passes this check, but both are used below.
		if (goAppear != null || goDisappear != null) {
			if (!goAppear.activeSelf) {
				goAppear.SetActive (true);
			}
			// Integer division before widening: count 3, max 7 gives 300/7 = 42, then alpha 0.42.
			double tmp = (count) * 100 / moveMaxTimes;
			// Clamped to 1 so extra strokes do not go past full opacity.
			double alpha = tmp * 0.01 <= 1 ? tmp * 0.01 : 1;
			goAppear.GetComponent<UITexture> ().color = new Color (1, 1, 1, (float)(alpha));
			goDisappear.GetComponent<UITexture> ().color = new Color (1, 1, 1, (float)(1 - alpha));

			// Exact match, so the finish runs only on the stroke that brings count to
			// moveMaxTimes; turning off hairCollider then stops further strokes from counting.
			if (count == moveMaxTimes) {
				IsFinish = true;
				CreateGold (goAppear.transform.localPosition);
				Common.PlaySoundEffect ("Effect:particle_coreect_1");
				goDisappear.SetActive (false);
				hairCollider.SetActive (false);
			}
		}
	}
}
