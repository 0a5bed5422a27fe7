using UnityEngine;
using DG.Tweening;

public class P023Scene : PBaseScene
{
    // PageNumber GetPageNum()
    protected override PageNumber GetPageNum()
    {
        return PageNumber.P023;
    }

    // GameObject mBackground;
    GameObject mBackground;

    // GameObject mPandas
    GameObject mPandas;
    GameObject mPanda;
    P023PandaManager mPandaManager;

    // GameEndEffect mGameEndEffect;
    GameEndEffect mGameEnd;

    // GameObject mOthers;
    GameObject mOthers;

    GameObject mTools;
    GameObject mToilet;
    GameObject mStink;
    GameObject mHandSoap;
    GameObject mCoinManager;

    GameObject mToiletSoap;
    GameObject mToiletButton;

    XMCanvas mLeftSoapCanvans;
    XMCanvas mRightSoapCanvans;

    Texture2D mLeftSoapSaveTexture;
    Texture2D mRightSoapSaveTexture;

    Texture mLeftTargetTexture;
    Texture mRightTargetTexture;

    bool isSaved = false;
    bool isLeftFinished = false;
    bool isRightFinished = false;
    bool isFinished = false;

    ParticleSystem bubblePurplePs;
    ParticleSystem clickBodyPs;
    ParticleSystem flowerPs;
    ParticleSystem shootWaterPs;
    ParticleSystem starButtonPs;
    ParticleSystem clickButtonPs;
    ParticleSystem starToiletPs;

    ParticleSystem starVailPs;
    ParticleSystem waterPs;

    GameObject fingerTip;
    FingerTip mFingerTip;

    [Header("BackSoap判定条件")]
    public float LeftBackSoapTMid;
    public float LeftBackSoapFactor;
    public float RightBackSoapTMid;
    public float RightBackSoapFactor;

    [Header("FrontSoap判定条件")]
    public float LeftFrontSoapTMid;
    public float LeftFrontSoapFactor;
    public float RightFrontSoapTMid;
    public float RightFrontSoapFactor;

    [Header("Nozzle判定条件")]
    public float LeftNozzleTMid;
    public float LeftNozzleFactor;
    public float RightNozzleTMid;
    public float RightNozzleFactor;

    [Header("Duster判定条件")]
    public float LeftDusterTMid;
    public float LeftDustereFactor;
    public float RightDusterTMid;
    public float RightDusterFactor;

    bool IsNeedRun = true;

    /// <summary>
    /// 读取资源、初始化对象
    /// </summary>
    protected override void SuperAwake()
    {
        mAdPos = Common.AdsPosition.Bottom;
        base.SuperAwake();

        // 初始化
        Initialize();
        InitParticles();
    }

    // void SuperStart()
    protected override void SuperStart()
    {
        base.SuperStart();
        GameStart();
    }

    /// <summary>
    /// 销毁
    /// </summary>
    protected override void SuperDestroy()
    {
        if (mLeftSoapSaveTexture != null)
        {
            Destroy(mLeftSoapSaveTexture);
        }
        if (mRightSoapSaveTexture != null)
        {
            Destroy(mRightSoapSaveTexture);
        }
        base.SuperDestroy();
    }

    protected override void OnFinishLoading()
    {
        base.OnFinishLoading();
    }

    // void Initialize()
    protected void Initialize()
    {
        // mBackground = mCenter/Background
        mBackground = WJUtils.FindGameObjectByName(mCenter, "Background");

        // mPandas = mCenter/Pandas
        mPandas = WJUtils.FindGameObjectByName(mCenter, "Pandas");

        mPanda = WJUtils.FindGameObjectByName(mPandas, "Panda");
        mPandaManager = mPanda.GetComponent<P023PandaManager>();

        // mGameEndEffect = mGameEndEffect.GetComponent<GameEndEffect>()
        mGameEnd = mGameEndEffect.GetComponent<GameEndEffect>();

        // mOthers = mCenter/Others
        mOthers = WJUtils.FindGameObjectByName(mCenter, "Others");
        // mTools = mCenter/Tools
        mTools = WJUtils.FindGameObjectByName(mCenter, "Tools");

        mToilet = WJUtils.FindGameObjectByName(mOthers, "toilet");
        mStink = WJUtils.FindGameObjectByName(mOthers, "toilet_stink");

        mHandSoap = WJUtils.FindGameObjectByName(mOthers, "HandSoap");

        // mCoinManager = mCenter/CoinManager
        mCoinManager = WJUtils.FindGameObjectByName(mCenter, "CoinManager");

        mToiletSoap = WJUtils.FindGameObjectByName(mTools, "soap");
        mToiletButton = WJUtils.FindGameObjectByName(mOthers, "toilet_button");

        foreach (Transform child in mHandSoap.transform)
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
        foreach (Transform child in mPandas.transform)
        {
            child.gameObject.SetActive(false);

        }

        foreach (Transform child in mBackground.transform)
        {
            child.gameObject.SetActive(false);
        }

        mPanda.SetActive(true);

        fingerTip = WJUtils.InstantiatePrefab("UI/Prefab/FingerTip", mCenter);
        mFingerTip = fingerTip.GetComponent<FingerTip>();
    }

    protected void InitParticles()
    {
        bubblePurplePs = Common.ShowParticles(
            "Particles/p023/bubble_purple",
            WJUtils.FindGameObjectByName(mTools, "soap"),
            -1);
        bubblePurplePs.transform.localEulerAngles = new Vector3(-90, 0, 0);

        clickBodyPs = Common.ShowParticles(
            "Particles/p023/click_body",
            mPanda,
            -1);
        clickBodyPs.transform.localPosition = new Vector3(0, -268, 0);

        flowerPs = Common.ShowParticles(
            "Particles/p023/flower",
            mOthers,
            -1);
        flowerPs.transform.localEulerAngles = new Vector3(-90, 0, 0);

        shootWaterPs = WJUtils.FindComponent<ParticleSystem>(WJUtils.FindGameObjectByName(mTools, "nozzle"), "shoot_water");

        starButtonPs = WJUtils.FindComponent<ParticleSystem>(mToiletButton, "star_button");
        clickButtonPs = WJUtils.FindComponent<ParticleSystem>(mToiletButton, "star_click_button");

        starToiletPs = Common.ShowParticles(
            "Particles/p023/star_toilet",
            mOthers,
            -1);

        starVailPs = Common.ShowParticles(
            "Particles/p023/star_vail",
            WJUtils.FindGameObjectByName(WJUtils.FindGameObjectByName(mTools, "duster"), "duster"),
            -1);

        waterPs = WJUtils.FindComponent<ParticleSystem>(WJUtils.FindGameObjectByName(mTools, "nozzle"), "water");
    }

