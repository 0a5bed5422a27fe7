using DG.Tweening;
using UnityEngine;

public class P006Scene : PBaseScene { 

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
    }

    protected override void SuperDestroy()
    {
        base.SuperDestroy();
    }

    protected override void OnFinishLoading() 
    { 
        base.OnFinishLoading();
    }

    protected override PageNumber GetPageNum()
    {
        return PageNumber.P006;
    }

    /// <summary>
    /// 游戏初始化
    /// </summary>
    protected void Initialize() {
        mPanda = WJUtils.FindGameObjectByName(mCenter, "Panda");
        mPandaManager = mPanda.GetComponent<P006PandaManager>();

        mGameEnd = mGameEndEffect.GetComponent<GameEndEffect>();
        mCoinManager = WJUtils.FindGameObjectByName(mCenter, "CoinManager");
        mOthers = WJUtils.FindGameObjectByName(mCenter, "Others");
        mTools = WJUtils.FindGameObjectByName(mCenter, "Tools");
        mTips = WJUtils.FindGameObjectByName(mCenter, "Tips");

        mChair = WJUtils.FindGameObjectByName(mOthers, "chair");
        mWooden = WJUtils.FindGameObjectByName(mOthers, "layer_wooden_Bottom");
        mColliderManager = WJUtils.FindGameObjectByName(mPanda, "ColliderManager");
        mComb = WJUtils.FindGameObjectByName(mTools, "Comb");
        mDuster = WJUtils.FindGameObjectByName(mTools, "Duster");
        mHairs = WJUtils.FindGameObjectByName(WJUtils.FindGameObjectByName(mPanda, "Head"), "Hair");

        mPandaLeft = WJUtils.FindGameObjectByName(mCenter, "PandaLeft");
        mPandaInChair = WJUtils.FindGameObjectByName(mCenter, "Panda_InWoodenInchair");

        // Every Others and Tools child starts hidden. Each step turns on only what it needs.
        foreach (Transform child in mOthers.transform) {
            child.gameObject.SetActive(false);
        }
        foreach (Transform child in mTools.transform) {
            child.gameObject.SetActive(false);
        }

        mVailCanvas = WJUtils.FindGameObjectByName(mOthers, "Mud").GetComponent<XMCanvas>();
        mVailCanvas.SetDefaultCanvasMaterial();
        var originalTexture = mVailCanvas.CanvasMaterial.GetTexture("_MainTex");
        mVailTargetTexture = mVailCanvas.CanvasMaterial.GetTexture("_TargetTex");
        // The save texture matches the _MainTex size, so SaveResultToTexture can copy strokes into
        // it. The wash canvas is set up the same way.
        mVailSaveTexture = new Texture2D(originalTexture.width, originalTexture.height, TextureFormat.ARGB32, false, false);

        mWashCanvas = WJUtils.FindGameObjectByName(mPanda, "MudPanda_02").GetComponent<XMCanvas>();
        mWashCanvas.SetDefaultCanvasMaterial();
        var originalTextureWash = mWashCanvas.CanvasMaterial.GetTexture("_MainTex");
        mWashTargetTexture = mWashCanvas.CanvasMaterial.GetTexture("_TargetTex");
        mWashSaveTexture = new Texture2D(originalTextureWash.width, originalTextureWash.height, TextureFormat.ARGB32, false, false);

        fingerTip = WJUtils.InstantiatePrefab("UI/Prefab/FingerTip", mCenter);
        mFingerTip = fingerTip.GetComponent<FingerTip>();

        circleTip = WJUtils.InstantiatePrefab("UI/Prefab/CircleTip", mCenter);
        mCircleTip = circleTip.GetComponent<CircleTip>();
    }

    /// <summary>
    /// 初始化粒子
    /// </summary>
    protected void InitParticles() {
        // The particle systems are created stopped and are started and stopped by the steps.
        smokePs = Common.ShowParticles("Particles/p006/smoke_green", mPanda, -1, false);
        smokePs.transform.localPosition = new Vector3(0, 100, 0);
        smokePs.transform.localEulerAngles = new Vector3(-90, 0f, 0f);

        duster1Ps = Common.ShowParticles("Particles/p006/star_duster", WJUtils.FindGameObjectByName(WJUtils.FindGameObjectByName(mTools, "Vail"), "Vail"), -1, false);
        duster2Ps = Common.ShowParticles("Particles/p006/star_duster", WJUtils.FindGameObjectByName(WJUtils.FindGameObjectByName(mTools, "Duster"), "Duster"), -1, false);

        var nozzle = WJUtils.FindGameObjectByName(mTools, "Nozzle");
        waterPs = WJUtils.FindComponent<ParticleSystem>(nozzle, "water");
        shotWaterPs = WJUtils.FindComponent<ParticleSystem>(nozzle, "shoot_water");

        hairCombPs = Common.ShowParticles("Particles/p006/hair_comb", WJUtils.FindGameObjectByName(WJUtils.FindGameObjectByName(mTools, "Comb"), "Comb"), -1, false);
    }

    /// <summary>
    /// 游戏开始
    /// </summary>
    protected void GameStart() {
        smokePs.Play();

        Common.PlaySoundEffect("P006:baby_houpapa");

        GameObject arrowTip = WJUtils.FindGameObjectByName(mTips, "ArrowTip");
        arrowTip.SetActive(true);

        mChair.SetActive(true);
        WJUtils.FindGameObjectByName(mOthers, "layer_wooden_Bottom").SetActive(true);
        GameObject chairLeft = WJUtils.FindGameObjectByName(mOthers, "chair_Left");
        mChair.transform.localPosition = chairLeft.transform.localPosition;
        mChair.transform.localScale = chairLeft.transform.localScale;
        mPanda.transform.localPosition = mPandaLeft.transform.localPosition;
        mPanda.transform.localScale = mPandaLeft.transform.localScale;

        // 初始化提示箭头的点以及中心点的位置
        circleTip.transform.localPosition = WJUtils.FindGameObjectByName(mOthers, "layer_wooden_Bottom").transform.localPosition + new Vector3(0, 150, 0);
        // The circle tip marks the drop target 150 units above the wooden tray.
        mCircleTip.EnableTip = true;

        // The finger hint animates from the panda to the circle target.
        FingerTip.Generate(fingerTip, null, true, mPanda.transform.position, circleTip.transform.position, 3, false);
        mFingerTip.EnableTip = true;

        DragObject dragPanda = mPanda.GetComponent<DragObject>();
        if (null == dragPanda) {
            dragPanda = mPanda.AddComponent<DragObject>();
        }

        dragPanda.OnTouchBegin += (DragObject sender) => {
            Common.PlaySoundEffect("Common:button");
            mFingerTip.EnableTip = false;
            if (arrowTip.activeSelf) {
                arrowTip.SetActive(false);
            }
            // Returning false here and true from OnTouchEnd follows DragObject's return-value
            // rules.
            return false;
        };

        dragPanda.OnTouchEnd += (DragObject sender) => {
            mPanda.transform.localScale = mPandaLeft.transform.localScale;
            mCircleTip.EnableTip = false;

            Common.PlaySoundEffect("P006:done_1");

            mPanda.GetComponent<BoxCollider>().enabled = false;
            Vector3 endPos = new Vector3(159, -91);
            // The collider is already off, so the panda can't be grabbed again during the tween.
            // The next screen waits for the tween plus 0.5 s.
            mPanda.transform.DOLocalMove(endPos, 1).SetEase(Ease.OutBack).OnComplete(() => {
                CreateGold(mPanda.transform.localPosition);

                // Invoke refers to the method by name, so renaming DelayWoodenMud breaks this
                // silently.
                Invoke("DelayWoodenMud", 0.5f);
            });
            return true;
        };
    }

    protected void DelayWoodenMud() {
        ChangeScreen(WoodenMud);
    }

    /// <summary>
    /// 木盘泼墨场景
    /// </summary>
    protected void WoodenMud() {
        smokePs.Stop();

        mChair.SetActive(false);
        WJUtils.FindGameObjectByName(mOthers, "layer_wooden_Bottom").SetActive(false);
        WJUtils.FindGameObjectByName(mOthers, "layer_wooden_Big").SetActive(true);
        mPanda.transform.localScale = mPandaInChair.transform.localScale;
        mPanda.transform.localPosition = mPandaInChair.transform.localPosition;

        mPandaManager.PandaWoodenMud();

        // Wait 3 s, so the spill appears after the panda's animation from PandaWoodenMud has had
        // time to play.
        Invoke("MudShow", 3f);
    }

    /// <summary>
    /// 显示墨汁
    /// </summary>
    protected void MudShow() {
        GameObject mud = WJUtils.FindGameObjectByName(mOthers, "Mud");
        mud.SetActive(true);
        Vector3 originScale = mud.transform.localScale;
        // Start from scale zero and bounce back to the scale set in the editor.
        mud.transform.localScale = Vector3.zero;
        mud.transform.DOScale(originScale, 0.5f).SetEase(Ease.OutBounce).OnComplete(() => {
            Invoke("WipeMud", 1);
        });
    }

    /// <summary>
    /// 擦拭木盘泼墨
    /// </summary>
    protected void WipeMud() {
        mPandaManager.PandaWoodenMudAfter();

        GameObject vail = WJUtils.FindGameObjectByName(mTools, "Vail");
        Common.PlaySoundEffect("P006:vo-girl-shes-such-naught-baby");

        vail.SetActive(true);
        Vector2 vailEndPos = new Vector2(vail.transform.localPosition.x, vail.transform.localPosition.y);
        // The tool starts at the right edge's x and slides in to its editor position. The same
        // pattern is used for the nozzle, duster and comb.
        vail.transform.localPosition = new Vector2(mRight.transform.localPosition.x, vail.transform.localPosition.y);
        vail.transform.DOLocalMoveX(vailEndPos.x, 0.5f).OnComplete(() => {
            FingerTip.Generate(fingerTip, "HandMove", true, vail.transform.position, mCenter.transform.position, 3, false);
            mFingerTip.EnableTip = true;

            DragObject dragVail = vail.GetComponent<DragObject>();
            if (null == dragVail) {
                dragVail = vail.AddComponent<DragObject>();
            }

            // methodName is only stored here.
            methodName = "WipeMudAfter";
            dragVail.OnTouchBegin += OnDragVailBegin;
            dragVail.OnMoving += OnDragVailMoving;
            dragVail.OnTouchEnd += OnDragVailEnd;
            dragVail.OnGoBack += OnDragVailGoBack;
        });
    }


    ////////////////////////////////////////////////////////////////////
    /// <summary>
    /// vail触碰时
    /// </summary>
    /// <param name="sender"></param>
    /// <returns></returns>
    protected bool OnDragVailBegin(DragObject sender) {
        mFingerTip.EnableTip = false;

        Common.PlaySoundEffect("Common:button");
        // Restore the strokes saved from the earlier drag, because ClearDrawRender below wipes the
        // live render and progress would otherwise reset.
        if (mIsSaved) {
            mVailCanvas.CanvasMaterial.SetTexture("_MainTex", mVailSaveTexture);
        }

        mVailCanvas.CanvasMaterial.SetTexture("_TargetTex", mVailTargetTexture);
        mVailCanvas.ClearDrawRender();

        return false;
    }

    /// <summary>
    /// vail移动时
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="delta"></param>
    /// <returns></returns>
    protected bool OnDragVailMoving(DragObject sender, Vector2 delta) {
        // The drawing point is the "ColliderPos" child, found under a child that has the tool's
        // own name. Every tool prefab needs this layout.
        GameObject colliderGo = WJUtils.FindGameObjectByName(WJUtils.FindGameObjectByName(sender.gameObject, sender.gameObject.name), "ColliderPos");
        // The world point goes to screen space and back to a ray from the UI camera, so XMCanvas
        // can hit-test the stroke.
        Ray ray = UICamera.mainCamera.ScreenPointToRay(UICamera.mainCamera.WorldToScreenPoint(colliderGo.transform.position));
        if (mVailCanvas.DrawPoint(ray, Color.red, Vector2.one * 1.2f)) {
            if (!duster1Ps.isPlaying) {
                duster1Ps.Play();
            }

            if (!Common.IsPlaySoundEffect("P006:wipe_glass")) {
                Common.PlaySoundEffect("P006:wipe_glass");
            }
        }

        // Completion while dragging uses the VailTMid threshold. Crossing it swaps in the clean
        // target texture and awards coins once.
        if (mVailCanvas.IsFinishDraw(VailTMid) && !mIsFinish) {
            mIsFinish = true;

            mVailCanvas.CanvasMaterial.SetTexture("_MainTex", mVailTargetTexture);

            CreateGold(mPanda.transform.localPosition);
        }

        // IsNeedRun lets the delayed release be scheduled only once per step. OnDragVailGoBack
        // sets it back to true so the wash step can use it again.
        if (mIsFinish && IsNeedRun) {
            IsNeedRun = false;
            /*延迟释放按住，不然vail在脸上的位置会变化，直接让当前按住的按钮释放按住状态*/
            Schedule.scheduleOnce(this.gameObject, (float obj) => {
                DelaySetPressFalse(sender);
            }, 3f);
        }

        return false;
    }

    protected void DelaySetPressFalse(DragObject sender) {
        Debug.Log("DelaySetPressFalse  ============ ");
        sender.SetPressFalse();
        sender.GetComponent<BoxCollider>().enabled = false;
    }

    /// <summary>
    /// vail擦拭结束
    /// </summary>
    /// <param name="sender"></param>
    /// <returns></returns>
    protected bool OnDragVailEnd(DragObject sender) {
        duster1Ps.Stop();
        mFingerTip.EnableTip = true;
        if (Common.IsPlaySoundEffect("P006:wipe_glass")) {
            Common.StopSoundEffect("P006:wipe_glass");
        }

        // 保存擦的过程
        mVailCanvas.SaveResultToTexture(ref mVailSaveTexture);
        mIsSaved = true;

        // Once finished, cancel the pending delayed release and stop the saved texture from being
        // reapplied.
        if (mIsFinish) {
            Schedule.stopAllSchedule(this.gameObject);
            sender.GetComponent<BoxCollider>().enabled = false;
            mFingerTip.EnableTip = false;
            mIsSaved = false;
        }

        // Releasing the finger uses the looser threshold VailTMid * VailFactor, so a nearly
        // finished wipe can still complete on lift.
        if (mVailCanvas.IsFinishDraw(VailTMid * VailFactor) && !mIsFinish) {
            sender.GetComponent<BoxCollider>().enabled = false;

            CreateGold(mVailCanvas.transform.localPosition);

            mVailCanvas.CanvasMaterial.SetTexture("_MainTex", mVailTargetTexture);

            mIsFinish = true;
            mFingerTip.EnableTip = false;
        }

        return false;

    }


    protected bool OnDragVailGoBack(DragObject sender) {
        if (mIsFinish) {
            sender.GetComponent<BoxCollider>().enabled = false;
            // The vail moves 200 units below the bottom anchor, off screen, before the next screen
            // is built.
            sender.transform.DOLocalMoveY(mBottom.transform.localPosition.y - 200, 0.5f).SetEase(Ease.Linear).OnComplete(() => {
                ChangeScreen(WipeMudAfter);
                sender.gameObject.SetActive(false);

            });
            // mIsFinish, mIsSaved and IsNeedRun are shared by every step. They must be reset here
            // before the wash step reuses them.
            mIsFinish = false;
            mIsSaved = false;
            IsNeedRun = true;
        }
        return false;
    }

    /// <summary>
    /// 擦完墨汁后
    /// </summary>
    protected void WipeMudAfter() {
        WJUtils.FindGameObjectByName(mOthers, "layer_wooden_Bottom").SetActive(true);
        WJUtils.FindGameObjectByName(mOthers, "layer_wooden_Big").SetActive(false);

        GameObject arrowTip = WJUtils.FindGameObjectByName(mTips, "ArrowTip");
        arrowTip.transform.localEulerAngles = new Vector3(arrowTip.transform.localEulerAngles.x, 180, arrowTip.transform.localEulerAngles.z);
        arrowTip.SetActive(true);

        Common.PlaySoundEffect("P006:baby_ha");

        mPandaManager.PandaWipeMudAfter();

        WJUtils.FindGameObjectByName(mOthers, "Mud").SetActive(false);

        mChair.SetActive(true);
        mPanda.transform.localScale = mPandaLeft.transform.localScale;
        // Same local position that GameStart's drop tweens the panda to, so the panda starts where
        // the first drag left it.
        mPanda.transform.localPosition = new Vector3(159, -91);

        // 初始化提示箭头的点以及中心点的位置
        circleTip.transform.localPosition = mChair.transform.localPosition + new Vector3(0, 300, 0);
        mCircleTip.EnableTip = true;

        FingerTip.Generate(fingerTip, null, true, mPanda.transform.position, circleTip.transform.position, 3, false);
        mFingerTip.EnableTip = true;

        // Replacing the DragObject clears the handlers added in GameStart. Without this, the old
        // lambdas would also fire and move the panda to (159, -91).
        if (mPanda.GetComponent<DragObject>() != null) {
            Destroy(mPanda.GetComponent<DragObject>());
        }
        DragObject dragPanda = mPanda.AddComponent<DragObject>();
        // GameStart's drop turned this collider off, so it has to be turned back on for the second
        // drag.
        dragPanda.GetComponent<BoxCollider>().enabled = true;

        dragPanda.OnTouchBegin += (DragObject sender) => {
            Common.PlaySoundEffect("Common:button");
            mFingerTip.EnableTip = false;
            if (arrowTip.activeSelf) {
                arrowTip.SetActive(false);
            }
            return false;
        };

        dragPanda.OnTouchEnd += (DragObject sender) => {
            mPanda.transform.localScale = mPandaLeft.transform.localScale;
            mCircleTip.EnableTip = false;
            Common.PlaySoundEffect("P006:done_2");

            mPanda.GetComponent<BoxCollider>().enabled = false;
            Vector3 endPos = mPandaLeft.transform.localPosition;
            mPanda.transform.DOLocalMove(endPos, 1).SetEase(Ease.OutBack).OnComplete(() => {
                // Removing the drag and collider components keeps the panda from being dragged
                // during the later tool steps.
                Destroy(mPanda.GetComponent<DragObject>());
                Destroy(mPanda.GetComponent<BoxCollider>() as Component);

                CreateGold(mPanda.transform.localPosition);

                ChangeScreen(WashPanda);
                Common.PlaySoundEffect("Effect:particle_coreect_1");
            });

            return true;

        };

    }


    /// <summary>
    /// 给熊猫宝宝洗澡
    /// </summary>
    protected void WashPanda() {
        mPandaManager.PandaWashBefore();

        mWooden.SetActive(false);
        WJUtils.FindGameObjectByName(mPanda, "MudPanda_01").SetActive(false);

        GameObject chair = WJUtils.FindGameObjectByName(mOthers, "chair_Bottom");
        mChair.transform.localPosition = chair.transform.localPosition;
        mChair.transform.localScale = chair.transform.localScale;

        mPanda.transform.localScale = mPandaInChair.transform.localScale;
        mPanda.transform.localPosition = mPandaInChair.transform.localPosition;

        GameObject mudPanda = WJUtils.FindGameObjectByName(mPanda, "MudPanda_02");
        mudPanda.SetActive(true);

        GameObject nozzle = WJUtils.FindGameObjectByName(mTools, "Nozzle");
        nozzle.SetActive(true);

        Common.PlaySoundEffect("P006:baby_bubabubabubabi");
        Common.PlaySoundEffect("P006:vo-girl-shower-time");

        Vector2 nozzleEndPos = new Vector2(nozzle.transform.localPosition.x, nozzle.transform.localPosition.y);
        nozzle.transform.localPosition = new Vector2(mRight.transform.localPosition.x, nozzle.transform.localPosition.y);
        nozzle.transform.DOLocalMoveX(nozzleEndPos.x, 0.5f).OnComplete(() => {
            FingerTip.Generate(fingerTip, "HandMove", true, nozzle.transform.position, mPanda.transform.position, 3, false);
            mFingerTip.EnableTip = true;
            waterPs.Play();

            DragObject dragNozzle = nozzle.GetComponent<DragObject>();
            if (null == dragNozzle) {
                dragNozzle = nozzle.AddComponent<DragObject>();
            }
            dragNozzle.GetComponent<BoxCollider>().enabled = true;

            dragNozzle.OnTouchBegin += OnDragWashBegin;
            dragNozzle.OnMoving += OnDragWashMoving;
            dragNozzle.OnTouchEnd += OnDragWashEnd;
            dragNozzle.OnGoBack += OnDragWashGoBack;
        });
    }

    //////////////////////////////////////////////////////////////////
    /// <summary>
    /// 擦洗开始
    /// </summary>
    /// <param name="sender"></param>
    /// <returns></returns>
    protected bool OnDragWashBegin(DragObject sender) {
        mFingerTip.EnableTip = false;

        shotWaterPs.Play();
        waterPs.Stop();

        if (!Common.IsPlaySoundEffect("P006:water")) {
            Common.PlaySoundEffect("P006:water");
        }

        // Reapply the earlier washing progress before ClearDrawRender wipes the live render.
        if (mIsSaved) {
            mWashCanvas.CanvasMaterial.SetTexture("_MainTex", mWashSaveTexture);
        }

        mWashCanvas.CanvasMaterial.SetTexture("_TargetTex", mWashTargetTexture);
        mWashCanvas.ClearDrawRender();

        return false;
    }

    /// <summary>
    /// 擦洗中
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="delta"></param>
    /// <returns></returns>
    protected bool OnDragWashMoving(DragObject sender, Vector2 delta) {
        GameObject colliderGo = WJUtils.FindGameObjectByName(WJUtils.FindGameObjectByName(sender.gameObject, sender.gameObject.name), "ColliderPos");
        Ray ray = UICamera.mainCamera.ScreenPointToRay(UICamera.mainCamera.WorldToScreenPoint(colliderGo.transform.position));
        if (mWashCanvas.DrawPoint(ray, Color.red, Vector2.one * 2)) {
        }

        // Same pattern as the vail. WashTMid is checked while dragging, and WashTMid * WashFactor
        // on release.
        if (mWashCanvas.IsFinishDraw(WashTMid) && !mIsFinish) {
            Common.PlaySoundEffect("Effect:particle_coreect_1");

            mIsFinish = true;

            mWashCanvas.CanvasMaterial.SetTexture("_MainTex", mWashTargetTexture);

            CreateGold(mPanda.transform.localPosition);
        }

        // Same single delayed release as the vail step, for the nozzle.
        if (mIsFinish && IsNeedRun) {
            IsNeedRun = false;
            /*延迟释放按住，不然vail在脸上的位置会变化，直接让当前按住的按钮释放按住状态*/
            Schedule.scheduleOnce(this.gameObject, (float obj) => {
                DelaySetPressFalse(sender);
            }, 3f);
        }

        return false;
    }

    /// <summary>
    /// 擦洗结束
    /// </summary>
    /// <param name="sender"></param>
    /// <returns></returns>
    protected bool OnDragWashEnd(DragObject sender) {
        shotWaterPs.Stop();
        waterPs.Play();

        if (Common.IsPlaySoundEffect("P006:water")) {
            Common.StopSoundEffect("P006:water");
        }

        mWashCanvas.SaveResultToTexture(ref mWashSaveTexture);
        mIsSaved = true;
        mFingerTip.EnableTip = true;

        if (mIsFinish) {
            Schedule.stopAllSchedule(this.gameObject);
            sender.GetComponent<BoxCollider>().enabled = false;
            mFingerTip.EnableTip = false;
            mIsSaved = false;
        }

        if (mWashCanvas.IsFinishDraw(WashTMid * WashFactor) && !mIsFinish) {
            sender.GetComponent<BoxCollider>().enabled = false;

            CreateGold(mWashCanvas.transform.localPosition);

            mWashCanvas.CanvasMaterial.SetTexture("_MainTex", mWashTargetTexture);

            mIsFinish = true;
            mFingerTip.EnableTip = false;
        }

        return false;
    }

    protected bool OnDragWashGoBack(DragObject sender) {
        if (mIsFinish) {
            sender.GetComponent<BoxCollider>().enabled = false;

            // The nozzle slides 500 units right, off screen, before the next step is queued.
            sender.transform.DOLocalMoveX(sender.transform.localPosition.x + 500f, 0.5f).SetEase(Ease.Linear).OnComplete(() => {
                Invoke("WipeWater", 0.5f);
                waterPs.Stop();
                sender.gameObject.SetActive(false);
            });
            // Reset the shared flags so the duster and comb steps start unfinished. collisionCount
            // is reset by those steps' own OnGoBack handlers.
            mIsFinish = false;

            mIsSaved = false;
            IsNeedRun = true;
        }
        return false;
    }

    protected void WipeWater() {
        Common.PlaySoundEffect("P006:baby_cry_smile");
        Common.PlaySoundEffect("P006:vo-girl-much-better");

        mPandaManager.PandaWipeBody();
        mColliderManager.SetActive(true);
        // The colliders must be on the "Collider" layer for the duster raycast mask to hit them.
        NGUITools.SetChildLayer(mColliderManager.transform, LayerMask.NameToLayer("Collider"));
        WJUtils.FindGameObjectByName(mPanda, "MudPanda_02").SetActive(false);
        WJUtils.FindGameObjectByName(mTools, "Nozzle").SetActive(false);

        GameObject bodyCollider = WJUtils.FindGameObjectByName(mColliderManager, "BodyCollider");
        bodyCollider.SetActive(true);

        mDuster.SetActive(true);
        Vector2 dusterEndPos = new Vector2(mDuster.transform.localPosition.x, mDuster.transform.localPosition.y);
        mDuster.transform.localPosition = new Vector2(mRight.transform.localPosition.x, mDuster.transform.localPosition.y);
        mDuster.transform.DOLocalMoveX(dusterEndPos.x, 0.5f).OnComplete(() => {
            FingerTip.Generate(fingerTip, "HandMove", true, mDuster.transform.position, mPanda.transform.position, 3, false);
            mFingerTip.EnableTip = true;

            DragObject dragDuster = mDuster.GetComponent<DragObject>();
            if (null == dragDuster) {
                dragDuster = mDuster.AddComponent<DragObject>();
            }
            dragDuster.GetComponent<BoxCollider>().enabled = true;

            dragDuster.OnTouchBegin += (DragObject sender) => {
                Common.PlaySoundEffect("Common:button");
                mFingerTip.EnableTip = false;
                return false;
            };

            dragDuster.OnMoving += OnDragDusterMoving;

            dragDuster.OnTouchEnd += (DragObject sender) => {
                mFingerTip.EnableTip = true;
                if (mIsFinish) {
                    dragDuster.GetComponent<BoxCollider>().enabled = false;
                    mFingerTip.EnableTip = false;
                }
                duster2Ps.Stop();

                if (Common.IsPlaySoundEffect("P006:vail_rub")) {
                    Common.StopSoundEffect("P006:vail_rub");
                }
                return false;
            };

            dragDuster.OnGoBack += (DragObject sender) => {
                // The tool leaves only after the step is finished. Before that, letting go just
                // returns the tool to its place.
                if (mIsFinish) {
                    mIsFinish = false;
                    // collisionCount is shared with the comb step, so it must go back to 0 here.
                    collisionCount = 0;
                    dragDuster.GetComponent<BoxCollider>().enabled = false;

                    dragDuster.transform.DOLocalMoveX(mRight.transform.localPosition.x + 200f, 0.5f).OnComplete(() => {
                        dragDuster.gameObject.SetActive(false);
                        Invoke("CombHair", 0.5f);
                    });
                }
                return false;
            };
        });
    }

    /// <summary>
    /// 拖动掸子擦拭
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="delta"></param>
    /// <returns></returns>
    protected bool OnDragDusterMoving(DragObject sender, Vector2 delta) {
        Debug.Log("OnDragDusterMoving");

        GameObject colliderGo = WJUtils.FindGameObjectByName(WJUtils.FindGameObjectByName(sender.gameObject, sender.gameObject.name), "ColliderPos");
        Ray ray = UICamera.mainCamera.ScreenPointToRay(UICamera.mainCamera.WorldToScreenPoint(colliderGo.transform.position));
        RaycastHit hitInfo;
        // Only the "Collider" layer is tested. WipeWater moves the ColliderManager children onto
        // that layer, and CombHair does the same for HeadCollider, so hits happen only after those
        // calls.
        if (Physics.Raycast(ray, out hitInfo, 1000f, 1 << LayerMask.NameToLayer("Collider"))) {
            Debug.Log("hitInfo.collider.name  ====== " + hitInfo.collider.name);
            // Slow drags under DusterMoveDelta do not count, so rubbing progress follows how fast
            // the player moves, not how long they hold.
            if (hitInfo.collider.name == "BodyCollider" && delta.magnitude > DusterMoveDelta) {
                duster2Ps.Play();
                if (!Common.IsPlaySoundEffect("P006:vail_rub")) {
                    Common.PlaySoundEffect("P006:vail_rub");
                }

                // collisionCount++ passes the value from before the increment, so the first
                // qualifying stroke fades from 0 and the finish needs DusterMoveTimes + 1 strokes
                // in all.
                CrossFade(collisionCount++, mDuster, DusterMoveTimes, WJUtils.FindGameObjectByName(mHairs, "Hair_07"), WJUtils.FindGameObjectByName(mHairs, "Hair_06"));
            }

        }

        if (mIsFinish) {
            // After the step finishes, the press is released straight away, so OnTouchEnd and
            // OnGoBack run and the duster is sent off.
            sender.SetPressFalse();
        }

        return false;
    }


    /// <summary>
    /// 梳毛发
    /// </summary>
    protected void CombHair() {
        Common.PlaySoundEffect("P006:vo-girl-brush-her-hair-please");
        Common.PlaySoundEffect("P006:baby_ayideidei");

        mPandaManager.PandaCombHair();

        mComb.SetActive(true);
        WJUtils.FindGameObjectByName(mColliderManager, "HeadCollider").SetActive(true);
        // The head collider gets the same layer so the comb raycast can hit it.
        WJUtils.FindGameObjectByName(mColliderManager, "HeadCollider").layer = LayerMask.NameToLayer("Collider");
        Vector2 endPos = new Vector2(mComb.transform.localPosition.x, mComb.transform.localPosition.y);
        mComb.transform.localPosition = new Vector2(mRight.transform.localPosition.x, mComb.transform.localPosition.y);
        mComb.transform.DOLocalMoveX(endPos.x, 0.5f).OnComplete(() => {
            FingerTip.Generate(fingerTip, "HandMove", true, mComb.transform.position, WJUtils.FindGameObjectByName(mPanda, "Head").transform.position, 3, false);
            mFingerTip.EnableTip = true;

            DragObject dragComb = mComb.GetComponent<DragObject>();
            if (null == dragComb) {
                dragComb = mComb.AddComponent<DragObject>();
            }
            dragComb.GetComponent<BoxCollider>().enabled = true;

            dragComb.OnTouchBegin += (DragObject sender) => {
                Common.PlaySoundEffect("Common:button");
                mFingerTip.EnableTip = false;
                return false;
            };

            dragComb.OnMoving += OnDragCombMoving;

            dragComb.OnTouchEnd += (DragObject sender) => {
                mFingerTip.EnableTip = true;

                if (mIsFinish) {
                    dragComb.GetComponent<BoxCollider>().enabled = false;
                    mFingerTip.EnableTip = false;
                }
                hairCombPs.Stop();
                if (Common.IsPlaySoundEffect("P006:comb")) {
                    Common.StopSoundEffect("P006:comb");
                }
                return false;
            };

            dragComb.OnGoBack += (DragObject sender) => {
                // Same teardown as the duster step. It leads to GameEnd instead of CombHair.
                if (mIsFinish) {
                    mIsFinish = false;
                    collisionCount = 0;
                    dragComb.GetComponent<BoxCollider>().enabled = false;

                    dragComb.transform.DOLocalMoveX(mRight.transform.localPosition.x + 200f, 0.5f).OnComplete(() => {
                        dragComb.gameObject.SetActive(false);
                        Invoke("GameEnd", 0.5f);
                    });
                }
                return false;
            };
        });
    }

    /// <summary>
    /// 拖动梳头
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="delta"></param>
    /// <returns></returns>
    protected bool OnDragCombMoving(DragObject sender, Vector2 delta) {
        GameObject colliderGo = WJUtils.FindGameObjectByName(WJUtils.FindGameObjectByName(sender.gameObject, sender.gameObject.name), "ColliderPos");
        Ray ray = UICamera.mainCamera.ScreenPointToRay(UICamera.mainCamera.WorldToScreenPoint(colliderGo.transform.position));
        RaycastHit hitInfo;
        if (Physics.Raycast(ray, out hitInfo, 1000f, 1 << LayerMask.NameToLayer("Collider"))
            && hitInfo.collider.name == "HeadCollider" && delta.magnitude > CombMoveDelta) {
            if (!Common.IsPlaySoundEffect("P006:comb")) {
                Common.PlaySoundEffect("P006:comb");
            }

            hairCombPs.Play();

            // Same counting as the duster step. collisionCount was reset to 0 in the duster's
            // OnGoBack, so the comb starts from zero.
            CrossFade(collisionCount++, mComb, CombMoveTimes, WJUtils.FindGameObjectByName(mHairs, "Hair_05"), WJUtils.FindGameObjectByName(mHairs, "Hair_07"));
        }

        if (mIsFinish) {
            sender.SetPressFalse();
        }

        return false;
    }


    /// <summary>
    /// 游戏结束
    /// </summary>
    protected void GameEnd() {
        Common.PlaySoundEffect("P006:baby_mama2");
        Common.PlaySoundEffect("P006:vo-girl-good-job-lu-is-clean-now");

        mPandaManager.PandaGameEnd();

        mGameEndEffect.SetActive(true);
        mGameEnd.LightEffect();
        // Stars fall from the top anchor to 100 units above the bottom anchor.
        mGameEnd.StarDownEffect(mTop.transform.localPosition, mBottom.transform.localPosition + new Vector3(0, 100, 0), 1, true, null);
    }

    /// <summary>
    /// 交叉淡入淡出
    /// </summary>
    /// <param name="count"></param>
    /// <param name="tool"></param>
    /// <param name="moveMaxTimes"></param>
    protected void CrossFade(int count, GameObject tool, int moveMaxTimes, GameObject goAppear = null, GameObject goDisappear = null) {
        // 显示新内容并让对比度参数为0
        if (null != goAppear || null != goDisappear) {
            // goAppear is used without a null check, so callers must pass both objects, as both
            // tool steps do.
            if (!goAppear.activeSelf) {
                goAppear.SetActive(true);
            }
        }

        // 逐渐加大对比度
        double fillPercent = (count * 100) / moveMaxTimes;
        // Worked example: count 3 and moveMaxTimes 8 give 300 / 8 = 37 in integer math, so
        // contrast is 0.37. Once count passes moveMaxTimes the value is clamped at 1, keeping the
        // alpha in the 0 to 1 range. A moveMaxTimes of zero throws a DivideByZeroException on the
        // line above.
        double contrast = fillPercent * 0.01 <= 1 ? fillPercent * 0.01 : 1;
        goAppear.GetComponent<UITexture>().color = new Color(1, 1, 1, (float)contrast);
        goDisappear.GetComponent<UITexture>().color = new Color(1, 1, 1, (float)(1 - contrast));

        // Completion fires on the exact count, so it triggers once. Later strokes push count past
        // moveMaxTimes and only reapply the clamped alpha. The mIsFinish check keeps coins to a
        // single award even so.
        if (count == moveMaxTimes) {
            if (!mIsFinish) {
                CreateGold(mPanda.transform.localPosition);
                mIsFinish = true;
            }

            // Turning off every collider ends all raycast hits, so the duster and comb handlers
            // stop calling CrossFade for this step.
            foreach (Transform child in mColliderManager.transform) {
                child.gameObject.SetActive(false);
            }

            Common.PlaySoundEffect("Effect:particle_coreect_1");
            goDisappear.SetActive(false);
        }

    }

    protected void CreateGold(Vector3 startPos) {
        // Every step awards 10 coins, flying from startPos.
        mGameEnd.CreateGold(mCoinManager, startPos, 10, null);
    }

    public delegate void ToolsCallBack();

    protected GameObject mPanda;
    protected P006PandaManager mPandaManager;
    protected GameEndEffect mGameEnd;
    protected GameObject mOthers;
    protected GameObject mTools;
    protected GameObject mTips;
    protected GameObject mChair;
    protected GameObject mWooden;
    protected GameObject mColliderManager;
    protected GameObject mDuster;
    protected GameObject mComb;
    protected GameObject mHairs;
    protected Vector3 mPandaLeftPos;
    protected GameObject mCoinManager;
    protected GameObject mPandaLeft;
    protected GameObject mPandaInChair;

    protected XMCanvas mVailCanvas;
    protected Texture mVailTargetTexture;
    protected Texture2D mVailSaveTexture;
    protected XMCanvas mWashCanvas;
    protected Texture mWashTargetTexture;
    protected Texture2D mWashSaveTexture;

    protected bool mIsSaved;
    protected bool mIsFinish;
    protected string methodName;
    protected int collisionCount;
    protected ParticleSystem smokePs;
    protected ParticleSystem duster1Ps;
    protected ParticleSystem duster2Ps;
    protected ParticleSystem waterPs;
    protected ParticleSystem shotWaterPs;
    protected ParticleSystem hairCombPs;
    protected GameObject fingerTip;
    protected FingerTip mFingerTip;
    protected GameObject circleTip;
    protected CircleTip mCircleTip;

    protected bool IsNeedRun = true;

    [Header("Duster移动距离，时间")]
    public float DusterMoveDelta;
    public int DusterMoveTimes;
    [Header("Comb移动距离，时间")]
    public float CombMoveDelta;
    public int CombMoveTimes;
    [Header("Vail涂抹判定条件")]
    public float VailTMid;
    public float VailFactor;
    [Header("Wash判定条件")]
    public float WashTMid;
    public float WashFactor;
    protected float fillRate = 0.75f;
    protected float delayTime = 1.5f;
}
