using UnityEngine;
using DG.Tweening;

/// <summary>
/// Drives the pepper scene as a chain: drag the pepper to its shadow, tap it to eat, watch the heat
/// effects, spray foam with the extinguisher, wipe it with the duster, then run the end effect.
/// Each step starts the next through tween callbacks, Invoke or drag events.
/// </summary>
public class P010Scene : PBaseScene {

    #region 面板上的物体
    private GameObject mPanda;
    private P010PandaManager mPandaManager;
    private GameEndEffect mGameEnd;

    private GameObject mOthers;
    private GameObject mTools;
    #endregion
    #region 泡沫相关对象
    private GameObject mFoam;
    private XMCanvas mCanvas;
    private Texture2D mSaveTexture;
    /// <summary>
    /// Shared by the extinguisher and duster phases. It is set once the canvas passes its threshold
    /// and cleared again by the go-back handler and by WipeFoam before the next phase.
    /// </summary>
    private bool mIsFinished = false;
    /// <summary>
    /// True once a stroke has been written into mSaveTexture, so the next touch can resume from it
    /// instead of the untouched origin texture.
    /// </summary>
    private bool mIsSaved = false;
    private Texture mTargetTexture;
    private string mTargetTexturePath;
    #endregion

    #region 辣椒相关对象
    private GameObject mPepper;
    #endregion

    #region 粒子特效
    private ParticleSystem firePs;
    private ParticleSystem clickPepperPs;
    private ParticleSystem stivePs;
    private ParticleSystem stiveShootPs;
    private ParticleSystem stiveDusterPs;
    private ParticleSystem tear1Ps;
    private ParticleSystem tear2Ps;
    private ParticleSystem windEar1Ps;
    private ParticleSystem windEar2Ps;
    #endregion

    #region 引用外部预设

    private GameObject fingerTip;
    FingerTip mFingerTip;

    private GameObject circleTip;
    CircleTip mCircleTip;

    private GameObject mTips;

    #endregion

    [Header("灭火器判定条件")]
    public float ExtinguisherTMid;
    public float ExtinguisherFactor;

    [Header("Duster判定条件")]
    public float DusterTMid;
    public float DusterFactor;

    protected override void SuperAwake(){
        base.SuperAwake();
        Initialize();
        InitParticles();
    }

    protected override void SuperStart() {
        base.SuperStart();
        GameStart();

        HideAds();
    }

    protected override void SuperDestroy() {
        if (mSaveTexture != null) {
            Destroy(mSaveTexture);
            mSaveTexture = null;
        }
        base.SuperDestroy();
    }

    protected override PageNumber GetPageNum() {
        return PageNumber.P010;
    }

    #region 初始化
    protected void Initialize() {
        mPanda = WJUtils.FindGameObjectByName(mCenter, "Panda");
        mPandaManager = mPanda.GetComponent<P010PandaManager>();
        mGameEnd = mGameEndEffect.GetComponent<GameEndEffect>();
        mOthers = WJUtils.FindGameObjectByName(mCenter, "Others");
        mTools = WJUtils.FindGameObjectByName(mCenter, "Tools");

        mFoam = WJUtils.FindGameObjectByName(mOthers, "Foam");
        mPepper = WJUtils.FindGameObjectByName(mOthers, "pepper");

        // Every child of Others and Tools starts hidden. Each phase activates only the objects it
        // uses, so anything added under these roots stays hidden until shown.
        foreach (Transform child in mOthers.transform) {
            child.gameObject.SetActive(false);
        }
        foreach (Transform child in mTools.transform) {
            child.gameObject.SetActive(false);
        }

        mCanvas = mFoam.GetComponent<XMCanvas>();
        // The heat effects start only when the panda manager raises this event after eating.
        mPandaManager.OnPandaEatAfter += EatPepperAfter;

        fingerTip = WJUtils.InstantiatePrefab("UI/Prefab/FingerTip", mCenter);
        mFingerTip = fingerTip.GetComponent<FingerTip>();

        circleTip = WJUtils.InstantiatePrefab("UI/Prefab/CircleTip", mCenter);
        mCircleTip = circleTip.GetComponent<CircleTip>();

        mTips = WJUtils.FindGameObjectByName(mCenter, "Tips");
        mTips.SetActive(false);
    }