    // void GameStart()
    protected void GameStart()
    {
        // mBackground/bg1.active = true
        WJUtils.FindGameObjectByName(mBackground, "bg1").SetActive(true);

        // mToilet.active = true
        mToilet.SetActive(true);

        // Panda_feel.active = true
        GameObject mPandaFeelNormal = WJUtils.FindGameObjectByName(mPandas, "PandaFeelNormal");
        // The panda starts at the bottom edge's height and springs up to its scene-placed height.
        Vector3 originPos = mPandaFeelNormal.transform.localPosition;
        mPandaFeelNormal.transform.localPosition = new Vector3(originPos.x, mBottom.transform.localPosition.y);
        mPandaFeelNormal.transform.DOLocalMoveY(originPos.y, 0.5f)
            .SetDelay(0.5f)
            .OnPlay(() =>
            {
                mPandaFeelNormal.SetActive(true);
                Common.PlaySoundEffect("P023:spring");
            })
            .SetEase(Ease.OutBack)
            .OnComplete(() =>
            {
                Common.PlaySoundEffect("P023:baby_oho");
                // Invoke by name needs the method name to match GotoStool exactly.
                Invoke("GotoStool", 1);
            });
    }

    // void GotoStool()
    protected void GotoStool()
    {
        // Panda_feel.active = false
        WJUtils.FindGameObjectByName(mPandas, "PandaFeelNormal").SetActive(false);
        // Panda.alpha = 1
        mPanda.GetComponent<UIWidget>().alpha = 1;

        Common.PlaySoundEffect("P023:baby_makeshit");
        Common.PlaySoundEffect("P023:vo-girl-can-you-help-her");
        // 熊上马桶
        mPandaManager.PandaGoStool();

        // mBody -> mBody.texture.enable = false
        GameObject mBody = WJUtils.FindGameObjectByName(mPanda, "Body");
        mBody.GetComponent<UITexture>().enabled = false;
        GameObject body = WJUtils.FindGameObjectByName(mBody, "Body");

        // A tap hint shown over the inner body, which gets the collider below.
        FingerTip.Generate(fingerTip, "HandClick", false, 5f, false);
        fingerTip.transform.position = body.transform.position;
        mFingerTip.EnableTip = true;

        // The collider is sized to the texture's local size so the whole visible body is tappable.
        body.AddComponent<BoxCollider>();
        body.GetComponent<BoxCollider>().size = body.GetComponent<UITexture>().localSize;
        var handler = body.AddComponent<NGUIEventDelegate>();
        handler.OnSingleClick += a =>
        {
            mFingerTip.EnableTip = false;

            clickBodyPs.Play();

            Common.PlaySoundEffect("P023:baby_fartsound");
            CreateGold(mBody.transform.localPosition);
            Invoke("DelayPandaStoolAfter", 0.5f);
            // The panda's after-pose starts at 0.5 seconds and the flush scene change at 4 seconds
            // after the tap.
            Invoke("DelayFlushTheToiletBefore", 4);
            // Removing the handler makes the tap count only once.
            GameObject.Destroy(body.GetComponent<NGUIEventDelegate>());
        };
    }

    protected void DelayPandaStoolAfter()
    {
        // 熊上完厕所
        mPandaManager.PandaStoolAfter();
    }

    protected void DelayFlushTheToiletBefore()
    {
        ChangeScreen(FlushTheToiletBefore);
    }

    protected void FlushTheToiletBefore()
    {
        Common.PlaySoundEffect("P023:baby_niania");

        // mPanda.pos = Panda_leftPos.pos
        GameObject panda_leftPos = WJUtils.FindGameObjectByName(mPandas, "Panda_leftPos");
        mPanda.transform.localPosition = panda_leftPos.transform.localPosition;

        // 熊要拉马桶水
        mPandaManager.PandaFlushTheToiletBefore();

        // mToiletButton.pos = origin + (0, 500, 0)
        Vector3 mToiletButtonOriginPos = mToiletButton.transform.localPosition;
        // The button starts 500 units above its place and drops back in after a 1-second delay.
        mToiletButton.transform.localPosition = mToiletButtonOriginPos + new Vector3(0, 500, 0);

        // OnPlay activates the button only when the drop really starts, so it is not seen at the
        // raised spot.
        mToiletButton.transform.DOLocalMoveY(mToiletButtonOriginPos.y, 1).SetDelay(1).OnPlay(() =>
        {
            // mToiletButton.active = true
            mToiletButton.SetActive(true);
            starButtonPs.Play();
            Common.PlaySoundEffect("P023:switch_in_open_pull");
            Common.PlaySoundEffect("P023:vo-girl-flush-it-please");
        }).OnComplete(() =>
        {
            // Finger.localPos = mFlushButton.localPos - (0, height)
            fingerTip.transform.localPosition =
                mToiletButton.transform.localPosition
                - new Vector3(0, mToiletButton.GetComponent<UIWidget>().height, 0);
            mFingerTip.EnableTip = true;

            // mFlushButton.localPos.y - 100 | loop ping pong
            mToiletButton.transform.DOLocalMoveY(mToiletButton.transform.localPosition.y - 100, 1)
            .SetEase(Ease.Linear)
            .SetLoops(-1, LoopType.Yoyo);
        });

        // mStink.active = true
        mStink.SetActive(true);

        // mGas.active = true
        // 渐隐 0.8 -> 0 | loop ping pong
        GameObject mGasObj = WJUtils.FindGameObjectByName(mOthers, "Gas");
        mGasObj.SetActive(true);
        foreach (Transform gas in mGasObj.transform)
        {
            // Each gas puff starts at 0.8 alpha and pulses to 0 and back forever.
            gas.GetComponent<UITexture>().color = new Color(1, 1, 1, 0.8f);
            DOTween.ToAlpha(
                () => gas.GetComponent<UITexture>().color,
                x => gas.GetComponent<UITexture>().color = x,
                0,
                1)
            .SetTarget(mGasObj)
            .SetLoops(-1, LoopType.Yoyo);
        }

        // mFlushButton onClick -> FlushTheToilet
        UIButton button = mToiletButton.GetComponent<UIButton>();
        button.onClick.Add(new EventDelegate(() =>
        {
            mFingerTip.EnableTip = false;

            clickButtonPs.Play();

            // 冲马桶
            FlushTheToilet();
            // The collider is disabled right away so repeated taps cannot flush again.
            button.GetComponent<BoxCollider>().enabled = false;

            // Coins start 500 units below the button.
            CreateGold(mToiletButton.transform.localPosition
                 - new Vector3(0, 500, 0));

            // mFlushButton.pos.y = origin.y - 100
            mToiletButton.transform.DOKill();
            mToiletButton.transform.DOLocalMoveY(mToiletButtonOriginPos.y - 100, 0.5f)
                .SetLoops(2, LoopType.Yoyo)
                .SetEase(Ease.InOutBack)
                .OnComplete(() =>
                {
                    mToiletButton.transform.DOLocalMoveY(mToiletButtonOriginPos.y + 600, 1)
                        .OnComplete(() =>
                        {
                            starButtonPs.Stop();
                            mToiletButton.SetActive(false);
                            // 熊等待冲马桶
                            mPandaManager.PandaFlushTheToilet();
                            mFingerTip.EnableTip = false;
                        });
                });
            mToiletButton.GetComponent<UIButton>().enabled = false;
        }));
    }

