using System;
using UnityEngine;
using DG.Tweening;
using System.Collections.Generic;

public class P014Scene : PBaseScene {
	public delegate void CallBack();

	#region override functions

	/// <summary>
	/// Raises the super awake event.
	/// </summary>
	protected override void SuperAwake () {		
		base.SuperAwake();		
		Initialize();
		InitParticles();
	}

	/// <summary>
	/// Raises the super start event.
	/// </summary>
	protected override void SuperStart () {
		base.SuperStart();	
		GameStart();		
		HideAds();
	}

	/// <summary>
	/// Raises the super destroy event.
	/// </summary>
	protected override void SuperDestroy () {
		base.SuperDestroy();
	}

	/// <summary>
	/// Raises the finish loading event.
	/// </summary>
	protected override void OnFinishLoading () {
		base.OnFinishLoading();
	}
	#endregion

	#region private functions

	/// <summary>
	/// Gets the page number.
	/// </summary>
	protected override PageNumber GetPageNum () {
		return PageNumber.P014;
	}

	protected void Initialize () {
		mBG_01 = WJUtils.FindGameObjectByName(mCenter,"bg_1");
		mBG_02 = WJUtils.FindGameObjectByName(mCenter,"bg_2");
		mPandas = WJUtils.FindGameObjectByName(mCenter,"Pandas");
		mPanda = WJUtils.FindGameObjectByName(mPandas,"Panda");
		mPandaManager = mPanda.GetComponent<P014PandaManager>();

		mGameEnd = mGameEndEffect.GetComponent<GameEndEffect>();
		mOthers = WJUtils.FindGameObjectByName(mCenter,"Others");
		foreach(Transform _childs in mBG_01.transform) {
			_childs.gameObject.SetActive(false);
		}
		foreach(Transform _childs in mPandas.transform) {
			_childs.gameObject.SetActive(false);
		}
		foreach(Transform _childs in mOthers.transform)
		{
			_childs.gameObject.SetActive(false);
		}
		mCabinetUp = WJUtils.FindGameObjectByName(mOthers,"wooden_02");
		mCabinetUpOriginPos = mCabinetUp.transform.localPosition;
		mCoinManager = WJUtils.FindGameObjectByName(mCenter,"CoinManager");
		//--PlaceShoeManager--
		mPlaceShoeManager = WJUtils.FindGameObjectByName(mOthers,"layer_wooden_shoe");
		mShoeCabinet = WJUtils.FindGameObjectByName(mPlaceShoeManager,"wooden_01");
		mShoePosManager = WJUtils.FindGameObjectByName(mPlaceShoeManager,"shoe_pos");
		mShoeCabinetOriginPos = mShoeCabinet.transform.localPosition;
		mShoes = WJUtils.FindGameObjectByName(mPlaceShoeManager,"shoe");
		mShoeOriginPos_01 = WJUtils.FindGameObjectByName(mPlaceShoeManager,"pos_shoe_1").transform.localPosition;
		mShoeOriginPos_02 = WJUtils.FindGameObjectByName(mPlaceShoeManager,"pos_shoe_2").transform.localPosition;
		mShoeOriginPos_03 = WJUtils.FindGameObjectByName(mPlaceShoeManager,"pos_shoe_3").transform.localPosition;

		foreach(Transform _childs in mShoeCabinet.transform) {
			_childs.gameObject.SetActive(false);
		}

		//--PlaceGloveManager--
		mPlaceGloveManager = WJUtils.FindGameObjectByName(mOthers,"layer_wooden_glove");
		mGloveCabinet = WJUtils.FindGameObjectByName(mPlaceGloveManager,"wooden_03");
		mGlovePosManager = WJUtils.FindGameObjectByName(mPlaceGloveManager,"glove_pos");
		mGloves = WJUtils.FindGameObjectByName(mPlaceGloveManager,"gloves");

		foreach(Transform _childs in mPlaceGloveManager.transform) {
			_childs.gameObject.SetActive(false);
		}
		foreach(Transform _childs in mGloves.transform) {
			_childs.gameObject.SetActive(false);
		}

		foreach(Transform _childs in mGlovePosManager.transform) {
			_childs.gameObject.SetActive(false);
		}
			
		//--PlaceSocksManager--
		mPlaceSocksManager = WJUtils.FindGameObjectByName(mOthers,"layer_wooden_socks");
		mSocksCabinet = WJUtils.FindGameObjectByName(mPlaceSocksManager,"wooden_04");
		mSocksPosManager = WJUtils.FindGameObjectByName(mPlaceSocksManager,"socks_pos");
		mSocks = WJUtils.FindGameObjectByName(mPlaceSocksManager,"socks");

		foreach(Transform _childs in mPlaceSocksManager.transform) {
			_childs.gameObject.SetActive(false);
		}
		// Unlike the gloves, sock children are left active; they stay hidden until their parent
		// layer is switched on.
		foreach(Transform _childs in mSocks.transform) {
			_childs.gameObject.SetActive(true);
		}
		foreach(Transform _childs in mSocksPosManager.transform) {
			_childs.gameObject.SetActive(false);
		}
		CanDragList = new List<string>();

		fingerTip = WJUtils.InstantiatePrefab("UI/Prefab/FingerTip", mCenter);
		mFingerTip = fingerTip.GetComponent<FingerTip>();
		mFingerTip.EnableTip = false;
	}