    protected void InitParticles() {
        GameObject Head = WJUtils.FindGameObjectByName(mPanda, "Head");
        GameObject Eyes = WJUtils.FindGameObjectByName(Head, "Eyes");
        GameObject EyeTear = WJUtils.FindGameObjectByName(Eyes, "EyeTear");
        GameObject Mouth = WJUtils.FindGameObjectByName(Head, "Mouth");

        firePs = Common.ShowParticles("Particles/p010/fire", Head);
        // The fire sits 50 units below the mouth's first child, in Head-local space. This depends
        // on Mouth keeping that child first.
        firePs.transform.localPosition = Mouth.transform.GetChild(0).localPosition + new Vector3(0, -50, 0);
        firePs.transform.localEulerAngles = new Vector3(-90, 0, 0);

        clickPepperPs = Common.ShowParticles("Particles/p010/star_click_pepper", mOthers);

        stivePs = Common.ShowParticles("Particles/p010/stive", WJUtils.FindGameObjectByName(mTools, "extinguisher"));
        stivePs.transform.localPosition = new Vector3(-148, 153, 0);
        stivePs.transform.localEulerAngles = new Vector3(63, -90, 0);

        stiveShootPs = Common.ShowParticles("Particles/p010/stive_shoot", WJUtils.FindGameObjectByName(mTools, "extinguisher"));
        stiveShootPs.transform.localPosition = new Vector3(-148, 153, 0);
        stiveShootPs.transform.localEulerAngles = new Vector3(53, -90, 0);

        stiveDusterPs = Common.ShowParticles("Particles/p010/stive_duster", WJUtils.FindGameObjectByName(mTools, "duster"));

        tear1Ps = Common.ShowParticles("Particles/p010/water_eye_1", Head);
        tear1Ps.transform.localPosition = WJUtils.FindGameObjectByName(EyeTear, "EyeTearLeft").transform.localPosition + new Vector3(-56, -73);
        tear1Ps.transform.localEulerAngles = new Vector3(0, -90, 0);

        tear2Ps = Common.ShowParticles("Particles/p010/water_eye_2", Head);
        tear2Ps.transform.localPosition = WJUtils.FindGameObjectByName(EyeTear, "EyeTearRight").transform.localPosition + new Vector3(56, -73);
        tear2Ps.transform.localEulerAngles = new Vector3(0, 90, 0);

        windEar1Ps = Common.ShowParticles("Particles/p010/wind_ear", Head);
        windEar1Ps.transform.localPosition = new Vector3(-172, 105);
        windEar1Ps.transform.localEulerAngles = new Vector3(0, -90, -90);

        windEar2Ps = Common.ShowParticles("Particles/p010/wind_ear", Head);
        windEar2Ps.transform.localPosition = new Vector3(172, 105);
        windEar2Ps.transform.localEulerAngles = new Vector3(0, 90, -90);
    }
    #endregion

    #region 游戏节奏控制

