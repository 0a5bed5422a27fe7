using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
public class P021Scene : PBaseScene
{


    //游戏组件
    private GameObject mPanda;
    private P021PandaManager mPandaManager;
    private GameEndEffect mGameEnd;

    private GameObject mOthers;
    private GameObject mTools;

    private GameObject mGreenClothes;

    private GameObject mPurpleClothes;
    private GameObject mPurplePantsAll;

    private int mBeltClickCount = 0;

    //Shit擦拭
    private bool isGasFadeOver = false; //消除尿布上的屁
    private GameObject mCoinManager;
    private GameObject mTips;

    private Texture mTargetTexture;
    private bool isSaved = false;
    private bool isFinish = false;
    private XMCanvas mShitCanvas;
    private Texture2D mShitSaveTexture; //保存便便
       [Header("Shit判定条件")]
    public float ShitTMid;
    public float ShitFactor;

    //PowderBottle-Powder
    [Header( "Powder判定条件")]
    public float PowderTMid;
    public float PowderFactor;

    private bool IsNeedRun = true;

    //粒子系统
    private ParticleSystem bubbleShitPs;
    private ParticleSystem clickBottlePs;
    private ParticleSystem smokePs;
    private ParticleSystem clickDipperPs;
    private ParticleSystem vailStarPs;

    //列表
    private List<GameObject> beltClickList;

    //引导
    private GameObject fingerTip;
    private FingerTip mFingerTip;

    //调整区域
    private GameObject circleTip;
    private CircleTip mCircleTip;

    protected override PageNumber GetPageNum()
    {
        return PageNumber.P021;
    }

    protected override void SuperAwake()
    {
        mAdPos = Common.AdsPosition.Top;
        base.SuperAwake();
        Initialize();
        InitParticles();
    }

    protected override void SuperStart()
    {
        base.SuperStart();
        GameStart();
    }

    protected override void SuperDestroy()
    {
        base.SuperDestroy();
    }

    protected override void OnFinishLoading()
    {
        base.OnFinishLoading();
    }

    protected void Initialize()
    {
        //设置组件
        beltClickList = new List<GameObject>();

        mPanda = WJUtils.FindGameObjectByName(mCenter, "Panda");
        mPandaManager = mPanda.GetComponent<P021PandaManager>();

        mGameEnd = mGameEndEffect.GetComponent<GameEndEffect>();

        mOthers = WJUtils.FindGameObjectByName(mCenter, "Others");
        mTools = WJUtils.FindGameObjectByName(mCenter, "Tools");
        mTips = WJUtils.FindGameObjectByName(mCenter, "Tips");
        mCoinManager = WJUtils.FindGameObjectByName(mCenter, "CoinManager");

        //隐藏物体
        foreach (Transform child in mOthers.transform)
        {
            child.gameObject.SetActive(false);
        }

        foreach (Transform child in mTools.transform)
        {
            child.gameObject.SetActive(false);
        }

        //获取组件
        mGreenClothes = WJUtils.FindGameObjectByName(mOthers, "GreenClothes");
        mPurpleClothes = WJUtils.FindGameObjectByName(mOthers, "PurpleClothes");
        mPurplePantsAll = WJUtils.FindGameObjectByName(mPurpleClothes, "panda_diaper02_all");

        //绿色尿布交互
        {
           //绿色左侧
            GameObject mGreen_left =   WJUtils.FindGameObjectByName(mGreenClothes, "panda_diaper01_left");
            beltClickList.Add(mGreen_left);
            //绿色右侧
            GameObject mGreen_right =  WJUtils.FindGameObjectByName(mGreenClothes, "panda_diaper01_right");
            beltClickList.Add(mGreen_right);
            //添加交互逻辑
            AddNGUIEventDelegate(mGreen_left, DragPants);
            AddNGUIEventDelegate(mGreen_right, DragPants);
        }

        //紫色尿布交互

        {
            //紫色左侧
            GameObject mPurple_left =     WJUtils.FindGameObjectByName(mPurplePantsAll, "panda_diaper02_left");
            //添加交互逻辑
            AddNGUIEventDelegate(mPurple_left, DelayGameEnd);
            //紫色右侧
            GameObject mPurple_right =    WJUtils.FindGameObjectByName(mPurplePantsAll, "panda_diaper02_right");
            AddNGUIEventDelegate(mPurple_right, DelayGameEnd);
        }

        //添加引导
        fingerTip = WJUtils.InstantiatePrefab("UI/Prefab/FingerTip", mCenter);
        mFingerTip = fingerTip.GetComponent<FingerTip>();

        circleTip = WJUtils.InstantiatePrefab("UI/Prefab/CircleTip", mCenter);
        mCircleTip = circleTip.GetComponent<CircleTip>();
    }

