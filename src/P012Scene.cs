using System;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

/// <summary>
/// Scene for the pizza page: picking toppings from a scroll list, painting sauce, baking, then
/// feeding the panda. Steps chain through the next button, Invoke and ChangeScreen callbacks.
/// </summary>
public class P012Scene : PBaseScene
{

    public float ItemSpace ;
    // 当前拖拽位置的Pos
    public GameObject mTargetFingerPosObj;

    protected GameObject m_scrollContainer;

	protected List<ScrollItem> ScrollItmList;
    public string ScrollItemPrefabpath = string.Empty;
    public Vector2 ItemDragValue = Vector2.zero;
    public Vector3 ItemOffset = Vector3.zero;

    private GameObject mType;
    protected ScrollItem TempItem;

    // Panda
    private GameObject mPanda ;
    private P012PandaManager mPandaManager ;            // Panda 管理
    private GameEndEffect mGameEnd ;                    // 完成所有游戏时调用的一些效果
    // Back
    private GameObject mBack ;                          // 背景层
    private GameObject mOthers;                         // 其他装饰
    // FoodManager
    private GameObject mPizza ;                         // Pizza 
    public string mPizzaPartPrefabpath = string.Empty;
    private GameObject mFoodManager ;                   // FoodManager
    private GameObject mPizzaContainer;               
    private GameObject mTrash;
    // Tools
    private GameObject mTools ;                         // 右侧工具

    private UIButton mNextButton ;                      // 下一步的按钮

	private UIButton mLeftButton;
	private UIButton mRightButton;
	// Sauce.
	private GameObject mSauce ;
	private XMCanvas mSauceCanvas ;
	private Texture2D mSauceSaveTexture ;

	
	private bool isSaved;
	private bool isFinished;

	// Particles.
	private ParticleSystem sauce1Ps ;          
	private ParticleSystem sauce2Ps ;          
	private ParticleSystem sauce3Ps ;          
	private ParticleSystem sauce4Ps ;          

	private ParticleSystem smokeOvenPs ;       // 吐司面包机蒸汽 Ps
	private ParticleSystem smokePizzaPs ;      // Pizza 吐出蒸汽
	//
	private ParticleSystem waterMouthPs ;      // Panda 口水
	private ParticleSystem bubbleMouthPs ;     // Panda 表示泡泡的粒子

    // FingerTip.
    private GameObject fingerTip ;
    private FingerTip mFingerTip ;

    // 下面归属FingerTip
    private List<GameObject> ViewItemList;
    public GameObject leftPosGo;
    public GameObject rightPosGo;
    private Vector3 mLeftPos;
    private Vector3 mRightPos;

    protected override PageNumber GetPageNum() {
        return PageNumber.P012;
    }

    protected override void SuperAwake() {
        mAdPos = Common.AdsPosition.Bottom ;

        base.SuperAwake();

        Initialize();
        InitParticles();
		
		// Item states are refreshed every second so that an unlock granted by a reward video or
		// purchase while this page is open shows up on the buttons without a further tap.
		InvokeRepeating("ResetAllItemState",1f,1f);        // 这是为了跳过等待几秒进入页面再看广告的时候，跳过的页面解锁广告刷新会刷新按钮
    }

    protected override void SuperStart ()
	{
		base.SuperStart() ;

        GameStart() ;

		// Hidden again after the base start, since the page can be entered before the loading bar
		// finishes and the main screen ad would otherwise stay up.
		HideAds();		// 避免由于页面加载进度条未完成 直接跳入游戏 引起的主界面广告未关闭
	}

	protected override void SuperDestroy ()
	{
		base.SuperDestroy();
	}

	protected override void OnFinishLoading ()
	{
		base.OnFinishLoading() ;
	}
	