	protected void InitParticles () {
		// The star particles are created once here and only moved and played at the end of the
		// scene.
		starPs = Common.ShowParticles("Particles/p014/star_final",mOthers,-1,false);
	}

	//游戏开始
	protected void GameStart () {
		Common.PlaySoundEffect("P014:vo-girl-what-mess");
		mBG_01.SetActive(true);
		mBG_02.SetActive(false);
		WJUtils.FindGameObjectByName(mBG_01,"TV_purple_vague").SetActive(true);
		WJUtils.FindGameObjectByName(mBG_01,"wooden_06").SetActive(true);
		WJUtils.FindGameObjectByName(mBG_01,"bg").SetActive(true);
		GameObject mPandaWithSocks = WJUtils.FindGameObjectByName(mPandas,"PandaWithSocks");
		mPandaWithSocks.SetActive(true);
		Vector3 _initPos = mPandaWithSocks.transform.localPosition;
		// The panda starts 50 units below the bottom anchor, rises into place over 1 second, then
		// after a 2 second pause sinks back down before the shoe rounds begin.
		mPandaWithSocks.transform.localPosition = new Vector3(_initPos.x,mBottom.transform.localPosition.y - 50);
		mPandaWithSocks.transform.DOLocalMoveY(_initPos.y,1).OnComplete(delegate() {
			Common.PlaySoundEffect("P014:baby_oho");
			mPandaWithSocks.transform.DOLocalMoveY(mBottom.transform.localPosition.y - 50,1).SetDelay(2).OnComplete(delegate() {
				ChangeScreen(PlaceShoesFirst);	
			});
		});
	}

	//放置鞋子(第一拨)
	protected void PlaceShoesFirst () {
		fingerTip.SetActive(true);
		CanDragList.Clear();
		IsCompleted = false;
		StartPosParent = mShoes;
		EndPosParent = mShoePosManager;

		mBG_01.SetActive(false);
		mBG_02.SetActive(true);
		WJUtils.FindGameObjectByName(mPandas,"PandaWithSocks").SetActive(false);
		mPlaceShoeManager.SetActive(true);
		mShoeCabinet.SetActive(true);
		// Round one uses cabinet children 0 to 2, round two 3 to 5 and round three 6 to 8, so the
		// cabinet and slot holder must each keep at least nine children in that order.
		for(int i = 0; i < 3; i++) {
			mShoeCabinet.transform.GetChild(i).gameObject.SetActive(true);
			CanDragList.Add(mShoeCabinet.transform.GetChild(i).name);
		}
		for(int i = 0; i < 3; i++) {
			mShoePosManager.transform.GetChild(i).gameObject.SetActive(true);
			// The slot's own texture is hidden; it serves only as a drop target and hint anchor.
			mShoePosManager.transform.GetChild(i).gameObject.GetComponent<UITexture>().enabled = false;
		}

		Common.PlaySoundEffect("P014:door_move");
		Common.PlaySoundEffect("P014:vo-girl-pair-those-shoes");
		mShoeCabinet.transform.localPosition = new Vector3(mLeft.transform.localPosition.x - 400,mShoeCabinetOriginPos.y);
		mShoeCabinet.transform.DOLocalMoveX(mShoeCabinetOriginPos.x,mShoeCabinetTime).SetDelay(0.5f).SetEase(Ease.OutBack).OnComplete(delegate() {			
			// The finger hint repeats every 4 seconds, starting at once, and only after the
			// cabinet has slid in so it points at final slot positions.
			InvokeRepeating("RandomFingerTip",0.0f,4.0f);
			mFingerTip.EnableTip = true;

			foreach(string thisName in CanDragList) {
				// Each open slot is named after its item plus "_pos", and gets one hint circle
				// that is hidden when the matching item is placed.
				CreateCircelTip(WJUtils.FindGameObjectByName(EndPosParent,thisName + "_pos"));
			}
		});

		// The three shoes in each round fill the three start spots in a shuffled order: the first
		// shoe takes spot 3, the second spot 1, the third spot 2.
		ShoeEnterIntoScene(WJUtils.FindGameObjectByName(mShoes,"shoe_01"),mShoeOriginPos_03);
		ShoeEnterIntoScene(WJUtils.FindGameObjectByName(mShoes,"shoe_02"),mShoeOriginPos_01);
		ShoeEnterIntoScene(WJUtils.FindGameObjectByName(mShoes,"shoe_03"),mShoeOriginPos_02);
	}

	//放置鞋子(第二拨)
	protected void PlaceShoesSecond () {
		// The previous round's repeating hint is cancelled first; otherwise InvokeRepeating would
		// stack a second timer and hints would fire twice as often.
		CancelInvoke("RandomFingerTip");
		IsCompleted = false;
		CanDragList.Clear();
		mShoeCabinet.SetActive(true);
		for(int i = 3; i < 6; i++) {
			mShoeCabinet.transform.GetChild(i).gameObject.SetActive(true);
			CanDragList.Add(mShoeCabinet.transform.GetChild(i).name);
		}
		for(int i = 3; i < 6; i++) {
			mShoePosManager.transform.GetChild(i).gameObject.SetActive(true);
			mShoePosManager.transform.GetChild(i).gameObject.GetComponent<UITexture>().enabled = false;
		}

		Common.PlaySoundEffect("P014:door_move");
		Common.PlaySoundEffect("P014:vo-girl-hmm-where-should-these-go");
		mShoeCabinet.transform.localPosition = new Vector3(mLeft.transform.localPosition.x - 400,mShoeCabinetOriginPos.y);
		mShoeCabinet.transform.DOLocalMoveX(mShoeCabinetOriginPos.x,mShoeCabinetTime).SetEase(Ease.OutBack).SetDelay(0.5f).OnComplete(delegate() {
			foreach(string thisName in CanDragList) {
				CreateCircelTip(WJUtils.FindGameObjectByName(EndPosParent,thisName + "_pos"));
			}

			InvokeRepeating("RandomFingerTip",0.0f,4.0f);
			mFingerTip.EnableTip = false;
			mFingerTip.EnableTip = true;
		});

		ShoeEnterIntoScene(WJUtils.FindGameObjectByName(mShoes,"shoe_04"),mShoeOriginPos_03);
		ShoeEnterIntoScene(WJUtils.FindGameObjectByName(mShoes,"shoe_05"),mShoeOriginPos_01);
		ShoeEnterIntoScene(WJUtils.FindGameObjectByName(mShoes,"shoe_06"),mShoeOriginPos_02);
	}