    protected void FlushTheToilet()
    {
        Common.PlaySoundEffect("P023:flushwater");

        // mGas.active = false
        GameObject gasObj = WJUtils.FindGameObjectByName(mOthers, "Gas");
        DOTween.Kill(gasObj);
        gasObj.SetActive(false);

        // mStink.alpha = 1 -> 0
        DOTween.ToAlpha(
            () => mStink.GetComponent<UITexture>().color,
            x => mStink.GetComponent<UITexture>().color = x,
            0,
            3)
            .OnComplete(() =>
            {
                // mStink.active = false
                mStink.SetActive(false);
            });

        // mToieltWater.active = true
        GameObject mToieltWater = WJUtils.FindGameObjectByName(mOthers, "toilet_water");
        mToieltWater.SetActive(true);

        // mToieltWater.scale -> 0.5 | loop 2
        mToieltWater.transform.DOScale(Vector2.one * .5f, 0.3f).SetLoops(2, LoopType.Yoyo);

        // mToieltWater渐隐、渐显 | loop 8
        DOTween.ToAlpha(
            () => mToieltWater.GetComponent<UITexture>().color,
            x => mToieltWater.GetComponent<UITexture>().color = x,
            0,
            0.5f)
        .SetLoops(8, LoopType.Yoyo);

        // mShakeWater
        mToilet.transform.localEulerAngles = new Vector3(0, 0, -1);
        mToilet.transform.DOLocalRotate(new Vector3(0, 0, 1), 0.5f, RotateMode.Fast)
            .SetLoops(8, LoopType.Yoyo)
            .OnComplete(() =>
            {
                mToilet.transform.localEulerAngles = Vector3.zero;
                // mToieltWater.active = false
                mToieltWater.SetActive(false);

                Common.StopSoundEffect("P023:flushwater");

                // 熊冲掉马桶
                mPandaManager.PandaFlushTheToiletAfter();

                Common.PlaySoundEffect("P023:baby_wow");
                Common.PlaySoundEffect("P023:vo-girl-much-better");

                // rainbow出现
                WJUtils.FindGameObjectByName(mOthers, "toilet_rainbow").SetActive(true);
                flowerPs.Play();

                starToiletPs.Play();

                // Delay
                Invoke("DelayToiletSoap", 2);
            });
    }

    // void DelayToiletSoap()
    protected void DelayToiletSoap()
    {
        ChangeScreen(ToiletSoap);
    }

    // void ToiletSoap
    protected void ToiletSoap()
    {
        starToiletPs.Stop();
        flowerPs.Stop();
        Common.PlaySoundEffect("P023:vo-girl-lu-you-must-wash-your-hands");

        //mBackground/bg1.active = false | bg2.active = true | toilet.active = false
        WJUtils.FindGameObjectByName(mBackground, "bg1").SetActive(false);
        WJUtils.FindGameObjectByName(mBackground, "bg2").SetActive(true);
        mToilet.SetActive(false);
        WJUtils.FindGameObjectByName(mOthers, "toilet_rainbow").SetActive(false);

        // mPanda.active = false
        mPanda.SetActive(false);

        // mArmBack.active = true
        GameObject mArmBack = WJUtils.FindGameObjectByName(mPandas, "ArmBack");
        mArmBack.SetActive(true);

        GameObject leftArmBack = WJUtils.FindGameObjectByName(mArmBack, "LeftArmBack");
        GameObject rightArmBack = WJUtils.FindGameObjectByName(mArmBack, "RightArmBack");
        Vector3 leftOrigin = leftArmBack.transform.localPosition;
        Vector3 rightOrigin = rightArmBack.transform.localPosition;
        // Both arms start 100 units below the bottom edge; the right one rises 0.2 seconds later
        // than the left.
        leftArmBack.transform.localPosition = new Vector3(leftOrigin.x, mBottom.transform.localPosition.y - 100);
        leftArmBack.transform.DOLocalMoveY(leftOrigin.y, 0.5f);
        rightArmBack.transform.localPosition = new Vector3(rightOrigin.x, mBottom.transform.localPosition.y - 100);
        rightArmBack.transform.DOLocalMoveY(rightOrigin.y, 0.5f).SetDelay(0.2f);

        // mToiletSoap.active = true
        mToiletSoap.SetActive(true);

        var origin = mToiletSoap.transform.localPosition;
        // The soap enters from the right edge's x position.
        mToiletSoap.transform.localPosition = new Vector3(mRight.transform.localPosition.x, origin.y);
        mToiletSoap.transform.DOLocalMoveX(origin.x, 0.5f).OnComplete(() =>
        {
            FingerTip.Generate(fingerTip, "HandMove", true, mToiletSoap.transform.position, mHandSoap.transform.position, 3);
            mFingerTip.EnableTip = true;

            bubblePurplePs.Play();

            // The drag component is added only after the soap arrives, so it cannot be dragged in
            // flight.
            DragObject dragObj = mToiletSoap.AddComponent<DragObject>();

            // mHandSoap.active = true
            mHandSoap.SetActive(true);

            GameObject LeftBackSoap = WJUtils.FindGameObjectByName(mHandSoap, "LeftBackSoap");
            GameObject RightBackSoap = WJUtils.FindGameObjectByName(mHandSoap, "RightBackSoap");

            // Left/Right Soap.active = true
            LeftBackSoap.SetActive(true);
            RightBackSoap.SetActive(true);

            // XMCanvas绑定
            mLeftSoapCanvans = LeftBackSoap.GetComponent<XMCanvas>();
            mRightSoapCanvans = RightBackSoap.GetComponent<XMCanvas>();

            mLeftSoapCanvans.SetDefaultCanvasMaterial();
            mRightSoapCanvans.SetDefaultCanvasMaterial();

            // 初始化纯色蒙版
            mLeftSoapCanvans.SetOriginTexture("UI/SceneTexture/Clean");
            mRightSoapCanvans.SetOriginTexture("UI/SceneTexture/Clean");

            // 保存Render到一张新Texture上
            Texture leftOriginTexture = mLeftSoapCanvans.CanvasMaterial.GetTexture("_MainTex");
            // Save textures match the origin texture size, as SaveResultToTexture writes into
            // them.
            mLeftSoapSaveTexture = new Texture2D(leftOriginTexture.width, leftOriginTexture.height, TextureFormat.ARGB32, false);

            Texture rightOriginTexture = mRightSoapCanvans.CanvasMaterial.GetTexture("_MainTex");
            mRightSoapSaveTexture = new Texture2D(rightOriginTexture.width, rightOriginTexture.height, TextureFormat.ARGB32, false);

            dragObj.OnTouchBegin += OnBackSoapBegin;
            dragObj.OnMoving += OnBackSoapMoving;
            dragObj.OnTouchEnd += OnBackSoapEnd;
            dragObj.OnGoBack += OnBackSoapGoBack;
        });
    }