    //设置粒子系统
    protected void InitParticles()
    {
        bubbleShitPs = WJUtils.FindComponent<ParticleSystem>(WJUtils.FindGameObjectByName(mOthers, "Shit"), "bubble_shit");
        vailStarPs = Common.ShowParticles("Particles/p021/star_vail", WJUtils.FindGameObjectByName(WJUtils.FindGameObjectByName(mTools, "vail_white"), "vail_white"));
        clickBottlePs = Common.ShowParticles("Particles/p021/click_bottle", WJUtils.FindGameObjectByName(WJUtils.FindGameObjectByName(mTools, "powder_bottle"), "powder_bottle"));
        smokePs = Common.ShowParticles("Particles/p021/smoke", WJUtils.FindGameObjectByName(mPanda, "Buns"));
    }

    //游戏开始
    protected void GameStart()
    {
        Common.PlaySoundEffect("P021:baby_oho");
        Common.PlaySoundEffect("P021:vo-girl-eiyo");

        mPandaManager.PandaGameStart();
        //释放屁
        GameObject mGas = WJUtils.FindGameObjectByName(mOthers, "Gas");
        mGas.SetActive(true);
        foreach (Transform child in mGas.transform)
        {
            GasFade(child.gameObject);
        }
        //默认尿布
        WJUtils.FindGameObjectByName(mOthers, "panda_diaper_shit_small").SetActive(true);
        mGreenClothes.SetActive(true);


        //设置绿色尿布左右侧抓取目标
        FingerTip.Generate(fingerTip, "HandClick", false, 3.0f, false);
        this.mFingerTip.EnableTip = true;
        // The hint moves to a random tab that has not been clicked yet every second until the
        // second tab is clicked.
        InvokeRepeating("FingerTipRandom", 0, 1.0f);

        GameObject arrow_1 = WJUtils.FindGameObjectByName(mTips, "arrow_1");
        GameObject arrow_2 = WJUtils.FindGameObjectByName(mTips, "arrow_2");
        arrow_1.transform.localScale = Vector2.zero;
        arrow_2.transform.localScale = Vector2.zero;

        arrow_1.transform.DOScale(Vector2.one, 1).SetDelay(0.1f).SetEase(Ease.OutBack)
            .OnPlay(() => { arrow_1.SetActive(true); }).OnComplete(() =>
        {
            arrow_1.transform.DOLocalMove(arrow_1.transform.localPosition + new Vector3(-15, 15), 0.75f).SetLoops(-1, LoopType.Yoyo);
        });

        arrow_2.transform.DOScale(Vector2.one, 1).SetDelay(0.1f).SetEase(Ease.OutBack)
            .OnPlay(() => { arrow_2.SetActive(true); }).OnComplete(() =>
        {
            arrow_2.transform.DOLocalMove(arrow_2.transform.localPosition + new Vector3(15, 15), 0.75f).SetLoops(-1, LoopType.Yoyo);
        });

    }

    //屁的渐变效果
    protected void GasFade(GameObject gas)
    {
        // The fade calls itself again when it completes, so the puffs pulse until WipeShit sets
        // isGasFadeOver; tweens already running still finish their current fade before the loop
        // stops.
        if (isGasFadeOver)
            return;
        // WJUtils.RandomInt(11) is divided by 10, so each puff starts after a random delay in
        // tenths of a second (for example 7 gives 0.7 s), which keeps the gas clouds out of step
        // with each other.
        float delay =(float)( WJUtils.RandomInt(11)/10.0f); 
        Debug.Log("delay == " + delay);
        gas.GetComponent<UITexture>().color = new Color(1, 1, 1, 0);
        DOTween.ToAlpha(() => gas.GetComponent<UITexture>().color, x => gas.GetComponent<UITexture>().color = x, 0.8f, 1).SetDelay(delay).OnComplete(() =>
        {
            DOTween.ToAlpha(() => gas.GetComponent<UITexture>().color, x => gas.GetComponent<UITexture>().color = x, 0, 1).OnComplete(() =>
            {
                GasFade(gas);
            });
        });
    }