	//放置鞋子(第三拨)
	protected void PlaceShoeThird () {
		CancelInvoke("RandomFingerTip");
		IsCompleted = false;
		CanDragList.Clear();
		mShoeCabinet.SetActive(true);
		for(int i = 6; i < 9; i++) {
			mShoeCabinet.transform.GetChild(i).gameObject.SetActive(true);
			CanDragList.Add(mShoeCabinet.transform.GetChild(i).name);
		}
		for(int i = 6; i < 9; i++) {
			mShoePosManager.transform.GetChild(i).gameObject.SetActive(true);
			mShoePosManager.transform.GetChild(i).gameObject.GetComponent<UITexture>().enabled = false;
		}

		Common.PlaySoundEffect("P014:door_move");
		Common.PlaySoundEffect("P014:vo-girl-can-you-do-more");
		mShoeCabinet.transform.localPosition = new Vector3(mLeft.transform.localPosition.x - 400,mShoeCabinetOriginPos.y);
		mShoeCabinet.transform.DOLocalMoveX(mShoeCabinetOriginPos.x,mShoeCabinetTime).SetEase(Ease.OutBack).SetDelay(0.5f).OnComplete(delegate() {
			foreach(string thisName in CanDragList) {
				CreateCircelTip(WJUtils.FindGameObjectByName(EndPosParent,thisName + "_pos"));
			}

			InvokeRepeating("RandomFingerTip",0.0f,4.0f);
			// Turning the tip off and then on appears to restart it for the new round.
			mFingerTip.EnableTip = false;
			mFingerTip.EnableTip = true;
		});

		ShoeEnterIntoScene(WJUtils.FindGameObjectByName(mShoes,"shoe_07"),mShoeOriginPos_03);
		ShoeEnterIntoScene(WJUtils.FindGameObjectByName(mShoes,"shoe_08"),mShoeOriginPos_01);
		ShoeEnterIntoScene(WJUtils.FindGameObjectByName(mShoes,"shoe_09"),mShoeOriginPos_02);
	}

	//放置鞋子（通用函数）
	protected void ShoeEnterIntoScene (GameObject shoe, Vector3 shoePos) {
		shoe.SetActive(true);
		// Random.Range with int arguments excludes the upper bound, so shoes enter tilted 10 to 30
		// degrees.
		int _randomAngle = UnityEngine.Random.Range(10,31);
		shoe.transform.localEulerAngles = new Vector3(0,0,_randomAngle);
		// Shoes start 150 units past the right edge and slide in horizontally, keeping the target
		// height.
		shoe.transform.localPosition = new Vector3(mRight.transform.localPosition.x + 150,shoePos.y);
		// Dragging is only attached after the slide ends, so items cannot be grabbed mid-flight.
		shoe.transform.DOLocalMoveX(shoePos.x,1).SetDelay(0.5f).OnComplete(delegate() {
			AddDragShoe(shoe);		
		});
	}

	//添加拖动(鞋子)
	protected void AddDragShoe (GameObject go) {
		// Any earlier DragObject is removed first so its handlers are not attached twice.
		if(go.GetComponent<DragObject>() != null) {
			Destroy(go.GetComponent<DragObject>());
		}
		DragObject dragObject = go.AddComponent<DragObject>();
		dragObject.TouchEffectPositionBy = Vector3.zero;
		dragObject.OnTouchBegin += OnDragShoeBegin;
		dragObject.OnTouchEnd += OnDragShoeEnd;
	}

	//开始拖动(鞋子)
	protected bool OnDragShoeBegin (DragObject sender) {
		mFingerTip.EnableTip = false;
		Common.PlaySoundEffect("Common:button");
		dragItemOriginPos = sender.transform.localPosition;
		return false;
	}

