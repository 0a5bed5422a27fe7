using UnityEngine;
using DG.Tweening;

/// <summary>
/// Runs the scene in order: press the scrubber button, watch the ride, panda fear, then dry both
/// water spots with the dryer, then the end effects.
/// </summary>
public class P015Scene : PBaseScene
{
    protected override PageNumber GetPageNum()
    {
        return PageNumber.P015;
    }

    #region ProtectedParamater
    private GameObject mPanda;
    private P015PandaManager mPandaManager;
    private GameObject mOthers;
    private GameObject mTools;
    private GameEndEffect mGameEnd;

    private GameObject mPandaWithScrubber;
    private GameObject mWater;
    private GameObject mDryer;
    private GameObject mDirty;
    GameObject mCoinManager;
    private UIButton scrButton;

    private Animation mPandaWithScrubberFlyAni;
    /// <summary>
    /// 吹的次数， 潮湿程度是 1/mDryTimes
    /// </summary>
    [Header("吹风机吹得次数")]
    public float m_DryTimes;
    /// <summary>
    /// A drag frame only counts when its movement delta is greater than this, so holding the dryer
    /// still does not dry anything.
    /// </summary>
    public float m_DryerMoveDelta;
    int mSofaWaterCount = 0;
    int mFloorWaterCount = 0;

    /// <summary>
    /// Set once both water spots are inactive. It is cleared again when the dryer flies away, so
    /// the exit runs only once.
    /// </summary>
    bool isFinish = false;
    GameObject mPanel;

    Vector3 pandaWithScrubberOriginPos;

    GameObject pandaWithScrubber;
    GameObject mEyesClose;
    ParticleSystem bubbleWaterPs;
    ParticleSystem starPs;
    ParticleSystem windDrayerPs;
    GameObject scrubberButtonRed;
    GameObject fingerTip;
    FingerTip mFingerTip;
    #endregion

    #region ProtectedMethod
    protected override void SuperAwake()
    {
        base.SuperAwake();
        Initialize();
        InitParticles();
    }

    protected override void SuperStart()
    {
        base.SuperStart();
        GameStart();
        HideAds();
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
        mPanda = WJUtils.FindGameObjectByName(mCenter, "Panda");
        mPandaManager = mPanda.GetComponent<P015PandaManager>();
        mGameEnd = mGameEndEffect.GetComponent<GameEndEffect>();
        mOthers = WJUtils.FindGameObjectByName(mCenter, "Others");
        mTools = WJUtils.FindGameObjectByName(mCenter,"Tools");
        mPanel = WJUtils.FindGameObjectByName(mOthers, "Panel");
        mWater = WJUtils.FindGameObjectByName(mPanel, "Water");
        mDryer = WJUtils.FindGameObjectByName(mTools, "dryer");
        mDirty = WJUtils.FindGameObjectByName(mPanel, "Dirty");
        mPandaWithScrubber = WJUtils.FindGameObjectByName(mOthers, "PandaWithScrubber");
        mCoinManager = WJUtils.FindGameObjectByName(mCenter, "CoinManager");
        scrButton = WJUtils.FindGameObjectByName(mPandaWithScrubber, "scrubber_button").AddComponent<UIButton>();
        scrubberButtonRed = WJUtils.FindGameObjectByName(mPandaWithScrubber, "scrubber_button_red");
        pandaWithScrubber = WJUtils.FindGameObjectByName(mPandaWithScrubber, "panda_with_scrubber");
        // The return flight and the fear drop-in are placed relative to this stored rest position.
        pandaWithScrubberOriginPos = pandaWithScrubber.transform.localPosition;
        mEyesClose = WJUtils.FindGameObjectByName(pandaWithScrubber, "EyesClose");

        // Hides every child under these roots. GameStart and later steps turn on only what each
        // phase needs.
        foreach (Transform child in mPandaWithScrubber.transform)
        {
            child.gameObject.SetActive(false);
        }
        foreach (Transform child in mOthers.transform)
        {
            child.gameObject.SetActive(false);
        }
        foreach (Transform child in mTools.transform)
        {
            child.gameObject.SetActive(false);
        }

        fingerTip = WJUtils.InstantiatePrefab("UI/Prefab/FingerTip", mCenter);
        mFingerTip = fingerTip.GetComponent<FingerTip>();
        mPandaWithScrubberFlyAni = pandaWithScrubber.GetComponent<Animation>();
    }

    protected void InitParticles()
    {
        GameObject goPonta = WJUtils.FindGameObjectByName(mPandaWithScrubber, "panda_with_scrubber");
        bubbleWaterPs = WJUtils.FindGameObjectByName(goPonta,"bubble_water").GetComponent<ParticleSystem>();
        starPs = Common.ShowParticles("Particles/p015/star_final", mOthers,-1,false);
        GameObject goDryer = WJUtils.FindGameObjectByName(WJUtils.FindGameObjectByName(mTools, "dryer"),"dryer");
        windDrayerPs = Common.ShowParticles("Particles/p015/wind_dryer",goDryer,-1,false);
    }
    #endregion