    //拖拽纸尿裤
    protected void DragPants()
    {
        
        GameObject mTrash = WJUtils.FindGameObjectByName(mOthers, "trash");
        mTrash.SetActive(true);
        Common.PlaySoundEffect("P021:vo-girl-throw-it-away");
        //拉扯动画
        WJUtils.FindGameObjectByName(mGreenClothes, "panda_diaper01").GetComponent<TweenScale>().enabled = true;
        Vector3 mTrashOriginPos = mTrash.transform.localPosition;
        // The trash can starts at the bottom edge's height and pops up to where it was placed, and
        // its resting position is kept for the coin.
        mTrash.transform.localPosition = new Vector3(mTrashOriginPos.x, mBottom.transform.localPosition.y);
        mTrash.transform.DOLocalMoveY(mTrashOriginPos.y, 0.5f).SetEase(Ease.OutBack).OnComplete(() =>
       {
           //圈出可动区
           circleTip.transform.localPosition = mTrash.transform.localPosition + new Vector3(0, 100.0f, 0);
           this.mCircleTip.EnableTip = true;

           //出现引导
           GameObject mGreenPants = WJUtils.FindGameObjectByName(mGreenClothes, "panda_diaper01");
           FingerTip.Generate(fingerTip, null, true, mGreenPants.transform.position, circleTip.transform.position, 3.0f, false);
           this.mFingerTip.EnableTip = true;
           //拖拽裤子
           DragObject dragGreenPants = mGreenPants.AddComponent<DragObject>();
           dragGreenPants.OnTouchBegin += OnTouchBegin;
           dragGreenPants.OnTouchEnd += OnTouchEnd;

           bool OnTouchBegin(DragObject dragObject)
           {
               //关闭动画
               WJUtils.FindGameObjectByName(mGreenClothes, "panda_diaper01").GetComponent<TweenScale>().enabled = false;
                //关闭引导
               this.mFingerTip.EnableTip = false;
                //声音
                Common.PlaySoundEffect("P021:rip2");
               mGreenPants.GetComponent<UITexture>().depth = 100;
               return false;
           }

           bool OnTouchEnd(DragObject dragObject)
           {
               this.mCircleTip.EnableTip = false;
               Common.PlaySoundEffect("P021:rip3");
               // The collider is turned off before the diaper is hidden so it cannot be dragged
               // again while the scene changes.
               dragGreenPants.GetComponent<BoxCollider>().enabled = false;
               
               mGreenPants.SetActive(false);
               CreateGold(mTrashOriginPos);
               // Wiping is started half a second later so the rip sound and the coin can play
               // before the screen changes.
               base.Invoke("DelayWipeShit", 0.5f);
               return false;
           }
       });
    }

    protected void DelayWipeShit()
    {
        ChangeScreen(WipeShit);
    }

    //擦拭屁股
    protected void WipeShit()
    {
        Common.PlaySoundEffect("P021:baby_oohhoo");
        mPandaManager.PandaWipeShit();
        //隐藏屁
        WJUtils.FindGameObjectByName(mOthers, "Gas").SetActive(false);
        isGasFadeOver = true;
        //隐藏拉扯的尿布
        WJUtils.FindGameObjectByName(mOthers, "panda_diaper_shit_small").SetActive(false);

        //显示便便
        GameObject mShit = WJUtils.FindGameObjectByName(mOthers, "Shit");
        mShit.SetActive(true);

        GameObject mTrash = WJUtils.FindGameObjectByName(mOthers, "trash");
        Vector3 mTrashOriginPos = mTrash.transform.localPosition;
        mTrash.transform.localPosition = new Vector3(mTrashOriginPos.x, mBottom.transform.localPosition.y); ;
        mTrash.transform.DOLocalMoveY(mTrashOriginPos.y, 0.5f).SetEase(Ease.OutBack);

        GameObject mVail = WJUtils.FindGameObjectByName(mTools, "vail_white");
        mVail.SetActive(true);
        Vector3 mVailOriginPos = mVail.transform.localPosition;
        mVail.transform.localPosition = new Vector3(mRight.transform.localPosition.x, mVailOriginPos.y); ;
        mVail.transform.DOLocalMoveX(mVailOriginPos.x, 0.5f).OnComplete(() =>
        {
            DragObject dragDaggerA = mVail.AddComponent<DragObject>();
            mShitCanvas = mShit.GetComponent<XMCanvas>();

            //设置引导动画
            FingerTip.Generate(fingerTip, "HandMove", true, mVail.transform.position, mShitCanvas.transform.position, 3.0f, false);
            this.mFingerTip.EnableTip = true;
            mShitCanvas.SetDefaultCanvasMaterial();
            mShitCanvas.SetOriginTexture("UI/SceneTexture/p000_panda/panda_diaper_shit02");
          
                Texture te = mShitCanvas.CanvasMaterial.GetTexture("_MainTex");
            mShitSaveTexture = new Texture2D(te.width, te.height, TextureFormat.ARGB32, false);

            dragDaggerA.OnTouchBegin += OnDragBVailBegin;
            dragDaggerA.OnMoving += OnDragVailMoving;
            dragDaggerA.OnTouchEnd += OnDraVailEnd;
            dragDaggerA.OnGoBack += OnDragVailGoBack;
        });
    }