	/// <summary> 初始化 </summary>
	protected void Initialize(){
		mPanda = WJUtils.FindGameObjectByName(mCenter , "Panda" ) ;
		mPandaManager = mPanda.GetComponent<P012PandaManager>() ;
        mGameEnd = mGameEndEffect.GetComponent<GameEndEffect>() ;
		
		mBack = WJUtils.FindGameObjectByName(mCenter , "Back") ; 
        mOthers = WJUtils.FindGameObjectByName(mCenter, "Others");
		mTools = WJUtils.FindGameObjectByName(mCenter , "Tools") ; 
		mFoodManager = WJUtils.FindGameObjectByName(mCenter, "FoodManager") ; 

		mPizzaContainer = WJUtils.FindGameObjectByName(mFoodManager,"PizzaContainer");
		mPizza = WJUtils.FindGameObjectByName(mFoodManager , "pizza") ; 

        mTrash = WJUtils.FindGameObjectByName(mOthers,"trash");
	
		foreach (Transform child in mBack.transform) {
			child.gameObject.SetActive(false) ;		
		}
		foreach (Transform child in mTools.transform) {
			child.gameObject.SetActive(false) ;		
		}
		foreach (Transform child in mTrash.transform) {
            child.gameObject.SetActive(false);
        }
        foreach (Transform child in mOthers.transform) {
            child.gameObject.SetActive(false);
        }

        m_scrollContainer = WJUtils.FindGameObjectByName(mCenter, "ScrollContainer");

        mType = WJUtils.FindGameObjectByName(m_scrollContainer, "Types");

        var Temps = ScrollItemTemplate.Dic();
        ScrollItmList = new List<ScrollItem>();
        int index = 0;
        foreach (var temp in Temps) {
            if (temp.Value.Type == "Food") {
                // Items are laid out left to right, ItemSpace apart, in dictionary order. Only
                // templates of type "Food" get an item, so index counts food items only; with
                // ItemSpace 200 the third food item sits 400 to the right of ItemOffset.
                ScrollItem item = ScrollItem.Generate(ScrollItemPrefabpath, temp.Key, mType.transform, ItemOffset + index * Vector3.right * ItemSpace, ItemDragValue);
                ScrollItmList.Add(item);
                Debug.Log("AddScrollEvent");
                item.OnTouchBegin += OnTouchBegin;
                item.OnClick += OnSelectedItem;
                item.OnDragOut += OnDragOutItem;
                item.OnMoveEnd += OnMoveEnd;
                item.OnReturnBack += OnGoBack;
                index++;
            }

        }

        // States must be set after all items exist, since ResetAllItemState walks ScrollItmList.
        ResetAllItemState();
        WJNGUITools.MoveScrollView(mType.GetComponent<UIScrollView>(), 0f, 3f);

        // 左右滑动按钮
        mLeftButton = WJUtils.FindGameObjectByName(m_scrollContainer, "button_left").GetComponent<UIButton>();
        mLeftButton.onClick.Add(new EventDelegate(() => {
			
			Common.PlaySoundEffect("Common:button");
            // Each arrow press scrolls by 0.15 of the scroll bar range over 0.3 seconds. The
            // target is read when the press happens, so quick repeated presses each start from
            // wherever the bar is at that moment.
            DOTween.To(
                () => mType.GetComponent<UIScrollView>().horizontalScrollBar.value,
                x => mType.GetComponent<UIScrollView>().horizontalScrollBar.value = x,
                mType.GetComponent<UIScrollView>().horizontalScrollBar.value - 0.15f,
                0.3f
            ).SetEase(Ease.Linear);
        }));
        mRightButton = WJUtils.FindGameObjectByName(m_scrollContainer, "button_right").GetComponent<UIButton>();
        mRightButton.onClick.Add(new EventDelegate(() => {
			
			Common.PlaySoundEffect("Common:button");
            DOTween.To(
                () => mType.GetComponent<UIScrollView>().horizontalScrollBar.value,
                x => mType.GetComponent<UIScrollView>().horizontalScrollBar.value = x,
                mType.GetComponent<UIScrollView>().horizontalScrollBar.value + 0.15f,
                0.3f
            ).SetEase(Ease.Linear);
        }));

        //        Sauce.
		mSauce = WJUtils.FindGameObjectByName(mFoodManager , "Sauce" ) ; 
		mSauceCanvas = mSauce.GetComponent<XMCanvas>() ; 
		mSauceCanvas.SetDefaultCanvasMaterial() ; 
		Texture texture = mSauceCanvas.CanvasMaterial.GetTexture("_MainTex") ; 
        // Holds the painted sauce between strokes. It is sized from the canvas material's main
        // texture so SaveResultToTexture and the reload in OnDragSauceBegin match in size.
        mSauceSaveTexture = new Texture2D(texture.width , texture.height , TextureFormat.ARGB32 , false , false) ; 
        mSauceCanvas.SetOriginTexture(Singleton<GameProgressDate>.Instance.GetTextureFilePath() + "/" + "Clean" ) ; 

        mNextButton = WJUtils.FindGameObjectByName(WJUtils.FindGameObjectByName(mBottomRight, "UI"), "button_next").GetComponent<UIButton>();
        mPandaManager.OnPandaBubbleEnd += GameEnd;
        fingerTip = WJUtils.InstantiatePrefab("UI/Prefab/FingerTip" , mCenter) ;
        mFingerTip = fingerTip.GetComponent<FingerTip>();
        fingerTip.name = "FingerTip";

        // leftPos && rightPos.
        leftPosGo = WJUtils.FindGameObjectByName(m_scrollContainer, "LeftPos");
        rightPosGo = WJUtils.FindGameObjectByName(m_scrollContainer, "RightPos");
        // Positions are cached once here; GetViewAreaItemList compares against these, so moving
        // the markers later has no effect on which items count as visible.
        mLeftPos = leftPosGo.transform.position;
        mRightPos = rightPosGo.transform.position;
        ViewItemList = new List<GameObject>();
    }