    protected void GameStart()
    {
        PandaBlinkClose();
        FingerTip.Generate(fingerTip, "HandClick", false, 3);
        fingerTip.transform.localPosition = scrButton.transform.localPosition;
        mFingerTip.EnableTip = true;
        mPanel.SetActive(true);
        scrubberButtonRed.SetActive(true);
        Common.PlaySoundEffect("P015:baby_yiyiyaya");
        Common.PlaySoundEffect("P015:vo-girl-lu-are-you-ready-turn-it-on");
        mPanda.SetActive(false);
        mDirty.SetActive(true);
        mPandaWithScrubber.SetActive(true);
        pandaWithScrubber.SetActive(true);
        scrButton.gameObject.SetActive(true);
        scrButton.onClick.Add(new EventDelegate(OnScrubberButtonClicked));
    }

    /// <summary>
    /// 按了自由刷按钮
    /// </summary>
    protected void OnScrubberButtonClicked()
    {
        mFingerTip.EnableTip = false;
        scrubberButtonRed.SetActive(false);
        Common.PlaySoundEffect("P015:scrubber_button");
        CreateGold(scrButton.transform.localPosition);
        scrButton.gameObject.SetActive(false);
        // The one-second delay lets the button sound and the coins play before the ride starts.
        Invoke("PandaWithScrubberFly", 1);
    }

    protected void PandaWithScrubberFly()
    {
        pandaWithScrubber.GetComponent<UITexture>().mainTexture = Resources.Load("UI/SceneTexture/p000_panda/panda_with_p015_03") as Texture;
        Common.PlaySoundEffect("P015:baby_aa");
        Common.PlaySoundEffect("P015:vo-girl-dont-worry-lu");
        // A short tilt, then 8 yoyo wobbles (0.2 s each), then the clip that fires the
        // AnimationTest events.
        pandaWithScrubber.transform.DOLocalRotate(new Vector3(0,0,-2),0.1f).SetDelay(.5f).OnPlay(()=>
        {
            bubbleWaterPs.Play();
            Common.PlaySoundEffect("P015:scrubber_1");
        }).SetEase(Ease.Linear).OnComplete(()=> 
        {
            pandaWithScrubber.transform.DOLocalRotate(new Vector3(0,0,2),0.2f).SetLoops(8,LoopType.Yoyo).OnComplete(()=> 
            {
                mPandaWithScrubberFlyAni.Play();
            });
        });
    }

    public void PandaWithScrubberFlyAfter()
    {
        Common.PlaySoundEffect("P015:vo-girl-uh-what-ride");
        // Resets the rotation, scale and depth left over from the ride, then slides the panda in
        // from 200 units past the right edge.
        pandaWithScrubber.transform.localEulerAngles = Vector3.zero;
        pandaWithScrubber.transform.localScale = Vector2.one * 0.6f;
        pandaWithScrubber.GetComponent<UITexture>().depth = 100;
        pandaWithScrubber.transform.localPosition = new Vector3(mRight.transform.localPosition.x + 200, pandaWithScrubberOriginPos.y);
        pandaWithScrubber.transform.DOLocalMoveX(pandaWithScrubberOriginPos.x,0.5f).OnComplete(()=> 
        {
            Invoke("DelayChangePandaWithScrubber",1);
            Common.StopSoundEffect("P015:scrubber_2");
            bubbleWaterPs.Stop();
        });
    }

    protected void DelayChangePandaWithScrubber()
    {
        pandaWithScrubber.GetComponent<UITexture>().mainTexture = Resources.Load("UI/SceneTexture/p000_panda/panda_with_p015_02") as Texture;
        Invoke("DelayPandaFear",0.5f);
    }

    protected void DelayPandaFear()
    {
        ChangeScreen(PandaFear);
    }

    protected void PandaFear()
    {
        StopBlinkClose();
        pandaWithScrubber.SetActive(false);
        GameObject mPandaFear = WJUtils.FindGameObjectByName(mPanel, "PandaFear");
        mPandaFear.SetActive(true);
        Vector3 origPos = mPandaFear.transform.localPosition;
        // Starts 100 units below the bottom anchor, rises to its placed position, waits 1 s, then
        // drops out before the dryer phase.
        mPandaFear.transform.localPosition = new Vector3(origPos.x, mBottom.transform.localPosition.y - 100);
        mPandaFear.transform.DOLocalMoveY(origPos.y , 0.5f).OnComplete(() => 
        {
            Common.PlaySoundEffect("P015:baby_oho");
            mPandaFear.transform.DOLocalMoveY(mBottom.transform.localPosition.y - 400, 0.5f).SetDelay(1).OnComplete(() =>
            {
                ChangeScreen(WaterDryer);
            });
        });
    }