    protected bool OnDragBVailBegin(DragObject sender)
    {
        //关闭引导
        this.mFingerTip.EnableTip = false;
        //点击音效
        Common.PlaySoundEffect("Common:button");

        //恢复
        if (isSaved)
        {
            mShitCanvas.CanvasMaterial.SetTexture("_MainTex", mShitSaveTexture);
        }

        mShitCanvas.SetTargetTexture("UI/SceneTexture/Clean");
        mTargetTexture = mShitCanvas.CanvasMaterial.GetTexture("_TargetTex");

        mShitCanvas.ClearDrawRender();
        return false;
    }

    protected bool OnDragVailMoving(DragObject sender, Vector2 delta)
    {
        // ColliderPos marks the tip of the tool; its position is turned into a screen ray so
        // painting happens under the tool and not under the finger.
        GameObject ColliderPos = WJUtils.FindGameObjectByName(WJUtils.FindGameObjectByName(sender.gameObject, sender.gameObject.name), "ColliderPos");
        Ray ray = UICamera.mainCamera.ScreenPointToRay(UICamera.mainCamera.WorldToScreenPoint(ColliderPos.transform.position));

        if (mShitCanvas.DrawPoint(ray, Color.red, Vector2.one * 2.5f))
        {
            if (!bubbleShitPs.isPlaying)
                bubbleShitPs.Play();
            vailStarPs.Play();
            if (!Common.IsPlaySoundEffect("P021:vail_rub"))
                Common.PlaySoundEffect("P021:vail_rub");

        }

        // Finishing happens at two thresholds: here while dragging once ShitTMid is reached, and
        // on release at ShitTMid * ShitFactor; isFinish makes sure the coin and the clean texture
        // are given only once.
        if (mShitCanvas.IsFinishDraw(ShitTMid) && !isFinish)
        {
            bubbleShitPs.Stop();
            isFinish = true;
            CreateGold(mShitCanvas.transform.localPosition);
            mShitCanvas.CanvasMaterial.SetTexture("_MainTex", mTargetTexture);
        }
        // IsNeedRun makes the 3 second release get scheduled once per finished step, even though
        // OnMoving keeps firing after isFinish is set.
        if (isFinish && IsNeedRun)
        {
            IsNeedRun = false;
            // If the player keeps holding the wipe after finishing, the press is ended for them
            // after 3 seconds so OnGoBack can move the scene on.
            Schedule.scheduleOnce(gameObject, (float a) => { DelaySetPressFalse(sender); }, 3.0f);
        }


        return false;
    }

    protected void DelaySetPressFalse(DragObject sender)
    {
        Debug.Log("DelaySetPressFalse  ============ ");
        sender.SetPressFalse();
        sender.GetComponent<BoxCollider>().enabled = false;
    }

    protected bool OnDraVailEnd(DragObject sender)
    {
        this.mFingerTip.EnableTip = true;
        bubbleShitPs.Stop();
        vailStarPs.Stop();
        if (Common.IsPlaySoundEffect("P021:vail_rub"))
            Common.StopSoundEffect("P021:vail_rub");
        // The partly wiped result is copied into mShitSaveTexture on every release, and
        // OnDragBVailBegin puts it back as _MainTex, so progress carries over from one drag to the
        // next.
        mShitCanvas.SaveResultToTexture(ref mShitSaveTexture);
        isSaved = true;
        if (isFinish)
        {
            // Releasing by hand cancels the pending forced release so DelaySetPressFalse does not
            // run on a drag that has already ended.
            Schedule.stopAllSchedule(gameObject);
            sender.GetComponent<BoxCollider>().enabled = false;
            this.mFingerTip.EnableTip = false;
            isSaved = false;
        }

        // On release the threshold is ShitTMid scaled by ShitFactor, so how much of the canvas is
        // needed there depends on how both values are set in the inspector.
        if (mShitCanvas.IsFinishDraw(ShitTMid * ShitFactor) && !isFinish)
        {
            sender.GetComponent<BoxCollider>().enabled = false;
            CreateGold(mShitCanvas.transform.localPosition);
            mShitCanvas.CanvasMaterial.SetTexture("_MainTex", mTargetTexture);
            isFinish = true;
        }
        return false;
    }