    protected bool OnBackSoapBegin(DragObject sender)
    {
        Common.PlaySoundEffect("Common:button");

        mFingerTip.EnableTip = false;

        // 根据isSaved保存之前绘制区域
        if (isSaved)
        {
            // A later stroke starts from the saved result of earlier strokes instead of a blank
            // mask; isSaved is only true after at least one OnBackSoapEnd in this phase.
            mLeftSoapCanvans.CanvasMaterial.SetTexture("_MainTex", mLeftSoapSaveTexture);
            mRightSoapCanvans.CanvasMaterial.SetTexture("_MainTex", mRightSoapSaveTexture);
        }

        mLeftSoapCanvans.SetTargetTexture("UI/SceneTexture/p000_panda/panda_hand_soap");
        mRightSoapCanvans.SetTargetTexture("UI/SceneTexture/p000_panda/panda_hand_soap");
        mLeftTargetTexture = mLeftSoapCanvans.CanvasMaterial.GetTexture("_TargetTex");
        mRightTargetTexture = mRightSoapCanvans.CanvasMaterial.GetTexture("_TargetTex");

        mLeftSoapCanvans.ClearDrawRender();
        mRightSoapCanvans.ClearDrawRender();

        return false;
    }

    protected bool OnBackSoapMoving(DragObject sender, Vector2 delta)
    {
        GameObject coliPos = WJUtils.FindGameObjectByName(
        WJUtils.FindGameObjectByName(sender.gameObject, sender.gameObject.name),
        "ColliderPos");

        // The draw point is the tool's ColliderPos child, not the finger, so painting follows the
        // tool's tip.
        Ray ray = UICamera.mainCamera.ScreenPointToRay(UICamera.mainCamera.WorldToScreenPoint(coliPos.transform.position));

        // The bubble sound starts only while a stroke hits a hand, and is not restarted while it
        // plays.
        if (mLeftSoapCanvans.DrawPoint(ray, Color.red, Vector2.one * 2)
            && !Common.IsPlaySoundEffect("P023:soapbubble"))
        {
            Common.PlaySoundEffect("P023:soapbubble");
        }
        if (mRightSoapCanvans.DrawPoint(ray, Color.red, Vector2.one * 2)
            && !Common.IsPlaySoundEffect("P023:soapbubble"))
        {
            Common.PlaySoundEffect("P023:soapbubble");
        }

        // Coins come once per hand per phase, guarded by the side flags.
        if (mLeftSoapCanvans.IsFinishDraw(LeftBackSoapTMid) && !isLeftFinished)
        {
            isLeftFinished = true;
            CreateGold(mLeftSoapCanvans.transform.localPosition);
        }
        if (mRightSoapCanvans.IsFinishDraw(RightBackSoapTMid) && !isRightFinished)
        {
            isRightFinished = true;
            CreateGold(mRightSoapCanvans.transform.localPosition);
        }

        // Once both sides pass, the masks are swapped for the target texture so each hand shows
        // fully soaped even if some pixels were missed.
        if (isLeftFinished && isRightFinished && !isFinished)
        {
            isFinished = true;
            mLeftSoapCanvans.CanvasMaterial.SetTexture("_MainTex", mLeftTargetTexture);
            mRightSoapCanvans.CanvasMaterial.SetTexture("_MainTex", mRightTargetTexture);
        }

        // IsNeedRun makes the forced release get scheduled once per phase; without it every move
        // event after finishing would queue another 3-second release.
        if (isFinished && IsNeedRun)
        {
            IsNeedRun = false;
            // If the player keeps holding the tool after finishing, this releases it after 3
            // seconds so the goBack step can run.
            Schedule.scheduleOnce(gameObject, a => DelaySetPressFalse(sender), 3f);
        }

        return false;
    }

    protected void DelaySetPressFalse(DragObject sender)
    {
        Debug.Log("DelaySetPressFalse  ============ ");
        sender.SetPressFalse();
        sender.GetComponent<BoxCollider>().enabled = false;
    }

    protected bool OnBackSoapEnd(DragObject sender)
    {
        // Stops the looped bubble sound as soon as the drag ends.
        if (Common.IsPlaySoundEffect("P023:soapbubble"))
        {
            Common.StopSoundEffect("P023:soapbubble");
        }

        // Keeps the painted result so the next OnBackSoapBegin can restore it.
        mLeftSoapCanvans.SaveResultToTexture(ref mLeftSoapSaveTexture);
        mRightSoapCanvans.SaveResultToTexture(ref mRightSoapSaveTexture);

        isSaved = true;

        mFingerTip.EnableTip = true;

        if (isFinished)
        {
            // Cancels the pending forced release, since the player let go before it fired.
            Schedule.stopAllSchedule(gameObject);

            sender.GetComponent<BoxCollider>().enabled = false;

            mFingerTip.EnableTip = false;

            // Cleared so the next phase's first stroke does not load this phase's saved textures
            // onto the new canvases.
            isSaved = false;
        }

        // On release the threshold is TMid times the factor, so a factor below 1 accepts less
        // coverage at touch end than while moving; for TMid 0.8 and factor 0.9 the end check uses
        // 0.72.
        if (mLeftSoapCanvans.IsFinishDraw(LeftBackSoapTMid * LeftBackSoapFactor) && !isLeftFinished)
        {
            CreateGold(mLeftSoapCanvans.transform.localPosition);
            isLeftFinished = true;
        }
        if (mRightSoapCanvans.IsFinishDraw(RightBackSoapTMid * RightBackSoapFactor) && !isRightFinished)
        {
            CreateGold(mRightSoapCanvans.transform.localPosition);
            isRightFinished = true;
        }

        // This check runs after the finished block above, so a side that only passes here finishes
        // the step without disabling the schedule or the tip in that block; it disables the
        // collider itself.
        if (isLeftFinished && isRightFinished && !isFinished)
        {
            isFinished = true;

            sender.GetComponent<BoxCollider>().enabled = false;

            mLeftSoapCanvans.CanvasMaterial.SetTexture("_MainTex", mLeftTargetTexture);
            mRightSoapCanvans.CanvasMaterial.SetTexture("_MainTex", mRightTargetTexture);
        }

        return false;
    }

    protected bool OnBackSoapGoBack(DragObject sender)
    {
        // Only a finished soap moves the scene on; returning before finishing keeps the progress
        // flags and saved textures for the next drag.
        if (isFinished)
        {
            mFingerTip.EnableTip = false;

            isSaved = false;
            isLeftFinished = false;
            isRightFinished = false;
            isFinished = false;

            // Resets every per-phase flag so the next tool's handlers start from a clean state;
            // these flags are shared by all four phases.
            IsNeedRun = true;

            mLeftSoapCanvans.Clear();
            mRightSoapCanvans.Clear();

            // Must come after Clear, since it rebinds mLeftSoapCanvans and mRightSoapCanvans to
            // the front-side canvases.
            ChangeHandFront();
        }
        return false;
    }