	//结束拖动(鞋子)
	protected bool OnDragShoeEnd (DragObject sender) {
		bool _Flag = false;
		mFingerTip.EnableTip = true;
		Ray _ray = UICamera.mainCamera.ScreenPointToRay(UICamera.mainCamera.WorldToScreenPoint(sender.transform.position));
		RaycastHit _hit;
		// The ray is cast from the dragged item's own screen position, not the touch point, and
		// only against the "Collider" layer; a drop counts only when the hit collider is named
		// exactly as the item plus "_pos", so renaming either side in the scene silently makes
		// that item undroppable.
		if(Physics.Raycast(_ray,out _hit,1000,1 << LayerMask.NameToLayer("Collider"))) {
			if(_hit.collider.name == sender.name + "_pos") {
				WJUtils.FindComponent<TweenRotation> (sender.gameObject, sender.gameObject.name).enabled = false;
				CanDragList.Remove(sender.name);
				HideCiecleTip(WJUtils.FindGameObjectByName(EndPosParent,sender.name + "_pos"));
				CreateGold(_hit.collider.transform.localPosition);
				_Flag = true;
				sender.transform.localScale = _hit.collider.transform.transform.localScale;
				Common.PlaySoundEffect("P014:vo-girl-encourage");
			}
		}

		if(_Flag == true) {
			// The collider is disabled so a placed item can no longer be picked up or dragged out
			// of its slot.
			sender.GetComponent<BoxCollider>().enabled = false;
			// The item first takes the slot's scale, then shrinks by 0.05 on x and y; for a slot
			// scaled 1 the final scale is 0.95.
			sender.transform.localScale -= new Vector3(0.05f,0.05f);
			MoveToTargetEffect(sender.gameObject,_hit.collider.transform.localEulerAngles);
			// The count is only raised when the snap tween finishes, so the round cannot advance
			// before the last item has visibly landed.
			sender.transform.DOLocalMove(_hit.collider.transform.localPosition,0.8f).SetEase(Ease.OutBack).OnComplete(delegate() {
				// Reparenting to the cabinet makes the placed shoe slide out with the cabinet when
				// GONextShoe moves it off screen.
				sender.transform.SetParent(mShoeCabinet.transform);
				mShoeDragCorrectCount++;
				// One shared counter spans all three shoe rounds, so the checks at 3, 6 and 9 are
				// cumulative totals; IsCompleted keeps a round from advancing twice, and each
				// round setup resets it to false.
				if(mShoeDragCorrectCount == 3 && IsCompleted == false) {
					IsCompleted = true;
					GONextShoe(PlaceShoesSecond);
				} 
				if(mShoeDragCorrectCount == 6 && IsCompleted == false) {
					IsCompleted = true;
					GONextShoe(PlaceShoeThird);
				}
				if(mShoeDragCorrectCount == 9 && IsCompleted == false) {
					IsCompleted = true;
					Invoke("PandaMoveIn",0.5f);
				}
			});
		}
		return _Flag;
	}

	//切换下一拨鞋子
	protected void GONextShoe (CallBack callBack) {
		Common.PlaySoundEffect("P014:door_move");
		mFingerTip.EnableTip = false;
		// The cabinet slides off to the left, and only then are its children and slots hidden and
		// the next round started, so the swap is never seen on screen.
		mShoeCabinet.transform.DOLocalMoveX(mLeft.transform.localPosition.x - 400,mShoeCabinetTime).SetDelay(0.2f).SetEase(Ease.OutBack).OnComplete(delegate() {
			foreach(Transform _childs in mShoeCabinet.transform) {
				_childs.gameObject.SetActive(false);
			}
			foreach(Transform _childs in mShoePosManager.transform) {
				_childs.gameObject.SetActive(false);
			}
			mShoeCabinet.SetActive(false);
			callBack();
		});
	}

	//PandaMoveIn
	protected void PandaMoveIn () {
		mFingerTip.EnableTip = false;
		Common.PlaySoundEffect("P014:baby_wow");
		GameObject mPandaFeelGood = WJUtils.FindGameObjectByName(mPandas,"PandaFeelGood");
		mPandaFeelGood.SetActive(true);		
		Vector3 _initPos = mPandaFeelGood.transform.localPosition;
		// PandaFeelGood rises from the bottom edge, rocks to 5 degrees and back once (two yoyo
		// loops), then drops 350 units below the bottom before the glove round.
		mPandaFeelGood.transform.localPosition = new Vector3(_initPos.x,mBottom.transform.localPosition.y);
		mPandaFeelGood.transform.DOLocalMoveY(_initPos.y,0.5f).OnComplete(delegate() {
			mPandaFeelGood.transform.DORotate(new Vector3(0,0,5),0.5f).SetEase(Ease.Linear).SetLoops(2,LoopType.Yoyo).OnComplete(delegate() {
				mPandaFeelGood.transform.DOLocalMoveY(mBottom.transform.localPosition.y - 350,0.5f).OnComplete(delegate() {
					mPandaFeelGood.SetActive(false);
					ChangeScreen(PlaceGlove);
				});
			});
		});
	}