    /// <summary> 初始化特效 </summary>
    protected void InitParticles() {
		GameObject layerSauce = WJUtils.FindGameObjectByName (mTools,"layer_sauce");
		sauce1Ps = Common.ShowParticles("Particles/p012/sauce_1",WJUtils.FindGameObjectByName (WJUtils.FindGameObjectByName (layerSauce,"sauce_01"),"sauce_01"),-1.0f,false);
        // Every sauce particle system is placed at the same local offset under its bottle.
        sauce1Ps.transform.localPosition = new Vector3 (-1f,83f,0f); 

        sauce2Ps = Common.ShowParticles("Particles/p012/sauce_3", WJUtils.FindGameObjectByName(WJUtils.FindGameObjectByName(layerSauce, "sauce_02"), "sauce_02"), -1.0f, false);
        sauce2Ps.transform.localPosition = new Vector3 (-1f,83f,0f); 

        sauce3Ps = Common.ShowParticles("Particles/p012/sauce_4", WJUtils.FindGameObjectByName(WJUtils.FindGameObjectByName(layerSauce, "sauce_03"), "sauce_03"), -1.0f, false);
        sauce3Ps.transform.localPosition = new Vector3 (-1f,83f,0f); 

		sauce4Ps = Common.ShowParticles ("Particles/p012/sauce_2", WJUtils.FindGameObjectByName (WJUtils.FindGameObjectByName (layerSauce, "sauce_04"), "sauce_04"), -1.0f, false);
		sauce4Ps.transform.localPosition = new Vector3 (-1f, 83f, 0f); 
		
        smokeOvenPs = Common.ShowParticles("Particles/p012/smoke_oven", mOthers, -1.0f, false);

        smokePizzaPs = Common.ShowParticles("Particles/p012/smoke_pizza", mFoodManager, -1.0f, false);

        bubbleMouthPs = Common.ShowParticles("Particles/p011/bubble_purple", WJUtils.FindGameObjectByName(mPanda, "Head"), -1.0f, false);
        bubbleMouthPs.gameObject.name = "BubbleMouthPs";
        bubbleMouthPs.transform.localPosition = new Vector3(90f, 0f, 0f);
	}

	/// <summary> 判断辣椒是否已经出去了 </summary>
	protected void IsExitLockObject() {
		// Runs every 0.1 seconds while the sauce step is active; once a bottle no longer has a
		// "LockObject" child, its inner texture is raised to depth 20. The search is repeated on
		// every pass of the loop.
		for (int i=0;i< WJUtils.FindGameObjectByName (mTools, "layer_sauce").transform.childCount;i++) {
			GameObject child = WJUtils.FindGameObjectByName (mTools,"layer_sauce").transform.GetChild (i).gameObject;
			if (WJUtils.FindGameObjectByName(child , "LockObject" ) == null) {
				WJUtils.FindGameObjectByName(child  , child.name).GetComponent<UITexture> ().depth = 20 ;
			}
		}
		
	}
    
	/// <summary> 开始游戏 </summary>
    protected void GameStart(){

		HideAds ();
        mNextButton.gameObject.SetActive(true);
        // 一个简单的点击声音
        mNextButton.onClick.Clear();
        mNextButton.onClick.Add(new EventDelegate(() => {
			
			Common.PlaySoundEffect("Common:button");
            // The collider is turned off so a second tap during the 0.5 second delay cannot queue
            // SaucePizza twice; SaucePizza turns it back on.
            mNextButton.GetComponent<BoxCollider>().enabled = false ;
            mFingerTip.EnableTip = false ;
			Invoke("SaucePizza" , 0.5f) ; 
        }));

        WJUtils.FindGameObjectByName(mBack , "bg_1").SetActive(true) ; 
        mPanda.SetActive(false) ; 

        mPizza.gameObject.SetActive(true) ;
		Vector3 mPizzaPos = mPizza.transform.localPosition ; 
		// Pizza starts 500 units above its place and drops in; the saved position is its resting
		// spot.
		mPizza.transform.localPosition = new Vector3 (mPizzaPos.x , mPizzaPos.y + 500.0f , 0.0f) ; 
		mPizza.transform.DOLocalMoveY (mPizzaPos.y , 0.3f).OnComplete (delegate() {
			// 回调 等Pizza滑动完成播放一个语音
			Common.PlaySoundEffect("P012:vo-girl-baby-lu-wants-pizza-choose-toppings-please");
		}) ; 
		mType.SetActive(true);	
		Debug.Log("<color=red>mType.transform.childCount  =================== </color>" + mType.transform.childCount);
		Debug.Log("<color=red>mType.GetComponent<UIScrollView>() ========== </color>" + mType.GetComponent<UIScrollView>());
	    // Scroll bar is set to the far end and tweened back to 0 over one second so the list
	    // visibly slides in.
	    mType.GetComponent<UIScrollView>().horizontalScrollBar.value = 1f;
		DOTween.To(()=> mType.GetComponent<UIScrollView>().horizontalScrollBar.value,x=>mType.GetComponent<UIScrollView>().horizontalScrollBar.value = x,0,1f);

        ViewItemList = GetViewAreaItemList(mType.transform);
        // RandomInt is given the visible count; if no item lies between the left and right markers
        // the list is empty and the indexing below fails.
        int index = WJUtils.RandomInt(ViewItemList.Count);

        // 手姿的出现.
        FingerTip.Generate(fingerTip, null, "HandClick", 
            WJUtils.FindGameObjectByName(m_scrollContainer , "StartPos").transform.position, 
            WJUtils.FindGameObjectByName(m_scrollContainer, "EndPos").transform.position, 
            ViewItemList[index].transform.position, 3f, true, true);
        mFingerTip.EnableTip = true;

        // Handlers are added with +=, so this must run only once per scene; GameStart calling it
        // again would stack duplicate handlers.
        ScrollViewEvent();
    }