    protected void ChangeHandFront()
    {
        Common.PlaySoundEffect("P023:vo-girl-both-sides");

        GameObject ArmBack = WJUtils.FindGameObjectByName(mPandas, "ArmBack");
        DOTween.To(
            () => ArmBack.GetComponent<UIPanel>().alpha,
            x => ArmBack.GetComponent<UIPanel>().alpha = x,
            0,
            0.5f)
        .OnComplete(() =>
        {
            ArmBack.SetActive(false);
        });

        GameObject ArmFront = WJUtils.FindGameObjectByName(mPandas, "ArmFront");
        ArmFront.SetActive(true);
        ArmFront.GetComponent<UIPanel>().alpha = 0;

        DOTween.To(
           () => ArmFront.GetComponent<UIPanel>().alpha,
           x => ArmFront.GetComponent<UIPanel>().alpha = x,
           1,
           0.5f);

        // The back-side handlers are attached to the existing DragObject; replacing the component
        // is how they get detached before the front-side handlers are added.
        if (mToiletSoap.GetComponent<DragObject>() != null)
        {
            GameObject.Destroy(mToiletSoap.GetComponent<DragObject>());
        }

        // HandSoap change
        var dragObj = mToiletSoap.AddComponent<DragObject>();

        GameObject leftFrontSoap = WJUtils.FindGameObjectByName(mHandSoap, "LeftFrontSoap");
        GameObject rightFrontSoap = WJUtils.FindGameObjectByName(mHandSoap, "RightFrontSoap");
        mFingerTip.EnableTip = true;

        // LeftFront RightFront Soap Show
        leftFrontSoap.SetActive(true);
        rightFrontSoap.SetActive(true);

        // XMCanvas绑定
        mLeftSoapCanvans = leftFrontSoap.GetComponent<XMCanvas>();
        mRightSoapCanvans = rightFrontSoap.GetComponent<XMCanvas>();

        mLeftSoapCanvans.SetDefaultCanvasMaterial();
        mRightSoapCanvans.SetDefaultCanvasMaterial();

        // Clean
        mLeftSoapCanvans.SetOriginTexture("UI/SceneTexture/Clean");
        mRightSoapCanvans.SetOriginTexture("UI/SceneTexture/Clean");

        // Fresh save textures sized to the new canvas; the back-side ones would have the wrong
        // contents and possibly the wrong size.
        mLeftSoapSaveTexture = null;
        mRightSoapSaveTexture = null;

        // Left
        Texture leftTexture = mLeftSoapCanvans.CanvasMaterial.GetTexture("_MainTex");
        mLeftSoapSaveTexture = new Texture2D(leftTexture.width, leftTexture.height, TextureFormat.ARGB32, false);

        // Right
        Texture rightTexture = mRightSoapCanvans.CanvasMaterial.GetTexture("_MainTex");
        mRightSoapSaveTexture = new Texture2D(rightTexture.width, rightTexture.height, TextureFormat.ARGB32, false);

        // Re-enabled because finishing the back side disabled the soap's collider.
        dragObj.GetComponent<BoxCollider>().enabled = true;

        dragObj.OnTouchBegin += OnFrontSoapBegin;
        dragObj.OnMoving += OnFrontSoapMoving;
        dragObj.OnTouchEnd += OnFrontSoapEnd;
        dragObj.OnGoBack += OnFrontSoapGoBack;
    }

    protected bool OnFrontSoapBegin(DragObject sender)
    {
        Common.PlaySoundEffect("Common:button");

        mFingerTip.EnableTip = false;

        // 根据isSaved保存之前绘制区域
        if (isSaved)
        {
            mLeftSoapCanvans.CanvasMaterial.SetTexture("_MainTex", mLeftSoapSaveTexture);
            mRightSoapCanvans.CanvasMaterial.SetTexture("_MainTex", mRightSoapSaveTexture);
        }

        mLeftSoapCanvans.SetTargetTexture("UI/SceneTexture/p000_panda/panda_hand_soap");
        mRightSoapCanvans.SetTargetTexture("UI/SceneTexture/p000_panda/panda_hand_soap");
        mLeftTargetTexture = mLeftSoapCanvans.CanvasMaterial.GetTexture("_TargetTex");
        mRightTargetTexture = mRightSoapCanvans.CanvasMaterial.GetTexture("_TargetTex");

        mLeftSoapCanvans.ClearDrawRender();
        mRightSoapCanvans.ClearDrawRender();

        return false;
    }

    protected bool OnFrontSoapMoving(DragObject sender, Vector2 delta)
    {
        GameObject coliPos = WJUtils.FindGameObjectByName(
        WJUtils.FindGameObjectByName(sender.gameObject, sender.gameObject.name),
        "ColliderPos");

        Ray ray = UICamera.mainCamera.ScreenPointToRay(UICamera.mainCamera.WorldToScreenPoint(coliPos.transform.position));

        if (mLeftSoapCanvans.DrawPoint(ray, Color.red, Vector2.one * 2)
            && !Common.IsPlaySoundEffect("P023:soapbubble"))
        {
            Common.PlaySoundEffect("P023:soapbubble");
        }
        if (mRightSoapCanvans.DrawPoint(ray, Color.red, Vector2.one * 2)
            && !Common.IsPlaySoundEffect("P023:soapbubble"))
        {
            Common.PlaySoundEffect("P023:soapbubble");
        }

        if (mLeftSoapCanvans.IsFinishDraw(LeftFrontSoapTMid) && !isLeftFinished)
        {
            isLeftFinished = true;
            CreateGold(mLeftSoapCanvans.transform.localPosition);
        }
        if (mRightSoapCanvans.IsFinishDraw(RightFrontSoapTMid) && !isRightFinished)
        {
            isRightFinished = true;
            CreateGold(mRightSoapCanvans.transform.localPosition);
        }

        if (isLeftFinished && isRightFinished && !isFinished)
        {
            isFinished = true;
            mLeftSoapCanvans.CanvasMaterial.SetTexture("_MainTex", mLeftTargetTexture);
            mRightSoapCanvans.CanvasMaterial.SetTexture("_MainTex", mRightTargetTexture);
        }

        if (isFinished && IsNeedRun)
        {
            IsNeedRun = false;
            Schedule.scheduleOnce(gameObject, a => DelaySetPressFalse(sender), 3f);
        }


        return false;
    }