    #region 游戏开始
    protected void GameStart() {
        Common.PlaySoundEffect("P010:baby_hulululu");
        Common.PlaySoundEffect("P010:baby_oohhoo");
        Common.PlaySoundEffect("P010:vo-girl-are-you-sure");
        WJUtils.FindGameObjectByName(mOthers, "pillow").SetActive(true);
        GameObject pepperShadow = WJUtils.FindGameObjectByName(mOthers, "pepper_shadow");
        pepperShadow.SetActive(true);
        Vector3 pepperPos = mPepper.transform.localPosition;
        // The pepper starts at the right edge's x on its own row and slides back to its placed
        // position. The same slide-in is used for the extinguisher and the duster.
        mPepper.transform.localPosition = new Vector3(mRight.transform.localPosition.x, pepperPos.y);
        // OnPlay activates the pepper only when the tween begins, after the 0.3 s delay, so it
        // never appears at the edge too early.
        mPepper.transform.DOLocalMove(pepperPos, 0.5f).SetDelay(0.3f).OnPlay(() => {
            mPepper.SetActive(true);
            mPandaManager.PandaGameStart();
        }).OnComplete(() => {
            circleTip.transform.localPosition = pepperShadow.transform.localPosition;
            mCircleTip.EnableTip = true;
            FingerTip.Generate(fingerTip, null, true, mPepper.transform.position, circleTip.transform.position, 3);
            mFingerTip.EnableTip = true;

            // 给辣椒添加拖动脚本
            DragObject dragPepper=mPepper.AddComponent<DragObject>();
            dragPepper.OnTouchBegin += delegate(DragObject a) {
                Common.PlaySoundEffect("Common:button");
                mFingerTip.EnableTip = false;
                // Returning false here and true at touch end is passed to DragObject. Its meaning
                // is defined there.
                return false;
            };
            dragPepper.OnTouchEnd += delegate(DragObject a) {
                mCircleTip.EnableTip = false;
                // The collider is disabled so the pepper can't be dragged again while it settles.
                // DelayEatPepper enables it again for the tap.
                dragPepper.GetComponent<BoxCollider>().enabled = false;
                // Each release shrinks the pepper by 0.1. It stays in this size for the rest of
                // the scene.
                mPepper.transform.localScale -= Vector3.one * 0.1f;
                mPepper.transform.DOLocalMove(pepperShadow.transform.localPosition, 0.5f).SetEase(Ease.OutBack).OnComplete(() => {
                    Invoke("SmellPepper", 0.5f);
                });
                WJUtils.FindGameObjectByName(mPepper, mPepper.name).transform.DOLocalRotate(pepperShadow.transform.localEulerAngles, 0.5f);
                return true;
            };
        });
    }
    // 准备熏辣椒(由 GameStart 调用)
    private void SmellPepper() {
        GameObject pepperPos = WJUtils.FindGameObjectByName(mOthers, "pepper_pos_hand");
        mPepper.transform.localPosition = pepperPos.transform.localPosition;
        WJUtils.FindGameObjectByName(mPepper, mPepper.name).transform.localEulerAngles = pepperPos.transform.localEulerAngles;
        WJUtils.FindGameObjectByName(mOthers, "pepper_shadow").SetActive(false);
        CreateGold(mPanda.transform.localPosition);
        // 播放熏辣椒音效
        Common.PlaySoundEffect("P010:baby_smell");
        fingerTip.transform.position = mPepper.transform.position;
        FingerTip.Generate(fingerTip, "HandClick", false, 3);
        mFingerTip.EnableTip = true;
        Common.PlaySoundEffect("P010:vo-girl-click-it");

        mPandaManager.EatPepperBefore();

        // The drag component is removed before the tap button is added, so a tap can't also start
        // a drag.
        Destroy(mPepper.GetComponent<DragObject>());

        mTips.SetActive(true);
        GameObject mArrowTip = WJUtils.FindGameObjectByName(mTips, "ArrowTip");
        Vector3 ArrowTipScare = mArrowTip.transform.localScale;
        mArrowTip.transform.localScale = Vector3.zero;
        mArrowTip.transform.DOScale(ArrowTipScare, 0.5f).OnComplete(() => {
            // Starts only after the scale-in finishes, so the bounce runs from the full-size
            // position. It loops forever until the click hides the arrow.
            mArrowTip.transform.DOLocalMove(mArrowTip.transform.localPosition + new Vector3(10, 10), 1f).SetEase(Ease.Linear).SetLoops(-1, LoopType.Yoyo);
        });

        // 0.5 秒后让 Panda 可以吃辣椒(主要是屏蔽 0-0.5 秒内 Panda 吃辣椒的操作)
        Invoke("DelayEatPepper", 0.5f);
    }