    protected void ScrollViewEvent()
    {
        mType.GetComponent<UIScrollView>().onDragStarted += () =>
        {
            mFingerTip.EnableTip = false;
        };
        mType.GetComponent<UIScrollView>().onDragFinished += () =>
        {
            ViewItemList = GetViewAreaItemList(mType.transform);
            // After each drag the hint hand points at a random item that is now inside the visible
            // band.
            int index = WJUtils.RandomInt(ViewItemList.Count);
            FingerTip.Generate(fingerTip, null, "HandClick", 
            WJUtils.FindGameObjectByName(m_scrollContainer , "StartPos").transform.position, 
            WJUtils.FindGameObjectByName(m_scrollContainer, "EndPos").transform.position, 
            ViewItemList[index].transform.position, 3f, true, true);

            mFingerTip.EnableTip = true;
        };

    }

    /// <summary> 将选中Item 放入pizza pan中 </summary>
    protected void FoodDown(string itemKey)
    {
        mFingerTip.EnableTip = true;
        string FilePath = Singleton<GameProgressDate>.Instance.GetTextureFilePath() + "/" +
                 ScrollItemTemplate.Tem(itemKey).filePath + "/" +
                 ScrollItemTemplate.Tem(itemKey).IconDrag;

        GameObject pizzaPart = WJUtils.InstantiatePrefab(mPizzaPartPrefabpath, mPizzaContainer);
        pizzaPart.GetComponent<UITexture>().mainTexture = Resources.Load(FilePath) as Texture;
        // New parts start at twice the top anchor's local position, well above the pizza, then
        // drop onto it.
        pizzaPart.transform.localPosition = mTop.transform.localPosition * 2f;

        // Topping depth comes from the number after the first underscore of the item key, so
        // "Pizza_07" draws at depth 7 and later-numbered toppings sit above earlier ones. A key
        // without an underscore or with a non-numeric part throws here.
        pizzaPart.GetComponent<UITexture>().depth = int.Parse(itemKey.Split('_')[1]);

        pizzaPart.transform.DOLocalMoveY(mPizza.transform.localPosition.y, 0.5f).SetEase(Ease.OutBack).OnComplete(
            () =>
            {
                DragPizzaPart(pizzaPart);
            }
        );
    }

    /// <summary> 拖动PizzaPart </summary>
    protected void DragPizzaPart(GameObject pizzaPart) {
		
		mFingerTip.EnableTip = false ;
		// Any earlier DragObject is removed so touch handlers are not attached twice when a part
		// is made draggable again.
		if (pizzaPart.GetComponent<DragObject> () != null) {
			Destroy(pizzaPart.GetComponent<DragObject> ()) ; 
		}
		DragObject dragPizzaPart = pizzaPart.AddComponent<DragObject> () ; 
        dragPizzaPart.GetComponent<UITexture>().autoResizeBoxCollider = true;
        dragPizzaPart.gameObject.GetComponent<BoxCollider>().enabled = true;
        dragPizzaPart.TouchEffectScaleBy = Vector3.zero;
		dragPizzaPart.TouchEffectPositionBy = Vector3.zero ; 
		dragPizzaPart.OnTouchBegin += delegate(DragObject obj) {
			// 拖动的时候垃圾桶开始闪
			if (!mTrash.activeSelf) {
				mTrash.SetActive(true) ; 
			}
			mTrash.transform.DOKill();
	        mTrash.GetComponent<UIWidget>().color = new Color(1.0f , 1.0f , 1.0f , 0.0f) ;
	        DOTween.ToAlpha(()=> mTrash.GetComponent<UIWidget>().color , x=> mTrash.GetComponent<UIWidget>().color = x , 1.0f , 0.2f ) ;
			// The trash is moved to the "Collider" layer so the raycast on release, which masks
			// only that layer, can hit it.
			mTrash.layer = LayerMask.NameToLayer("Collider") ; 
	        return false ; 
		} ; 

		// 拖动结束的时候就删除这个Pizza材料
		dragPizzaPart.OnTouchEnd += delegate(DragObject obj) {
			
			mFingerTip.EnableTip = true ;
			// 垃圾桶闪烁不在继续
			Ray ray = UICamera.mainCamera.ScreenPointToRay(UICamera.mainCamera.WorldToScreenPoint(pizzaPart.transform.position)) ; 
			RaycastHit raycastHit ; 
	        // A part is discarded only when the ray through its centre hits the collider named
	        // "trash"; dropped anywhere else it stays on the pizza.
	        if (Physics.Raycast(ray, out raycastHit, 1000.0f, 1 << LayerMask.NameToLayer("Collider"))) {
				if (raycastHit.collider.name == "trash") {
					Common.PlaySoundEffect("P012:trash");
	                dragPizzaPart.gameObject.SetActive(false) ; 
	            }
	        }
			mTrash.transform.DOKill();
	        mTrash.GetComponent<UIWidget>().color = new Color(1.0f , 1.0f , 1.0f , 1.0f) ;
	        DOTween.ToAlpha(()=> mTrash.GetComponent<UIWidget>().color , x=> mTrash.GetComponent<UIWidget>().color = x , 0.0f , 0.2f ) ;
			// This assignment leaves the part where it was dropped.
			pizzaPart.transform.localPosition = pizzaPart.transform.localPosition ;
	        return true ; 
		} ; 
	}