    protected bool OnDragVailGoBack(DragObject sender)
    {
        // Returning the tool only advances the scene after the step is finished; an unfinished
        // wipe just goes back to its place. The flags are reset here because the powder step uses
        // the same isFinish, isSaved and IsNeedRun.
        if (isFinish)
        {
            this.mFingerTip.EnableTip = false;
            isFinish = false;
            isSaved = false;
            IsNeedRun = true;
            mShitCanvas.Clear();
                sender.gameObject.transform.DOLocalMoveY(mBottom.transform.localPosition.y - 200, 0.5f).OnComplete(Powder);
            WJUtils.FindGameObjectByName(mOthers, "trash").transform.DOLocalMoveY(mBottom.transform.localPosition.y - 200, 0.3f);
        }
        return false;
    }


    //撒粉
    protected void Powder()
    {
        mPandaManager.PandaPowder();
        WJUtils.FindGameObjectByName(mTools, "vail_white").SetActive(false);
        WJUtils.FindGameObjectByName(mOthers, "trash").SetActive(false);


        //便便画布擦除参数重置
    //去掉黄色渲染 bug
        mShitCanvas.SetDefaultCanvasMaterial();
        mShitCanvas.SetOriginTexture("UI/SceneTexture/Clean");

        GameObject mBunsRed = WJUtils.FindGameObjectByName(mOthers, "panda_diaper_red");
        mBunsRed.SetActive(true);
        Common.PlaySoundEffect("P021:baby_hannnnn");
        DOTween.ToAlpha(() => mBunsRed.GetComponent<UITexture>().color, x => mBunsRed.GetComponent<UITexture>().color = x, 0.0f, 1.0f).SetLoops(-1,LoopType.Yoyo);
        
        //解锁撒粉
        GameObject mPowderBottle = WJUtils.FindGameObjectByName(mTools, "powder_bottle");
        mPowderBottle.SetActive(true);
        Common.PlaySoundEffect("P021:vo-girl-sprinkle-some-powder");
        // The canvas is rescaled for the powder step, so the painted area in this step differs
        // from the wiping step.
        mShitCanvas.transform.localScale = new Vector3(352,316,1.0f);
          //自动移动
        Vector3 mPowderBottleOriginPos = mPowderBottle.transform.localPosition;
        mPowderBottle.transform.localPosition = new Vector3(mRight.transform.localPosition.x, mPowderBottleOriginPos.y); ;
        mPowderBottle.transform.DOLocalMoveX(mPowderBottleOriginPos.x, 0.5f).OnComplete(() =>
        {
            FingerTip.Generate(fingerTip, "HandMove", true, mPowderBottle.transform.position, mShitCanvas.transform.position, 3.0f, false);
            mFingerTip.EnableTip = true;
            DragObject dragPowderBottle = mPowderBottle.AddComponent<DragObject>();
            // The save texture is created again from the new origin texture; keeping the wipe-step
            // texture would restore the wrong image when the first powder drag begins.
            mShitSaveTexture = null;

            Texture te = mShitCanvas.CanvasMaterial.GetTexture("_MainTex");
            mShitSaveTexture = new Texture2D(te.width, te.height, TextureFormat.ARGB32, false);

            dragPowderBottle.OnTouchBegin += OnDragBottleBegin;
            dragPowderBottle.OnMoving += OnDragBottleMoving;
            dragPowderBottle.OnTouchEnd += OnDragBottleEnd;
            dragPowderBottle.OnGoBack += OnDragBottleGoBack;
        });
    }

    protected bool OnDragBottleBegin(DragObject sender)
    {
        //关闭引导
        this.mFingerTip.EnableTip = false;
        //点击音效
        Common.PlaySoundEffect("Common:button");
        clickBottlePs.Play();
        //恢复
        if (isSaved)
        {
            mShitCanvas.CanvasMaterial.SetTexture("_MainTex", mShitSaveTexture);
        }
        mShitCanvas.SetTargetTexture("UI/SceneTexture/p000_panda/panda_diaper_layer");
        mTargetTexture = mShitCanvas.CanvasMaterial.GetTexture("_TargetTex");

        mShitCanvas.ClearDrawRender();
        return false;
    }