    protected void DelayEatPepper() {
        mPepper.GetComponent<BoxCollider>().enabled = true;

        UIButton button = mPepper.AddComponent<UIButton>();
        button.onClick.Add(new EventDelegate(() => {
            // Uses the button's local position, the pepper's, as the coin start point.
            CreateGold(button.transform.localPosition);
            WJUtils.FindGameObjectByName(mTips, "ArrowTip").transform.DOScale(Vector3.zero, 1f).SetEase(Ease.InBounce).OnComplete(() => {
                WJUtils.FindGameObjectByName(mTips, "ArrowTip").SetActive(false);
            });

            Common.PlaySoundEffect("Common:button");
            mFingerTip.EnableTip = false;
            clickPepperPs.Play();
            Common.PlaySoundEffect("P010:baby_eat_xiuyo");
            mPandaManager.EatPepper();
            mPepper.SetActive(false);
        }));
    }

    // Panda 吃完辣椒后显示的动画效果
    protected void EatPepperAfter() {
        tear1Ps.Play();
        tear2Ps.Play();
        firePs.Play();
        windEar1Ps.Play();
        windEar2Ps.Play();
        mPandaManager.PandaHot();
        GameObject mHotLayer = WJUtils.FindGameObjectByName(mOthers, "layer_hot");
        mHotLayer.SetActive(true);
        mHotLayer.GetComponent<UITexture>().color = new Color(1, 1, 1, 0);
        DOTween.ToAlpha(() => mHotLayer.GetComponent<UITexture>().color,
            x => mHotLayer.GetComponent<UITexture>().color = x, 0.5f, 0.3f).SetLoops(8, LoopType.Yoyo).OnComplete(ExtinguisherMoveIn);
    }

    // 灭火器移入显示
    protected void ExtinguisherMoveIn() {
        tear1Ps.Stop();
        tear2Ps.Stop();
        firePs.Stop();
        windEar1Ps.Stop();
        windEar2Ps.Stop();
        Common.PlaySoundEffect("P010:vo-girl-help-her-please");
        WJUtils.FindGameObjectByName(mOthers, "layer_hot").SetActive(false);
        GameObject mExtinguisher = WJUtils.FindGameObjectByName(mTools, "extinguisher");
        mExtinguisher.SetActive(true);
        Vector3 extinguisherPos = mExtinguisher.transform.localPosition;
        mExtinguisher.transform.localPosition = new Vector3(mRight.transform.localPosition.x, extinguisherPos.y);
        mExtinguisher.transform.DOLocalMove(extinguisherPos, 0.8f).OnComplete(() => {
            FingerTip.Generate(fingerTip, "HandMove", true, mExtinguisher.transform.position, mPanda.transform.position, 3);
            mFingerTip.EnableTip = true;
            GameObject colliderPos = WJUtils.FindGameObjectByName(WJUtils.FindGameObjectByName(mExtinguisher, mExtinguisher.name), "ColliderPos");
            stivePs.transform.localPosition = colliderPos.transform.localPosition;
            stiveShootPs.transform.localPosition = colliderPos.transform.localPosition;
            stivePs.Play();

            //添加滑动脚本
            DragObject dragExtinguisher = mExtinguisher.AddComponent<DragObject>();
            mFoam.SetActive(true);
            // The foam canvas starts from the clean texture. The foam texture becomes the target
            // on each touch.
            mCanvas.SetDefaultCanvasMaterial();
            string resourcesPath = "UI/SceneTexture/Clean";
            mCanvas.SetOriginTexture(resourcesPath);
            Texture originTexture = mCanvas.CanvasMaterial.GetTexture("_MainTex");

            // mSaveTexture matches the origin's size so SaveResultToTexture can copy the stroke
            // result into it one-to-one.
            mSaveTexture = new Texture2D(originTexture.width, originTexture.height, TextureFormat.ARGB32, false);
            // 为灭火器拖动添加相应事件
            dragExtinguisher.OnTouchBegin += OnDragExtinguisherTouchBegin;
            dragExtinguisher.OnMoving += OnDragExtinguisherTouchMoving;
            dragExtinguisher.OnTouchEnd += OnDragExtinguisherTouchEnd;
            dragExtinguisher.OnGoBack += OnDragExtinguisherGoBack;
        });
    }
    protected bool OnDragExtinguisherTouchBegin(DragObject sender) {
        Common.PlaySoundEffect("Common:button");
        mFingerTip.EnableTip = false;
        stivePs.Stop();
        stiveShootPs.Play();

        //保持轨迹
        if (mIsSaved)
        {
            // Resumes from the previous stroke's saved result. Without it, each new touch would
            // restart from the origin texture and drop earlier strokes.
            mCanvas.CanvasMaterial.SetTexture("_MainTex", mSaveTexture);
        }
        mTargetTexturePath = "UI/SceneTexture/p000_panda/panda_layer_foam";
        mCanvas.SetTargetTexture(mTargetTexturePath);

        mTargetTexture = mCanvas.CanvasMaterial.GetTexture("_TargetTex");
        // Resets the per-stroke render, so coverage this stroke is drawn on top of the restored
        // _MainTex.
        mCanvas.ClearDrawRender();

        return false;
    }