    /// <summary> 选中Item之后的动作 </summary>
    protected void OnSelectedItem(ScrollItem sender) {
		
		mFingerTip.EnableTip = false ;

        string type = sender.Template.Type;
        switch (sender.CurState)
        {
            case ScrollItem.State.Normal:
            // New items behave like normal ones: the topping is added at once.
            case ScrollItem.State.New:

                GetFoodSound(sender.Template.key);

                // 食品critus上缩放
                sender.transform.DOKill(false);
                sender.transform.localScale = Vector3.one;
                sender.transform.DOScale(Vector3.one * 0.9f, 0.25f).SetLoops(2, LoopType.Yoyo);
                FoodDown(sender.Template.key);
                ResetAllItemState();
                break;
            case ScrollItem.State.Locked:
                // 显示商店 悄无声息
                Store.ShowMainStore();
                ResetAllItemState();
                break;
            case ScrollItem.State.Selected:
                break;
            case ScrollItem.State.GetFree:
                // The item is flagged while the reward video plays, and the callback clears the
                // flag on that same item.
                sender.isLockState = true;
                TempItem = sender;
                GameUtils.PlayGetFreeRewardVideo(sender.GetFreeKey, () => SetLockState(sender));
                ResetAllItemState();
                break;
            case ScrollItem.State.LevelLimit:
                break;
            case ScrollItem.State.Costed:
                break;
            default:
                break;

        }//switch (sender.CurState)
    }

    protected void OnTouchBegin(ScrollItem sender) {
		
		mFingerTip.EnableTip = false ;
		
		Common.PlaySoundEffect("Common:button");
	}

    protected void OnDragOutItem(ScrollItem sender)
    {
        string FilePath = Singleton<GameProgressDate>.Instance.GetTextureFilePath() + "/" +
               sender.Template.filePath + "/" + sender.Template.IconDrag;
        GameObject pizzaPart = WJUtils.FindGameObjectByName(sender.gameObject, "DragItem");
		pizzaPart.name = "PizzaPart" ; 
        pizzaPart.transform.localScale = Vector3.one ;
        pizzaPart.transform.parent = mPizzaContainer.transform;
        pizzaPart.GetComponent<UITexture>().keepAspectRatio = UIWidget.AspectRatioSource.Free ;
        pizzaPart.GetComponent<UITexture>().width = 444 ; 
        pizzaPart.GetComponent<UITexture>().height = 312 ;
		pizzaPart.GetComponent<UITexture>().mainTexture = Resources.Load(FilePath) as Texture;
		pizzaPart.GetComponent<UITexture>().panel.RemoveWidget(pizzaPart.GetComponent<UIWidget>()) ;
		pizzaPart.GetComponent<UITexture>().panel = mFoodManager.transform.GetComponent<UIPanel>() ; 
		pizzaPart.GetComponent<UITexture>().panel.AddWidget(pizzaPart.GetComponent<UIWidget>()) ; 
        string[] temps = pizzaPart.GetComponent<UITexture>().mainTexture.name.Split('_');
        // Depth here is read from the third underscore-separated part of the loaded texture name,
        // not from the item key as FoodDown does. A texture name with fewer than three parts, or a
        // null texture when Resources.Load fails, throws before the depth is set.
        int index = int.Parse(temps[2]);
		pizzaPart.GetComponent<UITexture>().depth = index ; 

    }

    protected bool OnMoveEnd(ScrollItem sender, Vector3 colliderPos) {
		// 这里处理放到锅里面才播放声音
		GetFoodSound(sender.Template.key);
		// The last child of the container is taken as the part just dropped, because OnDragOutItem
		// reparents the DragItem to the end of the container. If anything else is appended to the
		// container first, the wrong part becomes draggable.
		DragPizzaPart(mPizzaContainer.transform.GetChild(mPizzaContainer.transform.childCount - 1).gameObject);  
        return true  ; 
    }

    protected void OnGoBack(ScrollItem sender) {
		
		mFingerTip.EnableTip = true ;
        // Same last-child assumption as OnMoveEnd. The collider is resized to the widget size
        // because OnDragOutItem stretched the texture to 444 by 312.
        BoxCollider mBox = mPizzaContainer.transform.GetChild(mPizzaContainer.transform.childCount - 1).gameObject.GetComponent<BoxCollider>();
        mBox.enabled = true ; 
        mBox.size = new Vector3( mBox.GetComponent<UITexture>().width , mBox.GetComponent<UITexture>().height ) ; 
    }