    protected bool OnFrontSoapEnd(DragObject sender)
    {
        if (Common.IsPlaySoundEffect("P023:soapbubble"))
        {
            Common.StopSoundEffect("P023:soapbubble");
        }

        mLeftSoapCanvans.SaveResultToTexture(ref mLeftSoapSaveTexture);
        mRightSoapCanvans.SaveResultToTexture(ref mRightSoapSaveTexture);

        isSaved = true;

        mFingerTip.EnableTip = true;

        if (isFinished)
        {
            Schedule.stopAllSchedule(gameObject);

            sender.GetComponent<BoxCollider>().enabled = false;

            mFingerTip.EnableTip = false;

            isSaved = false;
        }

        if (mLeftSoapCanvans.IsFinishDraw(LeftFrontSoapTMid * LeftFrontSoapFactor) && !isLeftFinished)
        {
            CreateGold(mLeftSoapCanvans.transform.localPosition);
            isLeftFinished = true;
        }
        if (mRightSoapCanvans.IsFinishDraw(RightFrontSoapTMid * RightFrontSoapFactor) && !isRightFinished)
        {
            CreateGold(mRightSoapCanvans.transform.localPosition);
            isRightFinished = true;
        }

        if (isLeftFinished && isRightFinished && !isFinished)
        {
            sender.GetComponent<BoxCollider>().enabled = false;
            isFinished = true;
            mLeftSoapCanvans.CanvasMaterial.SetTexture("_MainTex", mLeftTargetTexture);
            mRightSoapCanvans.CanvasMaterial.SetTexture("_MainTex", mRightTargetTexture);
        }

        return false;
    }

    protected bool OnFrontSoapGoBack(DragObject sender)
    {
        if (isFinished)
        {
            mFingerTip.EnableTip = false;

            isSaved = false;
            isLeftFinished = false;
            isRightFinished = false;
            isFinished = false;

            IsNeedRun = true;

            mLeftSoapCanvans.Clear();
            mRightSoapCanvans.Clear();

            // mHandSoap -> dragObj -> goBack
            sender.transform.DOLocalMoveX(mRight.transform.localPosition.x + 200, 0.5f)
                .OnComplete(() =>
                {
                    // soap hide
                    bubblePurplePs.Stop();
                    sender.gameObject.SetActive(false);

                    // 水龙头从上面伸出来
                    Invoke("NozzleHand", 0.5f);
                });
        }

        return false;
    }

    protected void NozzleHand()
    {
        Common.PlaySoundEffect("P023:vo-girl-great-now-rinse-it");

        // handSoap Back Hide
        WJUtils.FindGameObjectByName(mHandSoap, "LeftBackSoap").SetActive(false);
        WJUtils.FindGameObjectByName(mHandSoap, "RightBackSoap").SetActive(false);

        // handSoap Front Show
        WJUtils.FindGameObjectByName(mHandSoap, "LeftFrontWater").SetActive(true);
        WJUtils.FindGameObjectByName(mHandSoap, "RightFrontWater").SetActive(true);

        GameObject mNozzle = WJUtils.FindGameObjectByName(mTools, "nozzle");
        mNozzle.SetActive(true);

        Vector3 mNozzleOriginPos = mNozzle.transform.localPosition;

        // Rinsing reuses the front-soap canvases, so their origin becomes the soaped hand and
        // rinsing draws it back toward Clean.
        mLeftSoapCanvans.SetOriginTexture("UI/SceneTexture/p000_panda/panda_hand_soap");
        mRightSoapCanvans.SetOriginTexture("UI/SceneTexture/p000_panda/panda_hand_soap");

        // The nozzle drops in from the top edge's height.
        mNozzle.transform.localPosition = new Vector3(mNozzleOriginPos.x, mTop.transform.localPosition.y);

        mNozzle.transform.DOLocalMoveY(mNozzleOriginPos.y, 0.5f)
        .OnComplete(() =>
        {
            FingerTip.Generate(fingerTip, "HandMove", true, mNozzle.transform.position, mHandSoap.transform.position, 3);
            mFingerTip.EnableTip = true;

            waterPs.Play();

            DragObject dragObject = mNozzle.AddComponent<DragObject>();
            dragObject.GetComponent<BoxCollider>().enabled = true;

            // Save textures are rebuilt to match the new origin texture before any stroke can save
            // into them.
            Destroy(mLeftSoapSaveTexture);
            Destroy(mRightSoapSaveTexture);
            mLeftSoapSaveTexture = null;
            mRightSoapSaveTexture = null;

            Texture leftTexture = mLeftSoapCanvans.CanvasMaterial.GetTexture("_MainTex");
            mLeftSoapSaveTexture = new Texture2D(leftTexture.width, leftTexture.height, TextureFormat.ARGB32, false);

            Texture rightTexture = mRightSoapCanvans.CanvasMaterial.GetTexture("_MainTex");
            mRightSoapSaveTexture = new Texture2D(rightTexture.width, rightTexture.height, TextureFormat.ARGB32, false);

            dragObject.OnTouchBegin += OnDragNozzleBegin;
            dragObject.OnMoving += OnDragNozzleMoving;
            dragObject.OnTouchEnd += OnDragNozzleEnd;
            dragObject.OnGoBack += OnDragNozeleGoBack;
        });
    }

    protected bool OnDragNozzleBegin(DragObject sender)
    {
        Common.PlaySoundEffect("Common:button");
        Common.PlaySoundEffect("P023:water");

        mFingerTip.EnableTip = false;

        // The idle drip stops and the spray plays only while the nozzle is held.
        waterPs.Stop();
        shootWaterPs.Play();

        // 根据isSaved保存之前绘制区域
        if (isSaved)
        {
            mLeftSoapCanvans.CanvasMaterial.SetTexture("_MainTex", mLeftSoapSaveTexture);
            mRightSoapCanvans.CanvasMaterial.SetTexture("_MainTex", mRightSoapSaveTexture);
        }

        // The target for rinsing and drying is Clean, the reverse of the soap phases whose target
        // is the soapy hand.
        mLeftSoapCanvans.SetTargetTexture("UI/SceneTexture/Clean");
        mRightSoapCanvans.SetTargetTexture("UI/SceneTexture/Clean");
        mLeftTargetTexture = mLeftSoapCanvans.CanvasMaterial.GetTexture("_TargetTex");
        mRightTargetTexture = mRightSoapCanvans.CanvasMaterial.GetTexture("_TargetTex");

        mLeftSoapCanvans.ClearDrawRender();
        mRightSoapCanvans.ClearDrawRender();

        return false;
    }