    protected bool OnDragExtinguisherTouchMoving(DragObject sender, Vector2 delta) {
        GameObject colliderPos = WJUtils.FindGameObjectByName(WJUtils.FindGameObjectByName(sender.gameObject, sender.gameObject.name), "ColliderPos");
        Ray ray = UICamera.mainCamera.ScreenPointToRay(UICamera.mainCamera.WorldToScreenPoint(colliderPos.transform.position));


        if (mCanvas.DrawPoint(ray, Color.red, Vector2.one * 2)) {
            if (!Common.IsPlaySoundEffect("P010:wind_3")) {
                Common.PlaySoundEffect("P010:wind_3");
            }
        }

        // The mIsFinished guard pays out coins only once per phase, even though this runs on every
        // move event.
        if (mCanvas.IsFinishDraw(ExtinguisherTMid) && !mIsFinished) {
            CreateGold(mPanda.transform.localPosition);
            mIsFinished = true;
            // 完全显示原纹理
            mCanvas.CanvasMaterial.SetTexture("_MainTex", mTargetTexture);
        }

        // Once finished, the drag is forced to release after 3 s. IsNeedRun keeps this from being
        // scheduled on every further move event.
        if (mIsFinished && IsNeedRun)
        {
            IsNeedRun = false;

            Schedule.scheduleOnce(this.gameObject, (float a) =>
            {
                DelaySetPressFalse(sender);
            }, 3f);
        }
        return false;
    }

    /// <summary>
    /// Set back to true only in the go-back handlers, which lets the duster phase schedule its own
    /// forced release.
    /// </summary>
    private bool IsNeedRun = true;
    protected void DelaySetPressFalse(DragObject sender)
    {
        UnityEngine.Debug.Log("DelaySetPressFalse  ============ ");
        sender.SetPressFalse();
        sender.GetComponent<BoxCollider>().enabled = false;
    }