	//放手套
	protected void PlaceGlove () {
		CancelInvoke("RandomFingerTip");
		CanDragList.Clear();
		StartPosParent = mGloves;
		EndPosParent = mGlovePosManager;

		mPlaceShoeManager.SetActive(false);
		mPlaceGloveManager.SetActive(true);
		Common.PlaySoundEffect("P014:vo-girl-now-put-gloves-to-their-places");
		mCabinetUp.SetActive(true);
		mCabinetUp.transform.localPosition =  new Vector3(mCabinetUpOriginPos.x,mTop.transform.localPosition.y);
		mCabinetUp.transform.DOLocalMoveY(mCabinetUpOriginPos.y,0.5f).SetDelay(0.5f).OnComplete(delegate() {
			mGloveCabinet.SetActive(true);
			mGloves.SetActive(true);
			mGlovePosManager.SetActive(true);
			foreach(Transform _Childs in mGlovePosManager.transform) {
				_Childs.gameObject.SetActive(true);
				_Childs.gameObject.GetComponent<UITexture>().enabled = false;
			}
			foreach(Transform _Childs in mGloves.transform) {
				CanDragList.Add(_Childs.name);
			}

			Common.PlaySoundEffect("P014:draweropen");
			Vector3 _initPos = mGloveCabinet.transform.localPosition;
			// The drawer starts at the upper cabinet's origin and drops to its own scene position,
			// so it appears to open out of the upper cabinet.
			mGloveCabinet.transform.localPosition = mCabinetUpOriginPos;
			mGloveCabinet.transform.DOLocalMoveY(_initPos.y,0.5f).OnComplete(delegate() {				
				foreach(string thisName in CanDragList) {
					CreateCircelTip(WJUtils.FindGameObjectByName(EndPosParent,thisName + "_pos"));
				}

				InvokeRepeating("RandomFingerTip",0.0f,4.0f);
				mFingerTip.EnableTip = false;
				mFingerTip.EnableTip = true;
			});

			GloveEnterIntoScene(WJUtils.FindGameObjectByName(mGloves,"glove_01"),WJUtils.FindGameObjectByName(mPlaceGloveManager,"pos_glove_3").transform.localPosition);
			GloveEnterIntoScene(WJUtils.FindGameObjectByName(mGloves,"glove_02"),WJUtils.FindGameObjectByName(mPlaceGloveManager,"pos_glove_4").transform.localPosition);
			GloveEnterIntoScene(WJUtils.FindGameObjectByName(mGloves,"glove_03"),WJUtils.FindGameObjectByName(mPlaceGloveManager,"pos_glove_1").transform.localPosition);
			GloveEnterIntoScene(WJUtils.FindGameObjectByName(mGloves,"glove_04"),WJUtils.FindGameObjectByName(mPlaceGloveManager,"pos_glove_2").transform.localPosition);

		});
	}

	//手套滑入
	protected void GloveEnterIntoScene (GameObject glove, Vector3 glovePos) {
		glove.SetActive(true);
		// Gloves and socks enter tilted anywhere from -30 to 30 degrees, rising from 200 units
		// below the bottom edge.
		int _randomAngle = UnityEngine.Random.Range(-30,31);
		glove.transform.localEulerAngles = new Vector3(0,0,_randomAngle);
		glove.transform.localPosition = new Vector3(glovePos.x,mBottom.transform.localPosition.y - 200);
		glove.transform.DOLocalMoveY(glovePos.y,0.5f).SetDelay(0.5f).OnComplete(delegate() {
			AddDragGlove(glove);
		});
	}

	//添加拖动（手套）
	protected void AddDragGlove (GameObject glove) {
		if(glove.GetComponent<DragObject>() != null) {
			Destroy(glove.GetComponent<DragObject>());
		}
		DragObject dragObject = glove.AddComponent<DragObject>();
		dragObject.TouchEffectPositionBy = Vector3.zero;
		dragObject.OnTouchBegin += OnDragGloveBegin;
		dragObject.OnTouchEnd += OnDragGloveEnd;
	}

	//开始拖动（手套）
	protected bool OnDragGloveBegin (DragObject sender) {
		Common.PlaySoundEffect("Common:button");
		dragItemOriginPos = sender.transform.localPosition;
		mFingerTip.EnableTip = false;
		return false;
	}

	//结束拖动（手套）
	protected bool OnDragGloveEnd (DragObject sender) {
		// Unlike the shoe and sock handlers, this resets IsCompleted on every drop, so the guard
		// below relies on the count reaching exactly 4 only once.
		IsCompleted = false;
		bool _Flag = false;
		mFingerTip.EnableTip = true;
		Ray _ray = UICamera.mainCamera.ScreenPointToRay(UICamera.mainCamera.WorldToScreenPoint(sender.transform.position));
		RaycastHit _hit;
		if(Physics.Raycast(_ray,out _hit,1000,1 << LayerMask.NameToLayer("Collider"))) {
			if(_hit.collider.name == sender.name + "_pos") {
				WJUtils.FindComponent<TweenRotation> (sender.gameObject, sender.gameObject.name).enabled = false;
				CanDragList.Remove(sender.name);
				HideCiecleTip(WJUtils.FindGameObjectByName(EndPosParent,sender.name + "_pos"));
				CreateGold(_hit.collider.transform.localPosition);
				_Flag = true;
				sender.transform.localScale = _hit.collider.transform.transform.localScale;
				Common.PlaySoundEffect("P014:vo-girl-encourage");
			}
		}
		if(_Flag == true) {
			sender.GetComponent<BoxCollider>().enabled = false;
			sender.transform.localScale -= new Vector3(0.05f,0.05f);			
			MoveToTargetEffect(sender.gameObject,_hit.collider.transform.localEulerAngles);
			sender.transform.DOLocalMove(_hit.collider.transform.localPosition,0.8f).SetEase(Ease.OutBack).OnComplete(delegate() {
				mGloveDragCorrectCount++;
				sender.transform.SetParent(mGloveCabinet.transform);
				// Four gloves end the round; the drawer closes by moving back to the upper
				// cabinet's origin height before the sock round starts.
				if(mGloveDragCorrectCount == 4 && IsCompleted == false) {
					IsCompleted = true;
					Common.PlaySoundEffect("P014:drawerclose");
					mGloveCabinet.transform.DOLocalMoveY(mCabinetUpOriginPos.y,0.5f).SetDelay(0.2f).OnComplete(PlaceScoks);
				}
			});
		}
		return _Flag;	
	}