    protected bool OnDragNozzleMoving(DragObject sender, Vector2 delta)
    {
        GameObject coliPos = WJUtils.FindGameObjectByName(
        WJUtils.FindGameObjectByName(sender.gameObject, sender.gameObject.name),
        "ColliderPos");

        Ray ray = UICamera.mainCamera.ScreenPointToRay(UICamera.mainCamera.WorldToScreenPoint(coliPos.transform.position));

        // Brush size 3 here against 2 for soap and 4 for the towel, so each tool covers more per
        // move.
        if (mLeftSoapCanvans.DrawPoint(ray, Color.red, Vector2.one * 3))
        {
        }
        if (mRightSoapCanvans.DrawPoint(ray, Color.red, Vector2.one * 3))
        {
        }

        if (mLeftSoapCanvans.IsFinishDraw(LeftNozzleTMid) && !isLeftFinished)
        {
            isLeftFinished = true;
            CreateGold(mLeftSoapCanvans.transform.localPosition);
        }
        if (mRightSoapCanvans.IsFinishDraw(RightNozzleTMid) && !isRightFinished)
        {
            isRightFinished = true;
            CreateGold(mRightSoapCanvans.transform.localPosition);
        }


        if (isLeftFinished && isRightFinished && !isFinished)
        {
            isFinished = true;
            mLeftSoapCanvans.CanvasMaterial.SetTexture("_MainTex", mLeftTargetTexture);
            mRightSoapCanvans.CanvasMaterial.SetTexture("_MainTex", mRightTargetTexture);
        }

        if (isFinished && IsNeedRun)
        {
            IsNeedRun = false;
            Schedule.scheduleOnce(gameObject, a => DelaySetPressFalse(sender), 3f);
        }

        return false;
    }

    protected bool OnDragNozzleEnd(DragObject sender)
    {
        // Swaps the spray back to the idle drip on release.
        shootWaterPs.Stop();
        waterPs.Play();

        if (Common.IsPlaySoundEffect("P023:water"))
        {
            Common.StopSoundEffect("P023:water");
        }

        mLeftSoapCanvans.SaveResultToTexture(ref mLeftSoapSaveTexture);
        mRightSoapCanvans.SaveResultToTexture(ref mRightSoapSaveTexture);

        isSaved = true;

        mFingerTip.EnableTip = true;

        if (isFinished)
        {
            Schedule.stopAllSchedule(gameObject);

            sender.GetComponent<BoxCollider>().enabled = false;

            mFingerTip.EnableTip = false;

            isSaved = false;
        }

        if (mLeftSoapCanvans.IsFinishDraw(LeftNozzleTMid * LeftNozzleFactor) && !isLeftFinished)
        {
            CreateGold(mLeftSoapCanvans.transform.localPosition);
            isLeftFinished = true;
        }
        if (mRightSoapCanvans.IsFinishDraw(RightNozzleTMid * RightNozzleFactor) && !isRightFinished)
        {
            CreateGold(mRightSoapCanvans.transform.localPosition);
            isRightFinished = true;
        }

        if (isLeftFinished && isRightFinished && !isFinished)
        {
            isFinished = true;

            sender.GetComponent<BoxCollider>().enabled = false;
            mLeftSoapCanvans.CanvasMaterial.SetTexture("_MainTex", mLeftTargetTexture);
            mRightSoapCanvans.CanvasMaterial.SetTexture("_MainTex", mRightTargetTexture);
        }

        return false;
    }

    protected bool OnDragNozeleGoBack(DragObject sender)
    {
        if (isFinished)
        {
            // The water overlay plays its fade and then starts WipeHand, so finishing the nozzle
            // is what starts the towel phase.
            WaterFadeIn();

            mFingerTip.EnableTip = false;

            isSaved = false;
            isLeftFinished = false;
            isRightFinished = false;
            isFinished = false;

            IsNeedRun = true;

            mLeftSoapCanvans.Clear();
            mRightSoapCanvans.Clear();

            // The nozzle leaves 300 units past the right edge.
            sender.transform.DOLocalMoveX(mRight.transform.localPosition.x + 300, 0.5f)
            .OnComplete(() =>
            {
                sender.gameObject.SetActive(false);
            });
        }
        return false;
    }

    protected void WaterFadeIn()
    {
        GameObject water = WJUtils.FindGameObjectByName(mOthers, "water");
        water.SetActive(true);
        water.GetComponent<UIWidget>().alpha = 0;

        // One fade in and one fade out of 1 second each because of the 2-loop yoyo; the scene
        // moves on only after the overlay is hidden again.
        DOTween.To(
        () => water.GetComponent<UIWidget>().alpha,
        x => water.GetComponent<UIWidget>().alpha = x,
        1, 1)
        .SetLoops(2, LoopType.Yoyo)
        .OnComplete(() =>
        {
            water.SetActive(false);

            // 出现毛巾
            Invoke("WipeHand", 0.5f);
        });
    }

    // 毛巾伸出来
    protected void WipeHand()
    {
        Common.PlaySoundEffect("P023:vo-girl-almost-done");

        // handSoap Front Hide
        WJUtils.FindGameObjectByName(mHandSoap, "LeftFrontSoap").SetActive(false);
        WJUtils.FindGameObjectByName(mHandSoap, "RightFrontSoap").SetActive(false);

        GameObject mDuster = WJUtils.FindGameObjectByName(mTools, "duster");
        mDuster.SetActive(true);

        Vector3 mOriginPos = mDuster.transform.localPosition;
        mDuster.transform.localPosition = new Vector3(mRight.transform.localPosition.x, mOriginPos.y);

        mDuster.transform.DOLocalMoveX(mOriginPos.x, 0.5f)
        .OnComplete(() =>
        {
            FingerTip.Generate(fingerTip, "HandMove", true, mDuster.transform.position, mHandSoap.transform.position, 3);
            mFingerTip.EnableTip = true;

            DragObject dragObject = mDuster.AddComponent<DragObject>();

            // Drying draws on the FrontWater canvases, with the wet-hand texture as origin and
            // Clean as target.
            mLeftSoapCanvans = WJUtils.FindGameObjectByName(mHandSoap, "LeftFrontWater").GetComponent<XMCanvas>();
            mRightSoapCanvans = WJUtils.FindGameObjectByName(mHandSoap, "RightFrontWater").GetComponent<XMCanvas>();

            mLeftSoapCanvans.SetDefaultCanvasMaterial();
            mRightSoapCanvans.SetDefaultCanvasMaterial();

            mLeftSoapCanvans.SetOriginTexture("UI/SceneTexture/p000_panda/panda_hand_water");
            mRightSoapCanvans.SetOriginTexture("UI/SceneTexture/p000_panda/panda_hand_water");

            Destroy(mLeftSoapSaveTexture);
            Destroy(mRightSoapSaveTexture);
            mLeftSoapSaveTexture = null;
            mRightSoapSaveTexture = null;

            Texture leftTexture = mLeftSoapCanvans.CanvasMaterial.GetTexture("_MainTex");
            mLeftSoapSaveTexture = new Texture2D(leftTexture.width, leftTexture.height, TextureFormat.ARGB32, false);

            Texture rightTexture = mRightSoapCanvans.CanvasMaterial.GetTexture("_MainTex");
            mRightSoapSaveTexture = new Texture2D(rightTexture.width, rightTexture.height, TextureFormat.ARGB32, false);

            dragObject.OnTouchBegin += OnDragDusterBegin;
            dragObject.OnMoving += OnDragDusterMoving;
            dragObject.OnTouchEnd += OnDragDusterEnd;
            dragObject.OnGoBack += OnDragDusterGoBack;
        });
    }