    /// <summary> 往比萨上面+调料 </summary>
    protected void SaucePizza() {
		
		InvokeRepeating("IsExitLockObject" , 0 , 0.1f) ; 

		mFingerTip.EnableTip = false ;

		mNextButton.GetComponent<BoxCollider>().enabled = true ; 

		
		mTrash.SetActive(false);
		
        Common.PlaySoundEffect("P012:vo-girl-put-on-some-sauce");
        mNextButton.gameObject.SetActive(true);

        mNextButton.onClick.Clear();
        mNextButton.onClick.Add(new EventDelegate(() => {
			

			mFingerTip.EnableTip = false;
			Common.PlaySoundEffect("Common:button");
			mNextButton.GetComponent<BoxCollider>().enabled = false;

			ChangeScreen(OvenPizza);			
        }));
		
        foreach (Transform child in mPizzaContainer.transform)
        {
            child.GetComponent<BoxCollider>().enabled = false;
        }

        mSauce.SetActive(true);
		GameObject layerSauce = WJUtils.FindGameObjectByName (mTools , "layer_sauce" ) ;
        m_scrollContainer.SetActive(false);
	    layerSauce.SetActive(true);
		
		// 先让调料进入场景
		foreach (Transform child in layerSauce.transform) {
			SauceMoveIn(child.gameObject);
		}

		FingerTip.Generate(fingerTip , "HandMove" ,
			true , WJUtils.FindGameObjectByName(mTools,"sauceHandPos").transform.position ,
			mSauce.transform.position , 3f , false) ;
		mFingerTip.EnableTip = true ;
    }

    /// <summary> 辣椒从左右边滑动进入屏幕 </summary>
    protected void SauceMoveIn(GameObject sauce)
    {
        sauce.SetActive(true);
        Vector3 pos = sauce.transform.localPosition;
       
        // Bottle names must end in "_n"; bottles 1 and 2 slide in from the left edge, the rest
        // from the right.
        int index = int.Parse(sauce.name.Split('_')[1]);

        if (index <= 2) {
            sauce.transform.localPosition = new Vector3(mLeft.transform.localPosition.x, pos.y );
        }
        else{
            sauce.transform.localPosition = new Vector3(mRight.transform.localPosition.x, pos.y); 
        }

        // Dragging is enabled only after the slide ends, so a bottle cannot be grabbed mid-move.
        sauce.transform.DOLocalMoveX(pos.x , 0.5f).OnComplete(delegate() {
			
			DragObject dragObj = sauce.AddComponent<DragObject>();
        	dragObj.OnTouchBegin += OnDragSauceBegin;
        	dragObj.OnMoving += OnDragSauceMoving;
       		dragObj.OnTouchEnd += OnDragSauceEnd;
			
		}) ; 
    }

    protected bool OnDragSauceBegin(DragObject sender) {
		mFingerTip.EnableTip = false;
		if (!sender.GetComponentInChildren<ParticleSystem>().isPlaying) {
			sender.GetComponentInChildren<ParticleSystem>().Play();
		}
        Common.PlaySoundEffect("P012:shampoclick");
		// After the first stroke, the saved result is loaded back into the canvas so a new colour
		// paints over earlier ones instead of starting from the clean texture.
		if (isSaved) {
			mSauceCanvas.CanvasMaterial.SetTexture("_MainTex" , mSauceSaveTexture) ; 
		}

		mSauceCanvas.SetTargetTexture(Singleton<GameProgressDate>.Instance.GetTextureFilePath() + "/p012_eat_pizza/" + sender.name + "_color");
		mSauceCanvas.ClearDrawRender() ; 
        return false; 
	}

    protected bool OnDragSauceMoving(DragObject sender, Vector2 delta) {
		GameObject colliderPos = WJUtils.FindGameObjectByName(WJUtils.FindGameObjectByName (sender.gameObject,sender.gameObject.name) , "ColliderPos") ; 
		Ray ray = UICamera.mainCamera.ScreenPointToRay(UICamera.mainCamera.WorldToScreenPoint(colliderPos.transform.position)) ; 
		// Paints where the bottle's "ColliderPos" child projects onto the canvas, not under the
		// finger; the sound loops only while paint lands.
		if (mSauceCanvas.DrawPoint(ray, Color.red ,  new Vector2(1.5f , 1.5f))) {
			if (!Common.IsPlaySoundEffect("P012:dididididi")) {
				Common.PlaySoundEffect("P012:dididididi") ; 
			}
		}
        return false; 
	}

    protected bool OnDragSauceEnd(DragObject sender) {
		mFingerTip.EnableTip = true;
		sender.GetComponentInChildren<ParticleSystem>().Stop();
		if (Common.IsPlaySoundEffect("P012:dididididi")) {
			Common.StopSoundEffect("P012:dididididi");
		}
        // Every stroke's result is copied out so the next bottle can resume from it.
        mSauceCanvas.SaveResultToTexture(ref mSauceSaveTexture); 
		isSaved = true ; 
        return false; 
	}