	//放袜子
	protected void PlaceScoks () {
		CancelInvoke("RandomFingerTip");
		IsCompleted = false;
		CanDragList.Clear();
		StartPosParent = mSocks;
		EndPosParent = mSocksPosManager;
		Common.PlaySoundEffect("P014:vo-girl-pair-socks-please");


		mPlaceGloveManager.SetActive(false);
		mPlaceSocksManager.SetActive(true);
		mSocksPosManager.SetActive(true);
		foreach(Transform _Childs in mSocksPosManager.transform) {
			_Childs.gameObject.SetActive(true);
			_Childs.GetComponent<UITexture>().enabled = false;
		}

		foreach(Transform _Childs in mSocks.transform) {
			CanDragList.Add(_Childs.name);
		}

		Common.PlaySoundEffect("P014:draweropen");
		mSocksCabinet.SetActive(true);		
		mSocksPosManager.SetActive(true);
		mSocks.SetActive(true);
		Vector3 _initPos = mSocksCabinet.transform.localPosition;
		mSocksCabinet.transform.localPosition = mCabinetUpOriginPos;
		mSocksCabinet.transform.DOLocalMoveY(_initPos.y,0.5f).SetDelay(0.5f).OnComplete(delegate() {
			foreach(string thisName in CanDragList) {
				CreateCircelTip(WJUtils.FindGameObjectByName(EndPosParent,thisName + "_pos"));
			}

			InvokeRepeating("RandomFingerTip",0.0f,4.0f);
			mFingerTip.EnableTip = false;
			mFingerTip.EnableTip = true;
		});

		SocksEnterIntoScene(WJUtils.FindGameObjectByName(mSocks,"socks_01"),WJUtils.FindGameObjectByName(mPlaceSocksManager,"pos_socks_2").transform.localPosition);
		SocksEnterIntoScene(WJUtils.FindGameObjectByName(mSocks,"socks_02"),WJUtils.FindGameObjectByName(mPlaceSocksManager,"pos_socks_4").transform.localPosition);
		SocksEnterIntoScene(WJUtils.FindGameObjectByName(mSocks,"socks_03"),WJUtils.FindGameObjectByName(mPlaceSocksManager,"pos_socks_5").transform.localPosition);
		SocksEnterIntoScene(WJUtils.FindGameObjectByName(mSocks,"socks_04"),WJUtils.FindGameObjectByName(mPlaceSocksManager,"pos_socks_1").transform.localPosition);
		SocksEnterIntoScene(WJUtils.FindGameObjectByName(mSocks,"socks_05"),WJUtils.FindGameObjectByName(mPlaceSocksManager,"pos_socks_3").transform.localPosition);
	}

	//袜子滑入屏幕
	protected void SocksEnterIntoScene (GameObject sock, Vector3 sockPos) {
		sock.SetActive(true);
		int _randomAngle = UnityEngine.Random.Range(-30,31);
		sock.transform.localEulerAngles = new Vector3(0,0,_randomAngle);
		sock.transform.localPosition = new Vector3(sockPos.x,mBottom.transform.localPosition.y - 200);
		sock.transform.DOLocalMoveY(sockPos.y,0.5f).SetDelay(0.5f).OnComplete(delegate() {
			AddDragSocks(sock);
		});
	}

	//添加拖动（袜子）
	protected void AddDragSocks(GameObject sock) {
		if(sock.GetComponent<DragObject>() != null) {
			Destroy(sock.GetComponent<DragObject>());
		}
		DragObject dragObject = sock.AddComponent<DragObject>();
		dragObject.TouchEffectPositionBy = Vector3.zero;
		dragObject.OnTouchBegin += OnDragSockBegin;
		dragObject.OnTouchEnd += OnDragSocksEnd;
	}

	//开始拖动（袜子）
	protected bool OnDragSockBegin (DragObject sender) {
		Common.PlaySoundEffect("Common:button");
		dragItemOriginPos = sender.transform.localPosition;
		mFingerTip.EnableTip = false;
		return false;
	}

	//结束拖动（袜子）
	protected bool OnDragSocksEnd (DragObject sender) {
		bool _Flag = false;
		mFingerTip.EnableTip = true;
		Ray _ray = UICamera.mainCamera.ScreenPointToRay(UICamera.mainCamera.WorldToScreenPoint(sender.transform.position));
		RaycastHit _hit;
		if(Physics.Raycast(_ray,out _hit,1000,1 << LayerMask.NameToLayer("Collider"))) {
			if(_hit.collider.name == sender.name + "_pos") {
				WJUtils.FindComponent<TweenRotation> (sender.gameObject, sender.gameObject.name).enabled = false;
				CanDragList.Remove(sender.name);
				HideCiecleTip(WJUtils.FindGameObjectByName(EndPosParent,sender.name + "_pos"));
				CreateGold(_hit.collider.transform.localPosition);
				Common.PlaySoundEffect("P014:vo-girl-encourage");
				_Flag = true;
				sender.transform.localScale = _hit.collider.transform.transform.localScale;
			}
		}
		if(_Flag == true) {
			sender.GetComponent<BoxCollider>().enabled = false;
			sender.transform.localScale -= new Vector3(0.05f,0.05f);			
			MoveToTargetEffect(sender.gameObject,_hit.collider.transform.localEulerAngles);
			sender.transform.DOLocalMove(_hit.collider.transform.localPosition,0.8f).SetEase(Ease.OutBack).OnComplete(delegate() {
				mSocksDragCorrectCount++;
				sender.transform.SetParent(mSocksCabinet.transform);
				// Five socks end the round and lead to the end screen once the drawer has closed.
				if(mSocksDragCorrectCount == 5 && IsCompleted == false) {
					IsCompleted = true;
					Common.PlaySoundEffect("P014:drawerclose");
					mSocksCabinet.transform.DOLocalMoveY(mCabinetUpOriginPos.y,0.5f).SetDelay(0.2f).OnComplete(delegate() {
						mFingerTip.EnableTip = false;
						ChangeScreen(GameEnd);
					});
				}
			});
		}
		return _Flag;
	}