    protected bool OnDragBottleMoving(DragObject sender, Vector2 delta)
    {
        GameObject ColliderPos = WJUtils.FindGameObjectByName(WJUtils.FindGameObjectByName(sender.gameObject, sender.gameObject.name), "ColliderPos");
        Ray ray = UICamera.mainCamera.ScreenPointToRay(UICamera.mainCamera.WorldToScreenPoint(ColliderPos.transform.position));

        if (mShitCanvas.DrawPoint(ray, Color.red, Vector2.one * 3.0f))
        {
            if (!smokePs.isPlaying)
                smokePs.Play();
            if (!Common.IsPlaySoundEffect("P021:pour_1"))
                Common.PlaySoundEffect("P021:pour_1");
           

        }

        // Unlike the wipe step, reaching PowderTMid while dragging gives a coin but does not swap
        // _MainTex; only the release branch below does that.
        if (mShitCanvas.IsFinishDraw(PowderTMid) && !isFinish)
        {
            isFinish = true;
            CreateGold(mShitCanvas.transform.localPosition);
        }

        if (isFinish && IsNeedRun)
        {
            IsNeedRun = false;
            Schedule.scheduleOnce(gameObject, (float a) => { DelaySetPressFalse(sender); }, 3.0f);
        }


        return false;
    }

    protected bool OnDragBottleEnd(DragObject sender)
    {
        this.mFingerTip.EnableTip = true;
        smokePs.Stop();
        clickBottlePs.Stop();
        if (Common.IsPlaySoundEffect("P021:pour_1"))
            Common.StopSoundEffect("P021:pour_1");
        mShitCanvas.SaveResultToTexture(ref mShitSaveTexture);
        isSaved = true;
        if (isFinish)
        {
            Schedule.stopAllSchedule(gameObject);
            sender.GetComponent<BoxCollider>().enabled = false;
            this.mFingerTip.EnableTip = false;
            isSaved = false;
        }

        if (mShitCanvas.IsFinishDraw(PowderTMid * PowderFactor) && !isFinish)
        {
            sender.GetComponent<BoxCollider>().enabled = false;
            CreateGold(mShitCanvas.transform.localPosition);
            mShitCanvas.CanvasMaterial.SetTexture("_MainTex", mTargetTexture);
            isFinish = true;
        }
        return false;
    }

    protected bool OnDragBottleGoBack(DragObject sender)
    {
        if (isFinish)
        {
            if (WJUtils.FindGameObjectByName(mOthers, "panda_diaper_red").activeSelf)
            {
                WJUtils.FindGameObjectByName(mOthers, "panda_diaper_red").SetActive(false);
            }
            this.mFingerTip.EnableTip = false;
            isFinish = false;
            isSaved = false;
            IsNeedRun = true;
            mPandaManager.PandaFaceRed();
            // Reaching the end of this move starts BreakWind, so the powder step moves on only
            // after the bottle has gone off the bottom of the screen.
            sender.gameObject.transform.DOLocalMoveY(mBottom.transform.localPosition.y - 100, 0.5f).OnComplete(BreakWind);
        }
        return false;
    }


    //放屁
    protected void BreakWind()
    {
        Common.PlaySoundEffect("P021:baby_fartsound_smile");
        WJUtils.FindGameObjectByName(mTools, "powder_bottle").SetActive(false);
        //产生粉尘
        GameObject mPowerCloud = WJUtils.FindGameObjectByName(mOthers, "powder_cloud");
        mPowerCloud.SetActive(true);
        Vector3 mPowerCloudOriginScale = mPowerCloud.transform.localScale;
        mPowerCloud.transform.localScale = Vector3.zero;

        mPowerCloud.transform.DOScale(mPowerCloudOriginScale, 0.5f).SetEase(Ease.OutBack);


        // isRotateBegin is a captured local, so the fade-out inside OnUpdate starts only on the
        // first update that passes the angle check, and only one fade tween and one DelayWearPants
        // are ever started.
        bool isRotateBegin = true;
        DOTween.To(() =>
        {
            return mPowerCloud.transform.localEulerAngles;
        }, x =>
        {
            mPowerCloud.transform.localEulerAngles = x;
        }, new Vector3(0, 0, -360), 1.5f).OnUpdate(() =>
        {
            // Euler angles read back from a transform are normalized to the 0 to 360 range, so
            // this check is usually met on the first update, and the cloud starts fading almost as
            // soon as it starts spinning.
            if (mPowerCloud.transform.localEulerAngles.z >= 0 && isRotateBegin)
            {
                isRotateBegin = false;
                DOTween.To(() =>
                {
                    return mPowerCloud.GetComponent<UIWidget>().alpha;
                }, x =>
                {
                    mPowerCloud.GetComponent<UIWidget>().alpha = x;
                }, 0, 0.5f).OnComplete(() =>
                {
                    mPowerCloud.gameObject.SetActive(false);
                    Common.PlaySoundEffect("P021:click_baby");
                    mPandaManager.PandaPowderAfter
                        ();
                    Invoke("DelayWearPants", 2);
                });
            }
        });
    }