    protected bool OnDragExtinguisherTouchEnd(DragObject sender) {
        stivePs.Play();
        stiveShootPs.Stop();
        if (Common.IsPlaySoundEffect("P010:wind_3")) {
            Common.StopSoundEffect("P010:wind_3");
        }
        // 保存结果到 mSaveTexture
        mCanvas.SaveResultToTexture(ref mSaveTexture);
        mIsSaved = true;
        mFingerTip.EnableTip = true;
        if (mIsFinished) {
            // Releasing before the forced release fires cancels it, so it can't run on an object
            // that is already released.
            Schedule.stopAllSchedule(gameObject);
            sender.GetComponent<BoxCollider>().enabled = false;
            mFingerTip.EnableTip = false;
            // Cleared so the finished image is not used as the resume texture in the next phase.
            mIsSaved = false;
        }
        // This lower bar on release can finish the phase even if the strict threshold was never
        // reached while moving.
        if (mCanvas.IsFinishDraw(ExtinguisherTMid * ExtinguisherFactor) && !mIsFinished) {
            sender.GetComponent<BoxCollider>().enabled = false;
            CreateGold(mCanvas.transform.localPosition);
            // 完全显示原纹理
            mCanvas.CanvasMaterial.SetTexture("_MainTex", mTargetTexture);
            mIsFinished = true;
            mFingerTip.EnableTip = false;
        }
        return false;
    }
    protected bool OnDragExtinguisherGoBack(DragObject sender) {
        // Returns that happen before finishing do nothing, so the tool stays in place for another
        // try.
        if (mIsFinished) {
            mIsFinished = false;
            mIsSaved = false;
            IsNeedRun = true;
            // 使灭火器退出显示
            sender.transform.DOLocalMove(new Vector3(mRight.transform.localPosition.x + 100, sender.transform.localPosition.y), 0.5f).SetEase(Ease.Linear).OnComplete(() => {
                stivePs.Stop();
                sender.gameObject.SetActive(false);
                mPandaManager.PandaFoam();
            });

            // The 1 s delay outlasts the 0.5 s exit tween, so the extinguisher is already gone
            // when the duster comes in.
            Invoke("WipeFoam", 1f);
        }
        return false;
    }
    // 灭火器使用完成之后，显示 Duster
    protected void WipeFoam() {
        Common.PlaySoundEffect("P010:vo-girl-poor-baby");
        mPandaManager.PandaWipeFoam();
        WJUtils.FindGameObjectByName(mTools, "extinguisher").SetActive(false);
        GameObject mDuster = WJUtils.FindGameObjectByName(mTools, "duster");
        mDuster.SetActive(true);
        Vector3 dusterPos = mDuster.transform.localPosition;
        mDuster.transform.localPosition = new Vector3(mRight.transform.localPosition.x, dusterPos.y);
        mDuster.transform.DOLocalMove(dusterPos, 0.5f).OnComplete(() => {
            FingerTip.Generate(fingerTip, "HandMove", true, mDuster.transform.position, mPanda.transform.position, 3);
            mFingerTip.EnableTip = true;
            //添加滑动脚本
            DragObject dragDuster = mDuster.AddComponent<DragObject>();
            // Old strokes are cleared and the flags reset before the canvas is reused, so the foam
            // phase's state can't finish the duster phase right away.
            mCanvas.Clear();
            mCanvas.SetDefaultCanvasMaterial();
            // The roles swap: foam is now the origin and Clean is the target set on touch.
            string resourcesPath = "UI/SceneTexture/p000_panda/panda_layer_foam";
            mCanvas.SetOriginTexture(resourcesPath);
            mIsSaved = false;
            mIsFinished = false;
            if (mSaveTexture != null) {
                Destroy(mSaveTexture);
            }
            mSaveTexture = null;

            Texture originTexture = mCanvas.CanvasMaterial.GetTexture("_MainTex");
            mSaveTexture = new Texture2D(originTexture.width, originTexture.height, TextureFormat.ARGB32, false);
            // 为 Duster 拖动添加相应事件
            dragDuster.OnTouchBegin += OnDragDusterTouchBegin;
            dragDuster.OnMoving += OnDragDusterTouchMoving;
            dragDuster.OnTouchEnd += OnDragDusterTouchEnd;
            dragDuster.OnGoBack += OnDragDusterGoBack;
        });
    }

    /// <summary>
    /// duster开始拖动事件
    /// </summary>
    /// <param name="sender"></param>
    /// <returns></returns>
    protected bool OnDragDusterTouchBegin(DragObject sender) {
        Common.PlaySoundEffect("Common:button");
        mFingerTip.EnableTip = false;
        //保持轨迹
        if (mIsSaved) {
            mCanvas.CanvasMaterial.SetTexture("_MainTex", mSaveTexture);
        }

        mTargetTexturePath = "UI/SceneTexture/Clean";
        mCanvas.SetTargetTexture(mTargetTexturePath);

        mTargetTexture = mCanvas.CanvasMaterial.GetTexture("_TargetTex");
        mCanvas.ClearDrawRender();

        

        return false;
    }