    /// <summary> 烤炉中烘烤Pizza </summary>
    protected void OvenPizza() {

		ShowAds () ; 
		// Stops the lock check started in SaucePizza; without this it keeps running every 0.1
		// seconds through the rest of the scene.
		CancelInvoke ("IsExitLockObject") ; 
       
        Common.PlaySoundEffect("P012:vo-girl-now-wait-little-bit");
		Common.PlaySoundEffect("P012:clock_tick_ding");
		Common.PlaySoundEffect("P012:pizzasomoke_1");
        WJUtils.FindGameObjectByName(mBack , "bg_1").SetActive(false) ; 
        WJUtils.FindGameObjectByName(mBack , "bg_2").SetActive(true) ; 
		mFoodManager.SetActive(false) ; 
		mNextButton.gameObject.SetActive(false) ; 

		// 放个烤箱在页面
		WJUtils.FindGameObjectByName (mTools , "layer_sauce").SetActive(false) ; 
		GameObject layerOven = WJUtils.FindGameObjectByName (mOthers , "layer_oven" ) ;
		layerOven.SetActive(true) ; 
        smokeOvenPs.transform.localPosition = layerOven.transform.localPosition + new Vector3(0f , 200f , 0f) ; 
		smokeOvenPs.transform.localEulerAngles = new Vector3 (-90f , 0.0f , 0.0f) ; 
		smokeOvenPs.Play();
		WJUtils.FindGameObjectByName (mOthers , "layer_clock" ).SetActive(true) ; 
		WJUtils.FindGameObjectByName (mOthers , "table_top_beige" ).SetActive(true) ; 
		// Oven shows for 3.5 seconds before the eating screen.
		Invoke ("DelayEatPizza" , 3.5f) ; 
    }
	/// <summary> 延迟吃Pizza </summary>
	protected void DelayEatPizza() {
		ChangeScreen (EatPizza) ;
	}

    /// <summary> Panda 吃Pizza </summary>
    protected void EatPizza() {
		
        Common.PlaySoundEffect("P012:baby_ayideidei");
		smokeOvenPs.Stop();
		Common.StopSoundEffect("P012:pizzasomoke_1");
		WJUtils.FindGameObjectByName(mOthers , "layer_oven") .SetActive(false) ; 
        WJUtils.FindGameObjectByName(mOthers, "layer_clock").SetActive(false);
        WJUtils.FindGameObjectByName(mOthers, "table_top_beige").SetActive(false);
        WJUtils.FindGameObjectByName(mOthers, "Highseat").SetActive(true);
		mPanda.SetActive(true) ; 
		mPandaManager.PandaEatPizzaBefore() ; 
		Vector3 mPos = new Vector3 (0.0f , -220.0f) ;

		// Pizza starts 300 below the bottom anchor and rises to y -220; it is activated in OnPlay
		// so it is hidden during the 0.5 second delay.
		mFoodManager.transform.localPosition = new Vector3(mPos.x , mBottom.transform.localPosition.y - 300f);
	    mFoodManager.transform.DOLocalMoveY(mPos.y, 0.5f).SetDelay(0.5f).OnPlay(delegate ()
	    {
	        mFoodManager.SetActive(true);
			mFoodManager.transform.localScale = new Vector3(0.7f , 0.35f) ; 
			Common.PlaySoundEffect("P012:pizzasomoke_2" ) ; 
	
	        mFoodManager.SetActive(true);
			smokePizzaPs.Play() ; 
	        smokePizzaPs.transform.localEulerAngles = new Vector3(-90f, 0f, 0f);
	        smokePizzaPs.transform.localPosition = new Vector3(0f , 519f , 0f);
	    }).OnComplete(delegate () {
			
            fingerTip.transform.position = mFoodManager.transform.position;
            FingerTip.Generate(fingerTip, "HandClick", false, 3f , false);
			mFingerTip.EnableTip = true ;

            mFoodManager.GetComponent<BoxCollider>().enabled = true;
            var mDragFoodManager = mFoodManager.AddComponent<DragObject>() ;
	        mDragFoodManager.OnTouchBegin += delegate(DragObject obj) {
				
				Common.PlaySoundEffect("Common:button");
				mFingerTip.EnableTip = false;
	            return false ; 
	        } ; 
	        mDragFoodManager.OnTouchEnd += delegate(DragObject obj) {
	            // Each release shrinks the pizza by 0.1; the collider is disabled right after, so
	            // this happens once.
	            mDragFoodManager.transform.localScale -= new Vector3(0.1f, 0.1f);
				smokePizzaPs.Stop() ; 
				Common.StopSoundEffect("P012:pizzasomoke_2") ; 
				Common.PlaySoundEffect("P012:rubbish_throw_04");
	            mDragFoodManager.GetComponent<BoxCollider>().enabled = false;
	            mDragFoodManager.transform.DOLocalMove(new Vector3(0, -105), 1f).SetEase(Ease.OutBack).OnComplete(delegate () {
					
	                WJUtils.FindGameObjectByName(mFoodManager, "Sauce").GetComponent<Renderer>().material.DOColor(new Color(1, 1, 1, 0), 0.3f).SetDelay(0.5f);
	                DOTween.To(
	                    () => mFoodManager.transform.GetComponent<UIPanel>().alpha,
	                    x => mFoodManager.transform.GetComponent<UIPanel>().alpha = x,
	                    0f, 0.3f).SetDelay(0.5f).OnPlay(delegate ()
	                {
	                    // Panda eating starts as the pizza fades; the panda manager's bubble end
	                    // event then calls GameEnd.
	                    mPandaManager.PandaEatingPizza();
	                }).OnComplete(delegate () {
	                    // Pizza 消失 Panda 开始说话
	                    mFoodManager.transform.gameObject.SetActive(false) ; 
	                });
	            });
	            return true ; 
	        };			
		}) ; 
    }