	//游戏结束
	protected void GameEnd () {
		// The stars are placed 500 units to the right of wooden_05 on the first background.
		starPs.transform.localPosition = WJUtils.FindGameObjectByName(mBG_01,"wooden_05").transform.localPosition + new Vector3(500,0);
		starPs.Play();
		Common.PlaySoundEffect("P014:baby_han");
		Common.PlaySoundEffect("P014:vo-girl-you-did-good-job-thank-you");
		mPanda.SetActive(true);
		mPandaManager.PandaGameEnd();
		mBG_01.SetActive(true);
		WJUtils.FindGameObjectByName(mBG_01,"TV_purple_vague").SetActive(true);
		WJUtils.FindGameObjectByName(mBG_01,"wooden_06").SetActive(false);
		WJUtils.FindGameObjectByName(mBG_01,"wooden_05").SetActive(true);
		mBG_02.SetActive(false);
		mCabinetUp.SetActive(false);
		mPlaceSocksManager.SetActive(false);
		mGameEndEffect.SetActive(true);
		mGameEnd.LightEffect();
		mGameEnd.StarDownEffect(mTop.transform.localPosition,mBottom.transform.localPosition + new Vector3(0,100),1,true); 
	}
	#endregion

	#region 私有函数（通用）
	//选择提示的随机拖动物体
	protected void RandomFingerTip () {
		Debug.Log("<color=red>CanDragList.Count ====== </color> " + CanDragList.Count);
		// With nothing left to drag, no finger hint is shown; the repeating call keeps running
		// until a round setup cancels it.
		if(CanDragList.Count > 0) {
			int _index = WJUtils.RandomInt(CanDragList.Count);
			Debug.Log("CanDragList[index]  ============ " + CanDragList[_index]);
			// The hint needs StartPosParent and EndPosParent to match the current round, so every
			// round setup must set them before the hint starts repeating.
			Vector3 _startPos = WJUtils.FindGameObjectByName(StartPosParent,CanDragList[_index]).transform.position;
			Vector3 _endPos = WJUtils.FindGameObjectByName(EndPosParent,CanDragList[_index] + "_pos").transform.position;
			FingerTip.Generate(fingerTip,null,true,_startPos,_endPos);
		}
	}

	///创建能接收物体的提示圈
	protected void CreateCircelTip (GameObject circleTipParent) {
		Debug.Log("circleTipParent  ================= " + circleTipParent.name);
		GameObject circleTip = WJUtils.InstantiatePrefab("UI/Prefab/CircleTip",circleTipParent);
		Debug.Log("circleTip  ================= " + circleTip.name);
		circleTip.name = "CircleTip";
		circleTip.transform.localPosition = Vector3.zero;
		CircleTip _circleTip = circleTip.GetComponent<CircleTip>();
		_circleTip.EnableTip = true;
	}

	//隐藏能接收物体的提示圈
	protected void HideCiecleTip (GameObject circleTipParent) {
		// This expects the slot to hold a child named "CircleTip", which CreateCircelTip makes by
		// renaming the new instance.
		CircleTip _circleTip = WJUtils.FindComponent<CircleTip>(circleTipParent,"CircleTip");
		_circleTip.EnableTip = false;
		_circleTip.gameObject.SetActive(false);
	}

	// Euler z is read back in 0..360; above 180 it is mapped to the negative side, as the targets
	// below are, so both ends of a rotation tween lie on the same side.
	private Vector3 SignedLocalAngles (GameObject go) {
		Vector3 angles = go.transform.localEulerAngles;
		return new Vector3(angles.x,angles.y,(angles.z > 180) ? (angles.z - 360) : angles.z);
	}

	//物体到达目标位置时的旋转效果
	protected void MoveToTargetEffect (GameObject go,Vector3 targetLocalAngles) {
		// RandomInt(2) picks between a direct rotation and a full-spin rotation.
		int _random = WJUtils.RandomInt(2);
		if(_random == 1) {
			// Euler z from Unity is in 0..360; values above 180 are mapped to the negative side,
			// e.g. 350 becomes -10, so the tween turns the short way.
			float _multiple = (targetLocalAngles.z > 180) ? (targetLocalAngles.z - 360) : targetLocalAngles.z;
			targetLocalAngles = new Vector3(targetLocalAngles.x,targetLocalAngles.y,_multiple);
			DOTween.To(() => SignedLocalAngles(go),x => go.transform.localEulerAngles = x,targetLocalAngles,mRotateTime).SetEase(Ease.OutBack);
		} else {
			float _multiple = (targetLocalAngles.z > 180) ? (targetLocalAngles.z - 360) : targetLocalAngles.z;
			targetLocalAngles = new Vector3(targetLocalAngles.x,targetLocalAngles.y,_multiple);
			// On the other branch, adding 360 makes the item spin a full turn before settling;
			// both branches land on the same visible angle.
			DOTween.To(() => SignedLocalAngles(go),x => go.transform.localEulerAngles = x,targetLocalAngles + new Vector3(0,0,360),mRotateTime).SetEase(Ease.OutBack);
		}
	}