    protected void DelayWearPants()
    {
        mPandaManager.PandaFaceRedEnd();
        ChangeScreen
            (WearPants);
    }
    //穿上干净的尿布
    protected void WearPants()
    {

        // beltClickList now holds the purple tabs so that FingerTipRandom points at them after the
        // new diaper is fastened.
        beltClickList.Clear();
        beltClickList.Add(WJUtils.FindGameObjectByName(mPurplePantsAll, ("panda_diaper02_left")));
        beltClickList.Add(WJUtils.FindGameObjectByName(mPurplePantsAll, ("panda_diaper02_right")));

        Common.PlaySoundEffect("P021:baby_mama");
        Common.PlaySoundEffect("P021:vo-girl-great-now-lets-put-the-clean-diper-on");
        mShitCanvas.gameObject.SetActive(false);

        mPandaManager.PandaWearPurpleClothes();
        WJUtils.FindGameObjectByName(mTools, "powder_bottle").SetActive(false);
        //尿布显示
        mPurpleClothes.SetActive(true);

        foreach (Transform child in mPurpleClothes.transform)
        {
            child.gameObject.SetActive(false);
        }
        GameObject mPants01 = WJUtils.FindGameObjectByName(mPurpleClothes, "panda_diaper02");
        mPants01.SetActive(true);
        WJUtils.FindGameObjectByName(mPurpleClothes, "panda_diaper02_pos").SetActive(true);

        Vector3 mPants01OriginPos = mPants01.transform.localPosition;
        mPants01.transform.localPosition = new Vector3(mRight.transform.localPosition.x, mPants01OriginPos.y); ;
        mPants01.transform.DOLocalMoveX(mPants01OriginPos.x, 0.5f).OnComplete(() =>
        {

            circleTip.transform.localPosition = WJUtils.FindGameObjectByName(mPurpleClothes, "panda_diaper02_pos").transform.localPosition;
            this.mCircleTip.EnableTip = true;

            FingerTip.Generate(fingerTip, null, true, mPants01.transform.position, WJUtils.FindGameObjectByName(mPurpleClothes, "panda_diaper02_pos").transform.position, 3.0f, false);
            this.mFingerTip.EnableTip = true;
            DragObject dragPants = mPants01.AddComponent<DragObject>();
            // A zero TouchEffectScaleBy turns off the touch scale effect, so the diaper keeps its
            // size while it is dragged onto its outline.
            dragPants.TouchEffectScaleBy = Vector3.zero;
            dragPants.OnTouchBegin += (DragObject a) =>
            {
                this.mFingerTip.EnableTip = false;
                Common.PlaySoundEffect("Common:button");
                return false;
            };
            dragPants.OnTouchEnd += OnDragPantsEnd;
        });
    }