    protected bool OnDragDusterBegin(DragObject sender)
    {
        Common.PlaySoundEffect("Common:button");

        mFingerTip.EnableTip = false;

        // 根据isSaved保存之前绘制区域
        if (isSaved)
        {
            mLeftSoapCanvans.CanvasMaterial.SetTexture("_MainTex", mLeftSoapSaveTexture);
            mRightSoapCanvans.CanvasMaterial.SetTexture("_MainTex", mRightSoapSaveTexture);
        }

        mLeftSoapCanvans.SetTargetTexture("UI/SceneTexture/Clean");
        mRightSoapCanvans.SetTargetTexture("UI/SceneTexture/Clean");
        mLeftTargetTexture = mLeftSoapCanvans.CanvasMaterial.GetTexture("_TargetTex");
        mRightTargetTexture = mRightSoapCanvans.CanvasMaterial.GetTexture("_TargetTex");

        mLeftSoapCanvans.ClearDrawRender();
        mRightSoapCanvans.ClearDrawRender();

        return false;
    }

    protected bool OnDragDusterMoving(DragObject sender, Vector2 delta)
    {
        GameObject coliPos = WJUtils.FindGameObjectByName(
        WJUtils.FindGameObjectByName(sender.gameObject, sender.gameObject.name),
        "ColliderPos");

        Ray ray = UICamera.mainCamera.ScreenPointToRay(UICamera.mainCamera.WorldToScreenPoint(coliPos.transform.position));

        // Each canvas plays the sparkle independently, so a stroke crossing both hands triggers it
        // from both checks.
        if (mLeftSoapCanvans.DrawPoint(ray, Color.red, Vector2.one * 4))
        {
            starVailPs.Play();
            if (!Common.IsPlaySoundEffect("P023:vail_rub"))
            {
                Common.PlaySoundEffect("P023:vail_rub");
            }
        }
        if (mRightSoapCanvans.DrawPoint(ray, Color.red, Vector2.one * 4))
        {
            starVailPs.Play();
            if (!Common.IsPlaySoundEffect("P023:vail_rub"))
            {
                Common.PlaySoundEffect("P023:vail_rub");
            }
        }

        if (mLeftSoapCanvans.IsFinishDraw(LeftDusterTMid) && !isLeftFinished)
        {
            isLeftFinished = true;
            CreateGold(mLeftSoapCanvans.transform.localPosition);
        }
        if (mRightSoapCanvans.IsFinishDraw(RightDusterTMid) && !isRightFinished)
        {
            isRightFinished = true;
            CreateGold(mRightSoapCanvans.transform.localPosition);
        }

        if (isLeftFinished && isRightFinished && !isFinished)
        {
            isFinished = true;
            mLeftSoapCanvans.CanvasMaterial.SetTexture("_MainTex", mLeftTargetTexture);
            mRightSoapCanvans.CanvasMaterial.SetTexture("_MainTex", mRightTargetTexture);
        }

        if (isFinished && IsNeedRun)
        {
            IsNeedRun = false;
            Schedule.scheduleOnce(gameObject, a => DelaySetPressFalse(sender), 3f);
        }

        return false;
    }

    protected bool OnDragDusterEnd(DragObject sender)
    {
        mFingerTip.EnableTip = true;

        starVailPs.Stop();

        if (Common.IsPlaySoundEffect("P023:vail_rub"))
        {
            Common.StopSoundEffect("P023:vail_rub");
        }

        mLeftSoapCanvans.SaveResultToTexture(ref mLeftSoapSaveTexture);
        mRightSoapCanvans.SaveResultToTexture(ref mRightSoapSaveTexture);

        isSaved = true;

        if (isFinished)
        {
            Schedule.stopAllSchedule(gameObject);

            sender.GetComponent<BoxCollider>().enabled = false;

            mFingerTip.EnableTip = false;

            isSaved = false;
        }

        if (mLeftSoapCanvans.IsFinishDraw(LeftDusterTMid * LeftDustereFactor) && !isLeftFinished)
        {
            CreateGold(mLeftSoapCanvans.transform.localPosition);
            isLeftFinished = true;
        }
        if (mRightSoapCanvans.IsFinishDraw(RightDusterTMid * RightDusterFactor) && !isRightFinished)
        {
            CreateGold(mRightSoapCanvans.transform.localPosition);
            isRightFinished = true;
        }

        if (isLeftFinished && isRightFinished && !isFinished)
        {
            sender.GetComponent<BoxCollider>().enabled = false;
            mLeftSoapCanvans.CanvasMaterial.SetTexture("_MainTex", mLeftTargetTexture);
            mRightSoapCanvans.CanvasMaterial.SetTexture("_MainTex", mRightTargetTexture);

            isFinished = true;
        }

        return false;
    }

    protected bool OnDragDusterGoBack(DragObject sender)
    {
        if (isFinished)
        {
            mFingerTip.EnableTip = false;
            // 移走毛巾
            isSaved = false;
            isLeftFinished = false;
            isRightFinished = false;
            isFinished = false;

            IsNeedRun = true;

            mLeftSoapCanvans.Clear();
            mRightSoapCanvans.Clear();

            sender.transform.DOLocalMoveX(mRight.transform.localPosition.x + 200, 0.5f)
            .OnComplete(() =>
            {
                sender.gameObject.SetActive(false);

                // ArmFront slides below the bottom edge before the end screen, so it is out of
                // view when GameEnd shows the whole panda.
                WJUtils.FindGameObjectByName(mPandas, "ArmFront")
                .transform.DOLocalMoveY(mBottom.transform.localPosition.y - 200, 0.5f)
                    .OnComplete(() =>
                    {
                        WJUtils.FindGameObjectByName(mPandas, "ArmFront").SetActive(false);

                        ChangeScreen(GameEnd);
                    });
            });
        }

        return false;
    }

    protected void GameEnd()
    {
        // GameEnd needs the panda at its final spot before it is reactivated.
        mPanda.transform.localPosition = WJUtils.FindGameObjectByName(mPandas, "Panda_finalPos").transform.localPosition;

        Common.PlaySoundEffect("P023:baby_mama2");
        Common.PlaySoundEffect("P023:vo-girl-you-did-good-job-thank-you");

        WJUtils.FindGameObjectByName(mBackground, "bg2").SetActive(false);
        WJUtils.FindGameObjectByName(mBackground, "bg3").SetActive(true);

        mPanda.SetActive(true);

        mPandaManager.PandaGameEnd();

        WJUtils.FindGameObjectByName(mOthers, "chair").SetActive(true);
        mGameEndEffect.SetActive(true);
        // Stars fall from the top edge to 100 units above the bottom edge.
        mGameEnd.StarDownEffect(mTop.transform.localPosition, mBottom.transform.localPosition + new Vector3(0, 100, 0), 1, true);
        mGameEnd.LightEffect();
    }

    // 创建新的金币
    protected void CreateGold(Vector3 startPos)
    {
        // Each reward spawns 10 coins under mCoinManager from the given local position.
        mGameEnd.CreateGold(mCoinManager, startPos, 10);
    }
}