	//在某处生成金币
	protected void CreateGold (Vector3 startPos) {
		// Each correct drop spawns coins at the slot's local position; 10 is passed through to
		// CreateGold.
		mGameEnd.CreateGold(mCoinManager,startPos,10);
	}
	#endregion
		
	#region 面板

	/// <summary>
	/// 熊猫.
	/// </summary>
	private GameObject mPandas;

	/// <summary>
	/// 熊猫.
	/// </summary>
	private GameObject mPanda;

	/// <summary>
	/// 整理管理器（熊猫内管理器）
	/// </summary>
	private P014PandaManager mPandaManager;

	/// <summary>
	/// 游戏最后的光效
	/// </summary>
	private GameEndEffect mGameEnd;

	/// <summary>
	/// 橱柜
	/// </summary>
	private GameObject mOthers;

	/// <summary>
	/// 背景1
	/// </summary>
	private GameObject mBG_01;

	/// <summary>
	/// 背景2
	/// </summary>
	private GameObject mBG_02;

	/// <summary>
	/// 上层橱柜.
	/// </summary>
	private GameObject mCabinetUp;

	/// <summary>
	/// 上层橱柜初始位置
	/// </summary>
	private Vector3 mCabinetUpOriginPos;

	/// <summary>
	/// 金币管理器
	/// </summary>
	private GameObject mCoinManager;

	/// <summary>
	/// 放鞋子的整体管理器
	/// </summary>
	private GameObject mPlaceShoeManager;

	/// <summary>
	/// 鞋柜
	/// </summary>
	private GameObject mShoeCabinet;

	/// <summary>
	/// 鞋子放置位置的管理器
	/// </summary>
	private GameObject mShoePosManager;

	/// <summary>
	/// 鞋柜位置
	/// </summary>
	private Vector3 mShoeCabinetOriginPos;

	/// <summary>
	/// 鞋子管理器
	/// </summary>
	private GameObject mShoes;

	/// <summary>
	/// 鞋1 初始位置
	/// </summary>
	private Vector3 mShoeOriginPos_01;

	/// <summary>
	/// 鞋2 初始位置
	/// </summary>
	private Vector3 mShoeOriginPos_02;

	/// <summary>
	/// 鞋3 初始位置
	/// </summary>
	private Vector3 mShoeOriginPos_03;

	/// <summary>
	/// 鞋子正确拖动的个数
	/// </summary>
	private int mShoeDragCorrectCount;

	/// <summary>
	/// 放手套整体管理器
	/// </summary>
	private GameObject mPlaceGloveManager;

	/// <summary>
	/// 手套柜
	/// </summary>
	private GameObject mGloveCabinet;

	/// <summary>
	/// 手套放置位置的管理器
	/// </summary>
	private GameObject mGlovePosManager;

	/// <summary>
	/// 手套管理器
	/// </summary>
	private GameObject mGloves;

	/// <summary>
	/// 手套正确拖动的个数
	/// </summary>
	private int mGloveDragCorrectCount;

	/// <summary>
	/// 放袜子整体管理器
	/// </summary>
	private GameObject mPlaceSocksManager;

	/// <summary>
	/// 袜子柜
	/// </summary>
	private GameObject mSocksCabinet;

	/// <summary>
	/// 袜子放置位置的管理器
	/// </summary>
	private GameObject mSocksPosManager;

	/// <summary>
	/// 袜子管理器
	/// </summary>
	private GameObject mSocks;

	/// <summary>
	/// 袜子正确拖动的个数
	/// </summary>
	private int mSocksDragCorrectCount;

	///小星星粒子效果
	private ParticleSystem starPs;
	#endregion

	#region 精灵预设
	/// <summary>
	/// 手指预设
	/// </summary>
	private GameObject fingerTip;

	/// <summary>
	/// 手指脚本
	/// </summary>
	private FingerTip mFingerTip;

	/// <summary>
	/// 能接收物体的提示圈
	/// </summary>
	private GameObject circleTip1;
	private CircleTip mCircleTip1;
	private GameObject circleTip2;
	private CircleTip mCircleTip2;
	private GameObject circleTip3;
	private CircleTip mCircleTip3;
	private GameObject circleTip4;
	private CircleTip mCircleTip4;
	private GameObject circleTip5;
	private CircleTip mCircleTip5;
	#endregion

	#region variable
	/// <summary>
	/// 能被拖动的建议表
	/// </summary>
	private List<string> CanDragList;

	/// <summary>
	/// 物体来的位置
	/// </summary>
	private GameObject StartPosParent;

	/// <summary>
	/// 物体该去的位置
	/// </summary>
	private GameObject EndPosParent;

	/// <summary>
	/// 物体初始位置
	/// </summary>
	private Vector3 dragItemOriginPos;

	/// <summary>
	/// 是否执行过下一步操作
	/// </summary>
	private bool IsCompleted;
	#endregion	

	#region 可调参数

	/// <summary>
	/// 鞋柜出入屏时间
	/// </summary>
	[Header("鞋柜出入屏时间")]
	public float mShoeCabinetTime;

	/// <summary>
	/// 旋转时间
	/// </summary>
	[Header("旋转时间")]
	public float mRotateTime;
	#endregion
}