    protected bool OnDragDusterTouchMoving(DragObject sender, Vector2 delta) {

        GameObject colliderPos = WJUtils.FindGameObjectByName(WJUtils.FindGameObjectByName(sender.gameObject, sender.gameObject.name), "ColliderPos");
        Ray ray = UICamera.mainCamera.ScreenPointToRay(UICamera.mainCamera.WorldToScreenPoint(colliderPos.transform.position));
        if (mCanvas.DrawPoint(ray, Color.red, Vector2.one * 2)) {
            if (!stiveDusterPs.isPlaying) {
                stiveDusterPs.Play();
            }
            if (!Common.IsPlaySoundEffect("P010:vail_rub")) {
                Common.PlaySoundEffect("P010:vail_rub");
            }
        }

        if (mCanvas.IsFinishDraw(DusterTMid) && !mIsFinished) {
            CreateGold(mPanda.transform.localPosition);
            UnityEngine.Debug.Log("<color=green>mCanvas--------------duster </color>");

            mIsFinished = true;
            // 完全显示原纹理
            mCanvas.CanvasMaterial.SetTexture("_MainTex", mTargetTexture);
        }

        if (mIsFinished && IsNeedRun)
        {
            IsNeedRun = false;
            Schedule.scheduleOnce(this.gameObject, (float a) =>
            {
                DelaySetPressFalse(sender);
            }, 3f);
        }


        return false;
    }
    protected bool OnDragDusterTouchEnd(DragObject sender) {
        stiveDusterPs.Stop();
        if (Common.IsPlaySoundEffect("P010:vail_rub")) {
            Common.StopSoundEffect("P010:vail_rub");
        }
        // 保存结果到 mSaveTexture
        mCanvas.SaveResultToTexture(ref mSaveTexture);
        mIsSaved = true;
        mFingerTip.EnableTip = true;
        if (mIsFinished) {
            Schedule.stopAllSchedule(gameObject);
            sender.GetComponent<BoxCollider>().enabled = false;
            mFingerTip.EnableTip = false;
            mIsSaved = false;
        }
        if (mCanvas.IsFinishDraw(DusterTMid * DusterFactor) && !mIsFinished) {
            sender.GetComponent<BoxCollider>().enabled = false;
            CreateGold(mCanvas.transform.localPosition);
            // 完全显示原纹理
            mCanvas.CanvasMaterial.SetTexture("_MainTex", mTargetTexture);
            mIsFinished = true;
            mFingerTip.EnableTip = false;
        }
        return false;
    }
    protected bool OnDragDusterGoBack(DragObject sender) {
        if (mIsFinished) {
            mIsFinished = false;
            mIsSaved = false;
            IsNeedRun = true;
            // 使 Duster 退出显示
            sender.transform.DOLocalMove(new Vector3(mRight.transform.localPosition.x + 100, sender.transform.localPosition.y), 0.5f).SetEase(Ease.Linear).OnComplete(() => {
                sender.gameObject.SetActive(false);
            });
            // Same timing as the extinguisher phase: the end effect starts after the duster has
            // left.
            Invoke("GameEnd", 1f);
        }
        return false;
    }
    protected void GameEnd() {
        Common.PlaySoundEffect("P010:vo-girl-this-food-is-not-for-babies");
        Common.PlaySoundEffect("P010:baby_niania");
        mPandaManager.PandaGameEnd();
        mGameEndEffect.SetActive(true);
        mGameEnd.InitToiletButton();
        mGameEnd.StarDownEffect(mTop.transform.localPosition, mBottom.transform.localPosition+new Vector3(0,100), 1f, false,
            () => {
                Common.PlaySoundEffect("P010:baby_hulululu_");
            });
    }
    #endregion
    protected void CreateGold(Vector3 startPos) {
        // Each call spawns 10 coins from startPos.
        mGameEnd.CreateGold(WJUtils.FindGameObjectByName(mCenter, "CoinManager"), startPos, 10);
    }
    #endregion
}