    protected void WaterDryer()
    {
        Common.PlaySoundEffect("P015:vo-girl-now-lets-use-hairdryer");
        // Puts the water spots on the "Collider" layer. The dryer raycast only tests that layer,
        // so drying can start only from here.
        NGUITools.SetChildLayer(mWater.transform, LayerMask.NameToLayer("Collider"));
        mPanda.SetActive(true);
        mPandaManager.PandaWaterDryer();
        WJUtils.FindGameObjectByName(mPanel, "PandaFear").SetActive(false);
        mDryer.SetActive(true);
        mFingerTip.EnableTip = true;
        // Shows a new drag hint every 5 s until the dryer leaves.
        InvokeRepeating("FingerTipRandom",0,5);
        windDrayerPs.transform.localPosition = new Vector3(-229f, 238, 0);
        windDrayerPs.transform.localEulerAngles = new Vector3(0f, -90f, -90f);
        Vector3 origDryerPos = mDryer.transform.localPosition;
        mDryer.transform.localPosition = new Vector3(mRight.transform.localPosition.x,origDryerPos.y);
        mDryer.transform.DOLocalMoveX(origDryerPos.x,0.5f).OnComplete(()=>
        {
            // Drag handlers are added only after the dryer has slid in, so it cannot be dragged
            // while it is moving.
            DragObject dragDryer = mDryer.AddComponent<DragObject>();
            dragDryer.GetComponent<BoxCollider>().enabled = true;
            dragDryer.OnTouchBegin += (DragObject a) =>
            {
                mFingerTip.EnableTip = false;
                windDrayerPs.Play();
                Common.PlaySoundEffect("P015:dryerblow");
                return false;
            };
            dragDryer.OnMoving += OnDragDryerMoving;
            dragDryer.OnTouchEnd += (DragObject a) =>
            {
                mFingerTip.EnableTip = true;
                windDrayerPs.Stop();
                if (isFinish)
                {
                    // When the last spot dries during a drag, releasing the dryer turns off its
                    // collider to block more drags.
                    dragDryer.GetComponent<BoxCollider>().enabled = false; 
                }
                Common.StopSoundEffect("P015:dryerblow");
                return false;
            };
            dragDryer.OnGoBack += (DragObject a) =>
            {
               // When the drag returns after finishing, the dryer flies off 400 units past the
               // right edge and GameEnd runs 0.5 s later.
               if (isFinish)
                {
                    mFingerTip.EnableTip = false;
                    CancelInvoke("FingerTipRandom");
                    isFinish = false;
                    dragDryer.GetComponent<BoxCollider>().enabled = false; 
                    dragDryer.transform.DOLocalMoveX(mRight.transform.localPosition.x+400,0.5f).OnComplete(()=>
                    {
                        dragDryer.gameObject.SetActive(false);
                        Invoke("GameEnd", 0.5f);
                    });
                }
                return false;
            };
        });
    }

    protected bool OnDragDryerMoving(DragObject sender, Vector2 delta)
    {
        // The ray starts at the dryer's "ColliderPos" child (its nozzle) and is cast straight into
        // the scene from that point on screen.
        GameObject tool = WJUtils.FindGameObjectByName(WJUtils.FindGameObjectByName(sender.gameObject, sender.gameObject.name), "ColliderPos");
        Ray ray = UICamera.mainCamera.ScreenPointToRay(UICamera.mainCamera.WorldToScreenPoint(tool.transform.position));
        if (Physics.Raycast(ray, out RaycastHit hit, 1000, 1 << LayerMask.NameToLayer("Collider")))
        {
            if (hit.collider.name == "sofa_water" && delta.magnitude>m_DryerMoveDelta)
            {
                // Post-increment, so the first qualifying frame passes 0 and leaves the spot fully
                // opaque.
                CrossFade(mSofaWaterCount++,mDryer, WJUtils.FindGameObjectByName(mWater, "sofa_water"));
            }
            if (hit.collider.name == "floor_water" && delta.magnitude > m_DryerMoveDelta)
            {
                CrossFade(mFloorWaterCount++, mDryer, WJUtils.FindGameObjectByName(mWater,"floor_water"));
            }
        }
        if (isFinish)
        {
            // Ends the current drag as soon as both spots are dry.
            sender.SetPressFalse();
        }
        return false;
    }