    /// <summary> 最后结束游戏 </summary>
    protected void GameEnd() {
		
		mFingerTip.EnableTip = false;
		fingerTip.SetActive(false) ; 
        Common.PlaySoundEffect("P012:baby_smile_heihei");
		Common.PlaySoundEffect("P012:vo-girl-good-job-she-liked-it-very-much");
        mPandaManager.PandaGameEnd() ; 
        mGameEndEffect.SetActive(true) ; 
        mGameEnd.InitToiletButton() ;
        mGameEnd.StarDownEffect(mTop.transform.localPosition , mBottom.transform.localPosition + new Vector3(0f , 100f , 0f) , 1.0f , false,null) ; 
    }

	/// <summary> 获取点击的食物播放的声音 </summary>
	protected void GetFoodSound(string clickFoodKey){
		// Keys outside Pizza_01 to Pizza_13 leave soundKey null, and that null is passed to the
		// sound calls below.
		string soundKey = null ; 
		switch (clickFoodKey) {
		case "Pizza_01":
			soundKey = "P012:vo-girl-arugula" ; 
			break ; 
		case "Pizza_02":
			soundKey = "P012:vo-girl-salami" ; 
			break ; 
		case "Pizza_03":
			soundKey = "P012:vo-girl-cheese" ; 
			break ; 
		case "Pizza_04":
			soundKey = "P012:vo-girl-onion" ; 
			break ; 
		case "Pizza_05":
			soundKey = "P012:vo-girl-tomato" ; 
			break ; 
		case "Pizza_06":
			soundKey = "P012:vo-girl-ham" ; 
			break ; 
		case "Pizza_07":
			soundKey = "P012:vo-girl-paprika" ; 
			break ; 
		case "Pizza_08":
			soundKey = "P012:vo-girl-pineapple" ;
			break ; 
		case "Pizza_09":
			soundKey = "P012:vo-girl-anchovies" ; 
			break ; 
		case "Pizza_10":
			soundKey = "P012:vo-girl-shrimps" ; 
			break ; 
		case "Pizza_11":
			soundKey = "P012:vo-girl-banana" ; 
			break ; 
		case "Pizza_12":
			soundKey = "P012:vo-girl-basil" ; 
			break ; 
		case "Pizza_13":
			soundKey = "P012:vo-girl-olives" ; 
			break ; 

		}
		// A voice line is not restarted while it is still playing, so quick repeated taps do not
		// overlap it.
		if (!Common.IsPlaySoundEffect(soundKey)) {
			Common.PlaySoundEffect(soundKey) ;		
		}
	
	}
#region ScrollItem Logic
    /// <summary> 选中任何Item时遍历刷新所有的ItemCritus和Select状态 </summary>
    public void ResetAllItemState() {
		for (int i = 0; i < ScrollItmList.Count; i++) {
			ResetItemState(ScrollItmList[i] );		
		}	
    }

    protected void ResetItemState(ScrollItem item) {
        if (item.Template.IsLocked)
        {
			  
	        // Counts as bought if either the item's own store entry or the "GetAll" entry was
	        // purchased.
	        bool isPurchased = WJUtils.IsInAppPurchased(StoreTemplate.Tem(item.Template.LockType).IapId, StoreTemplate.Tem("GetAll").IapId);
            bool isGetFree = WJUtils.IsGetFreeUnlocked(item.GetFreeKey);
         
			Debug.Log("<color=yellow>item.GetFreeKey ============== </color>" + item.GetFreeKey);
            Debug.Log("<color=yellow>isGetFree ============== </color>" + isGetFree);
            if (isPurchased || isGetFree)
            {
                item.CurState = ScrollItem.State.Normal;
                // Returns before Dirty, so an unlocked item is not refreshed here, unlike the
                // other branches.
                return;
            }
            else
            {
                // The free option is offered only while a reward video is ready; otherwise the
                // item shows as locked and opens the store.
                if (item.Template.CanGetFree && WJUtils.IsGetFreeRewardVideoReady(false))
                {
                    item.CurState = ScrollItem.State.GetFree;
                }
                else
                {
                    item.CurState = ScrollItem.State.Locked;
                }
            }
        }
        else
        {
            item.CurState = ScrollItem.State.Normal;
        }
        item.Dirty();
    }
    protected void SetLockState(ScrollItem sender)
    {
        sender.isLockState = false;
    }
    /// <summary> Item是否处理在当前显示区域 </summary>
    protected bool ItemIsViewArea(Vector3 LeftPos, Vector3 RightPos, Transform item)
    {
        // Only x is checked; items exactly on a marker count as visible.
        if (item.transform.position.x < LeftPos.x ||
                item.transform.position.x > RightPos.x)
        {
            return false;
        }
        return true;
    }
    /// <summary>  得到相机当前区域的Item  </summary>
    protected List<GameObject> GetViewAreaItemList(Transform parent)
    {
        List<GameObject> ViewItemList = new List<GameObject>();
        foreach (Transform item in parent)
        {
            if (ItemIsViewArea(mLeftPos, mRightPos, item))
            {
                ViewItemList.Add(item.gameObject);
            }
        }
        return ViewItemList;
    }


    #endregion

}