    protected bool OnDragPantsEnd(DragObject sender)
    {
        this.mFingerTip.EnableTip = true;
        // This local shadows the isFinish field; returning true tells DragObject that the drop
        // succeeded, and returning false lets it treat the drag as not done.
        bool isFinish = false;
        GameObject ColliderPos = WJUtils.FindGameObjectByName(WJUtils.FindGameObjectByName(sender.gameObject, sender.gameObject.name), "ColliderPos");
        Ray ray = UICamera.mainCamera.ScreenPointToRay(UICamera.mainCamera.WorldToScreenPoint(ColliderPos.transform.position));
        RaycastHit hitInfo;
        // The ray only hits the Collider layer, and the drop counts only when the collider is
        // named after the dragged object with "_pos" added, for example panda_diaper02 and
        // panda_diaper02_pos.
        Physics.Raycast(ray, out hitInfo, 1000f, 1 << LayerMask.NameToLayer("Collider"));
        if (hitInfo.collider != null && hitInfo.collider.name == sender.name + "_pos")
        {
            this.mFingerTip.EnableTip = false;
            this.mCircleTip.EnableTip = false;
            isFinish = true;
            sender.GetComponent<BoxCollider>().enabled = false;

            sender.gameObject.transform.DOLocalMove(WJUtils.FindGameObjectByName(mPurpleClothes, hitInfo.collider.name).transform.localPosition, 0.5f).OnComplete(() =>
            {
                Common.PlaySoundEffect("P021:rip3_");
                CreateGold(WJUtils.FindGameObjectByName(mPurpleClothes, "panda_diaper02_pos").transform.localPosition);
                sender.gameObject.SetActive(false);
                WJUtils.FindGameObjectByName(mPurpleClothes, "panda_diaper02_pos").SetActive(false);
                mPurplePantsAll.SetActive(true);
                mPandaManager.PandaWearPurpleClothesAfter();
                FingerTip.Generate(fingerTip, "HandClick", false, 3.0f, false);
                this.mFingerTip.EnableTip = true;
                InvokeRepeating("FingerTipRandom", 0, 1.0f);
            });
        }
        return isFinish;
    }

    protected void DelayGameEnd()
    {
        // The repeating hint is stopped before the one second delay so it cannot move the finger
        // while the end effect plays.
        CancelInvoke("FingerTipRandom");
        Invoke("GameEnd", 1);
    }

    //游戏结束
    protected void GameEnd()
    {
        Common.PlaySoundEffect("P021:baby_ha");
        Common.PlaySoundEffect("P021:vo-girl-good-job-you-really-know-how-to-take-care-of-baby");
        mPandaManager.PandaGameEnd();
        mGameEndEffect.SetActive(true);
        mGameEnd.StarDownEffect(mTop.transform.localPosition, mBottom.transform.localPosition + new Vector3(0, 150), 1, true);
    }

    protected void CreateGold(Vector3 startPos)
    {
        mGameEnd.CreateGold(mCoinManager, startPos, 10);
    }

    //NGUIEvent统一参数传递
    protected void AddNGUIEventDelegate(GameObject go, ED_Void callBack)
    {
        // One shared counter serves both pairs of tabs. The step callback runs when the second tab
        // is clicked, and the counter is reset so the purple pair counts again from zero.
        go.AddComponent<NGUIEventDelegate>().OnSingleClick += (NGUIEventDelegate a) =>
        {
            if (this.mFingerTip.EnableTip)
            {
                // Turning the tip off and then on again restarts the hint after every tab click.
                this.mFingerTip.EnableTip = false;
            }
            this.mFingerTip.EnableTip = true;
            mBeltClickCount++;

            Common.PlaySoundEffect("P021:rip1");

            go.SetActive(false);
            // A clicked tab is hidden and taken out of the hint list, so FingerTipRandom only
            // points at tabs that are still there.
            beltClickList.Remove(go);
            CreateGold(go.transform.localPosition);
            // Only the tabs of the fastened purple diaper show the star particles; the green tabs
            // just give a coin.
            if (go.transform.parent == mPurplePantsAll.transform)
            {
                clickDipperPs = Common.ShowParticles("Particles/p021/star_click_dipper", mOthers);
                clickDipperPs.transform.localPosition = go.transform.localPosition;
                clickDipperPs.Play();
            }

            if (mBeltClickCount >= 2)
            {
                CancelInvoke("FingerTipRandom");
                if (this.mFingerTip.EnableTip)
                    this.mFingerTip.EnableTip = false;
                // mTips holds the arrows that point at the tabs, so it is hidden once both tabs
                // have been clicked.
                mTips.SetActive(false);
                Debug.Log("mBeltClickCount ====  " + mBeltClickCount);
                mBeltClickCount = 0;
                callBack();
            }
        };

        // The BoxCollider takes the size of the UITexture so NGUI gets clicks on the whole visible
        // tab.
        go.AddComponent<BoxCollider>().size = go.GetComponent<UITexture>().localSize;
    }

    protected void FingerTipRandom()
    {
        // The hint only jumps to a new tab while it is not playing, so an animation that has
        // already started is never moved.
        if (mFingerTip.IsTipRunning)
            return;
        // Once both tabs are gone the list is empty, and RandomInt(0) would give no index to use,
        // so nothing is moved.
        if (beltClickList.Count == 0)
            return;

        int random = WJUtils.RandomInt(beltClickList.Count);
        fingerTip.transform.localPosition = beltClickList[random].transform.localPosition;
    }

}