    protected void GameEnd()
    {
        starPs.Play();
        Common.PlaySoundEffect("P015:vo-girl-oh-wow-its-so-much-better-now-thank-you");
        Common.PlaySoundEffect("P015:baby_smile_heihei");
        mPandaManager.PandaGameEnd();
        mGameEndEffect.SetActive(true);
        mGameEnd.StarDownEffect(mTop.transform.localPosition, mBottom.transform.localPosition + new Vector3(0, 100, 0), 1, true);
    }

    protected void CreateGold(Vector3 startPos)
    {
        mGameEnd.CreateGold(mCoinManager, startPos, 10);
    }

    protected void CrossFade(int count, GameObject tool, GameObject goDisappear=null)
    {
        // Fraction dried. For example, with m_DryTimes = 10 and count = 3: 300 / 10 × 0.01 = 0.3,
        // so alpha is 0.7. Values are capped at 1.
        double d = (count * 100)/m_DryTimes*0.01;
        double alpha = d <= 1 ? d : 1;
        goDisappear.GetComponent<UITexture>().color = new Color(1, 1, 1, (float)(1 - alpha));
        // The spot is hidden when count reaches m_DryTimes exactly, which is on the (m_DryTimes +
        // 1)th qualifying frame.
        if(count== m_DryTimes)
        {
            goDisappear.SetActive(false);
            CreateGold(goDisappear.transform.localPosition);
            if(!WJUtils.FindGameObjectByName(mWater, "sofa_water").activeSelf && !WJUtils.FindGameObjectByName(mWater, "floor_water").activeSelf)
            {
                isFinish = true;
            }
        }
    }

    public void PandaFlyFront(GameObject go)
    {
        go.GetComponent<UIPanel>().depth = 3;
        // The render queue moves the bubble particles in step with the panel depth so the bubbles
        // stay with the panda. 3030 is the front value and 3010 is the back value.
        WJUtils.FindGameObjectByName(mPandaWithScrubberFlyAni.gameObject, "bubble_water").GetComponent<Renderer>().material.renderQueue = 3030;
    }

    public void PandaFlyBack(GameObject go)
    {
        go.GetComponent<UIPanel>().depth = 1;
        WJUtils.FindGameObjectByName(mPandaWithScrubberFlyAni.gameObject, "bubble_water").GetComponent<Renderer>().material.renderQueue = 3010;
    }

    public delegate void ToolsCallBack();
    public void FloorWater()
    {
        // The water root is first turned on here. SofaWater runs later and relies on it already
        // being active.
        mWater.SetActive(true);
        FadeIn(WJUtils.FindGameObjectByName(mWater, "floor_water"), 1, 2);
        FadeOut(WJUtils.FindGameObjectByName(mDirty, "floor_dirty"), 1, 2);
    }

    public void SofaWater()
    {
        FadeIn(WJUtils.FindGameObjectByName(mWater, "sofa_water"), 1, 2);
        FadeOut(WJUtils.FindGameObjectByName(mDirty, "sofa_dirty"), 1, 2);
    }

    /// <summary>
    /// 给手指和水随机创建一个提示手势
    /// </summary>
    protected void FingerTipRandom()
    {
        Vector3 DryerPos = mDryer.transform.position;
        Vector3 waterPos = Vector3.zero;
        // Chooses randomly between the sofa spot (1) and the floor spot (any other value). The
        // hint does not check whether that spot is already dry.
        var index =WJUtils.RandomInt(2);
        if (index == 1)
        {
            waterPos = WJUtils.FindGameObjectByName(mWater, "sofa_water").transform.position;
        }
        else
        {
            waterPos = WJUtils.FindGameObjectByName(mWater, "floor_water").transform.position;
        }
        FingerTip.Generate(fingerTip, "HandMove", true, DryerPos, waterPos, 3);
    }

    protected void PandaBlinkClose()
    {
        // The int overload gives a delay of 1 to 9 seconds between blinks.
        int temp = UnityEngine.Random.Range(1, 10);
        mEyesClose.SetActive(true);
        mEyesClose.GetComponent<UITexture>().color = new Color(1, 1, 1, 0);

        // Fades the closed eyes in over 0.2 s after the delay, back out over 0.2 s, then calls
        // itself again for the next blink.
        DOTween.ToAlpha(() => mEyesClose.GetComponent<UITexture>().color, x => mEyesClose.GetComponent<UITexture>().color = x, 1, 0.2f).SetTarget(mEyesClose.transform).SetDelay((float)temp).OnComplete(() =>
        {
            DOTween.ToAlpha(() => mEyesClose.GetComponent<UITexture>().color, x => mEyesClose.GetComponent<UITexture>().color = x, 0, 0.2f).SetTarget(mEyesClose.transform).OnComplete(() =>
            {
                PandaBlinkClose();
            });
        });
    }

    protected void StopBlinkClose()
    {
        mEyesClose.transform.DOKill();
        mEyesClose.SetActive(false);
    }
}
