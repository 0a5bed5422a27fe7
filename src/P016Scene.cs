using UnityEngine;
using DG.Tweening;
using System.Collections.Generic;

public class P016Scene : PBaseScene
{
    override protected PageNumber GetPageNum()
    {
        return PageNumber.P016;
    }

    GameObject mPanda;
    P016PandaManager mPandaManager;

    GameEndEffect mGameEnd;

    GameObject mCoinManager;
    GameObject mOthers;
    GameObject mTools;

    GameObject mBubble;
    GameObject mDirty;
    XMCanvas mBubbleCanvas;
    Texture2D mBubbleSaveTexture;
    Texture mBubbleTargetTexture;

    /// <summary>
    /// 绘制是否已完成
    /// </summary>
    bool mIsFinished;
    /// <summary>
    /// 是否已保存绘制点
    /// </summary>
    bool mIsSaved;

    GameObject mVail;
    GameObject mShit;
    GameObject mPanel;

    ParticleSystem shitSmokePs1;
    ParticleSystem shitSmokePs2;
    ParticleSystem shitSmokePs3;
    ParticleSystem shitSmokePs4;

    ParticleSystem bubblePinkPs1;
    ParticleSystem bubblePinkPs2;
    ParticleSystem vailStarPs;
    ParticleSystem starSofaPs;
    ParticleSystem starFinalPs;

	GameObject circleTip;
	CircleTip mCircleTip;
	GameObject fingerTip;
	FingerTip mFingerTip;

    [Header("Soap判定条件")]
    public float SoapTMid;
    public float SoapFactor;

    List<GameObject> shitList;

    bool IsNeedRun = true;



	override protected void SuperAwake()
	{
		base.SuperAwake();
		Initialize();
        InitParticles();
	}

    override protected void SuperStart()
    {
        base.SuperStart();
        GameStart();
        // 隐藏广告
        HideAds();
    }

    override protected void SuperDestroy()
    {	
		base.SuperDestroy();
	}

	override protected void OnFinishLoading()
	{
		base.OnFinishLoading();
	}

	protected void Initialize()
    {
        mPanda = WJUtils.FindGameObjectByName(mCenter, "Panda");
        mPandaManager = mPanda.GetComponent<P016PandaManager>();

        mGameEnd = mGameEndEffect.GetComponent<GameEndEffect>();

        mCoinManager = WJUtils.FindGameObjectByName(mCenter, "CoinManager");
        mOthers = WJUtils.FindGameObjectByName(mCenter, "Others");
        mTools = WJUtils.FindGameObjectByName(mCenter, "Tools");

        mPanel = WJUtils.FindGameObjectByName(mOthers, "Panel");
        mDirty = WJUtils.FindGameObjectByName(mPanel, "Dirty");

        // Everything under Others, Tools and Panel starts hidden, and each step turns on only what
        // it needs.
        foreach (Transform child in mOthers.transform)
        {
            child.gameObject.SetActive(false);
        }
        foreach (Transform child in mTools.transform)
        {
            child.gameObject.SetActive(false);
        }

        mPanel.SetActive(true);
        foreach (Transform child in mPanel.transform)
        {
            child.gameObject.SetActive(false);
        }

        mShit = WJUtils.FindGameObjectByName(mPanel, "Shit");
        shitList = new List<GameObject>();
        foreach (Transform child in mShit.transform)
        {
            shitList.Add(child.gameObject);
        }
        mVail = WJUtils.FindGameObjectByName(mTools, "vail");

        mBubble = WJUtils.FindGameObjectByName(mOthers, "bubble");
        mBubbleCanvas = mBubble.GetComponent<XMCanvas>();
        mBubbleCanvas.SetDefaultCanvasMaterial();
        Texture bubbleRenderTexture = mBubbleCanvas.CanvasMaterial.GetTexture("_MainTex");
        // An ARGB32 copy at the canvas render size with no mipmaps and linear colour;
        // SaveResultToTexture fills it so wiping can resume after the cloth is let go.
        mBubbleSaveTexture = new Texture2D(bubbleRenderTexture.width, bubbleRenderTexture.height, TextureFormat.ARGB32, false, false);

        fingerTip = WJUtils.InstantiatePrefab("UI/Prefab/FingerTip", mCenter);
        mFingerTip = fingerTip.GetComponent<FingerTip>();
    }

    protected void InitParticles()
    {
        // Each smoke effect attaches to the inner "shit_N" object under the outer "shit_N". The
        // -90° X rotation makes the emitter point upward in the UI plane.
        shitSmokePs1 = Common.ShowParticles("Particles/p016/smoke_shit", WJUtils.FindGameObjectByName(WJUtils.FindGameObjectByName(mShit, "shit_1"), "shit_1"), -1, false);
        shitSmokePs1.transform.localEulerAngles = new Vector3(-90, 0, 0);

        shitSmokePs2 = Common.ShowParticles("Particles/p016/smoke_shit", WJUtils.FindGameObjectByName(WJUtils.FindGameObjectByName(mShit, "shit_2"), "shit_2"), -1, false);
        shitSmokePs2.transform.localEulerAngles = new Vector3(-90, 0, 0);

        shitSmokePs3 = Common.ShowParticles("Particles/p016/smoke_shit", WJUtils.FindGameObjectByName(WJUtils.FindGameObjectByName(mShit, "shit_3"), "shit_3"), -1, false);
        shitSmokePs3.transform.localEulerAngles = new Vector3(-90, 0, 0);

        shitSmokePs4 = Common.ShowParticles("Particles/p016/smoke_shit", WJUtils.FindGameObjectByName(WJUtils.FindGameObjectByName(mShit, "shit_4"), "shit_4"), -1, false);
        shitSmokePs4.transform.localEulerAngles = new Vector3(-90, 0, 0);

        bubblePinkPs1 = WJUtils.FindGameObjectByName(WJUtils.FindGameObjectByName(mOthers, "panda_with_cleancar_right"), "bubble_car_pink").GetComponent<ParticleSystem>();
        bubblePinkPs2 = WJUtils.FindGameObjectByName(WJUtils.FindGameObjectByName(mTools, "panda_with_cleancar_left"), "bubble_car_pink").GetComponent<ParticleSystem>();
        vailStarPs = Common.ShowParticles("Particles/p016/star_click_vail", mOthers, -1, false);
        vailStarPs.transform.localEulerAngles = new Vector3(-90, 0, 0);
        starSofaPs = Common.ShowParticles("Particles/p016/star_sofa", mOthers, -1, false);
        starFinalPs = Common.ShowParticles("Particles/p016/star_final", mOthers, -1, false);
    }

    protected void GameStart()
    {
        Common.PlaySoundEffect("P016:vo-girl-eiyo-throw-it-away");
        Common.PlaySoundEffect("P016:baby_oho");

        mPandaManager.PandaGameStart();


        int shitCount = 0;

        GameObject mTrash = WJUtils.FindGameObjectByName(mPanel, "trash");      
        mTrash.SetActive(true);

        mDirty.SetActive(true);
        WJUtils.FindGameObjectByName(mDirty, "sofa_dirty").SetActive(true);
        WJUtils.FindGameObjectByName(mDirty, "floor_dirty").SetActive(true);
        WJUtils.FindGameObjectByName(mPanel, "sofa").SetActive(true);


        Vector3 originPos = mTrash.transform.localPosition;

        Common.PlaySoundEffect("P016:Spring");
        // The bin starts 500 units below the bottom anchor and springs up into place; OutBack with
        // overshoot 2.5 gives the bounce.
        mTrash.transform.localPosition = new Vector3(originPos.x, mBottom.transform.localPosition.y - 500);
        mTrash.transform.DOLocalMoveY(originPos.y, 0.4f).SetEase(Ease.OutBack, 2.5f);

        mShit.SetActive(true);
        // Every second the finger hint moves to a random piece of litter that has not been picked
        // up; FingerTipRandom skips the move while a hint is running or when none are left.
        InvokeRepeating("FingerTipRandom", 0, 1);

        FingerTip.Generate(fingerTip, "HandClick", false, 3, false);
        mFingerTip.EnableTip = true;

        foreach (Transform item in mShit.transform)
        {
            item.GetChild(0).GetChild(0).GetComponent<ParticleSystem>().Play();
            DragObject dragItem = item.gameObject.AddComponent<DragObject>();
            // Grabbing a piece takes it out of the hint list for good, even if it is never
            // dropped, so the hint does not point at litter in the child's hand.
            dragItem.OnTouchBegin += (DragObject a) =>
            {      
                Common.PlaySoundEffect("Common:button");
                shitList.Remove(dragItem.gameObject);
                mFingerTip.EnableTip = false;
                return false;
            };
            dragItem.OnTouchEnd += (DragObject a) =>
            {
                mFingerTip.EnableTip = true;
                item.GetChild(0).GetChild(0).GetComponent<ParticleSystem>().Stop();
                Common.PlaySoundEffect("P016:throw_shit");
                // Each drop counts once because the item is hidden straight after. With four
                // pieces under Shit, the fourth drop ends the step.
                shitCount++;
                Debug.Log("shitCount =  " + shitCount);
                CreateGold(mTrash.transform.localPosition);
                item.gameObject.SetActive(false);
                if (shitCount >= 4)
                {
                    CancelInvoke("FingerTipRandom");
                    mFingerTip.EnableTip = false;
                    // The bin sinks 200 units below the bottom anchor, and the screen change
                    // starts only after it is hidden.
                    mTrash.transform.DOLocalMoveY(mBottom.transform.localPosition.y - 200, 0.5f).OnComplete(() =>
                    {
                        mTrash.SetActive(false);
                        ChangeScreen(() =>
                        {
                            PandaWithCleanCar();
                        });
                    });                    
                }
                return true;
            };
        }

    }

    protected void PandaWithCleanCar()
    {
        Common.PlaySoundEffect("P016:machine_water_car");
        Common.PlaySoundEffect("P016:baby_smile_stupid");
        mPanda.SetActive(false);

        GameObject mPandaWithCleanCarLeft = WJUtils.FindGameObjectByName(mTools, "panda_with_cleancar_left");
        GameObject mPandaWithCleanCarBack = WJUtils.FindGameObjectByName(mOthers, "panda_with_cleancar_right");

        mPandaWithCleanCarLeft.SetActive(true);
        mBubble.SetActive(true);

        GameObject sofaDirty = WJUtils.FindGameObjectByName(mDirty, "sofa_dirty");
        GameObject floorDirty = WJUtils.FindGameObjectByName(mDirty, "floor_dirty");

        // Foam starts fully transparent and fades to half opacity while the first cart crosses;
        // the second pass takes it to full opacity.
        mBubble.GetComponent<MeshRenderer>().material.color = new Color(1, 1, 1, 0);
        DOTween.ToAlpha(() =>
        {
            return mBubble.GetComponent<MeshRenderer>().material.color;
        }, x =>
        {
            mBubble.GetComponent<MeshRenderer>().material.color = x;
        }, 0.5f, 2).SetDelay(0.5f);

        bubblePinkPs2.Play();
        mPandaWithCleanCarLeft.transform.DOLocalMoveX(mRight.transform.localPosition.x + 500, 3.5f).SetEase(Ease.Linear).OnComplete(() => {
            bubblePinkPs2.Stop();
            mPandaWithCleanCarBack.SetActive(true);

            DOTween.ToAlpha(() =>
            {
                return mBubble.GetComponent<MeshRenderer>().material.color;
            }, x =>
            {
                mBubble.GetComponent<MeshRenderer>().material.color = x;
            }, 1, 2);

            DOTween.To(() =>
            {
                return sofaDirty.GetComponent<UIWidget>().alpha;
            }, x =>
            {
                sofaDirty.GetComponent<UIWidget>().alpha = x;
            }, 0, 1.5f).OnComplete(() => {
                sofaDirty.SetActive(false);
            });
            DOTween.To(() =>
            {
                return floorDirty.GetComponent<UIWidget>().alpha;
            }, x =>
            {
                floorDirty.GetComponent<UIWidget>().alpha = x;
            }, 0, 1.5f).OnComplete(() => {
                floorDirty.SetActive(false);
            });

            Common.PlaySoundEffect("P016:baby_mama2");

            bubblePinkPs1.Play();
            // Render queue 3010 draws the back cart's bubbles after default transparent geometry
            // (3000), so they show over the foam.
            bubblePinkPs1.GetComponent<Renderer>().material.renderQueue = 3010;
            // The back cart goes 700 units past the left anchor, so it is off screen before it is
            // hidden and the sofa stars play.
            mPandaWithCleanCarBack.transform.DOLocalMoveX(mLeft.transform.localPosition.x - 700, 3.5f).SetEase(Ease.Linear).OnComplete(() => {
                bubblePinkPs1.Stop();
                mPandaWithCleanCarBack.SetActive(false);
                starSofaPs.Play();
                Invoke("PandaQuiet", 0.5f);
            });
        });
    }

    protected void PandaQuiet()
    {
        Common.StopSoundEffect("P016:machine_water_car");

        GameObject mPandaQuiet = WJUtils.FindGameObjectByName(mPanel, "PandaQuiet");
        Common.PlaySoundEffect("P016:baby_smile_hehihijiji");
        mPandaQuiet.SetActive(true);

        Vector3 PandaQuietPos = mPandaQuiet.transform.localPosition;
        mPandaQuiet.transform.localPosition = new Vector3(PandaQuietPos.x, mBottom.transform.localPosition.y - 200);
        mPandaQuiet.transform.DOLocalMoveY(PandaQuietPos.y, 1).OnComplete(() => {
            mPandaQuiet.transform.DOLocalMoveY(mBottom.transform.localPosition.y - 200, 1).SetDelay(1).OnComplete(() => {
                mPandaQuiet.SetActive(false);
                Invoke("WipeBubble", 0.5f);
            });
        });
    }

    protected void WipeBubble()
    {
        Common.PlaySoundEffect("P016:vo-girl-wipe-it-please");

        mVail.gameObject.SetActive(true);
        Vector2 vailPos = mVail.transform.localPosition;
        mVail.transform.localPosition = new Vector2(mRight.transform.localPosition.x, vailPos.y);

        mVail.transform.DOLocalMoveX(vailPos.x, 0.5f).OnComplete(DragVail);
    }

    protected void DragVail()
    {       
        FingerTip.Generate(fingerTip, "HandMove", true, mVail.transform.position, mBubbleCanvas.transform.position, 3, false);
        mFingerTip.EnableTip = true;

        DragObject mDragObject = mVail.AddComponent<DragObject>();
        mDragObject.OnTouchBegin += OnDragTouchBegin;
        mDragObject.OnMoving += OnDragTouchMoving;
        mDragObject.OnTouchEnd += OnDragTouchEnd;
        mDragObject.OnGoBack += OnDragTouchGoBack;
    }

    private bool OnDragTouchBegin(DragObject sender)
    {
        mFingerTip.EnableTip = false;
        Common.PlaySoundEffect("Common:button");
        // Once a partial wipe has been saved, it goes back into the canvas's main texture so a new
        // drag continues from the last result and does not start over.
        if (mIsSaved)
        {
            mBubbleCanvas.CanvasMaterial.SetTexture("_MainTex", mBubbleSaveTexture);
        }
        // The Clean texture is what the wiped areas reveal. It is also kept so it can be set as
        // the main texture when the wipe is judged done.
        mBubbleCanvas.SetTargetTexture("UI/SceneTexture/Clean");
        mBubbleTargetTexture = mBubbleCanvas.CanvasMaterial.GetTexture("_TargetTex");
        mBubbleCanvas.ClearDrawRender();
        return false;
    }

    private bool OnDragTouchMoving(DragObject sender, Vector2 delta)
    {
        // The cloth's world position goes through screen space to build a ray from the UI camera
        // for the canvas to hit.
        Ray ray = UICamera.mainCamera.ScreenPointToRay(UICamera.mainCamera.WorldToScreenPoint(sender.transform.position));
        if (mBubbleCanvas.DrawPoint(ray, Color.red, Vector2.one * 1.5f))
        {
            if (!vailStarPs.isPlaying)
            {
                vailStarPs.Play();
            }
            // The rub sound starts only when it is not already playing, so repeated moves do not
            // stack copies.
            if (!Common.IsPlaySoundEffect("P016:vail_rub"))
            {
                Common.PlaySoundEffect("P016:vail_rub");
            }
        }
        // SoapTMid is the completion threshold while dragging. On release the looser SoapTMid *
        // SoapFactor check is used, so a nearly finished wipe still counts.
        if (mBubbleCanvas.IsFinishDraw(SoapTMid) && !mIsFinished)
        {
            CreateGold(mCenter.transform.localPosition);           
            // Once done, the whole canvas shows the clean texture, hiding any foam spots that were
            // left.
            mBubbleCanvas.CanvasMaterial.SetTexture("_MainTex", mBubbleTargetTexture);
            mIsFinished = true;
            Common.PlaySoundEffect("Effect:particle_coreect_1");
        }

        // IsNeedRun makes sure only one forced release is scheduled. If the child keeps holding
        // the cloth, it is let go 3 s after the wipe counts as finished.
        if (mIsFinished && IsNeedRun)
        {
            IsNeedRun = false;
            Schedule.scheduleOnce(gameObject, (float a) => { DelaySetPressFalse(sender); }, 3);
        }
        return false;
    }

    protected void DelaySetPressFalse(DragObject sender)
    {
        Debug.Log("DelaySetPressFalse  ============ ");
        sender.SetPressFalse();
        sender.GetComponent<BoxCollider>().enabled = false;
    }

    private bool OnDragTouchEnd(DragObject sender)
    {
        vailStarPs.Stop();
        mFingerTip.EnableTip = true;
        if (Common.IsPlaySoundEffect("P016:vail_rub")) {
            Common.StopSoundEffect("P016:vail_rub");
        }

        // Saves the canvas after every release so the next OnDragTouchBegin can restore it.
        mBubbleCanvas.SaveResultToTexture(ref mBubbleSaveTexture);
        mIsSaved = true;
        
        if (mIsFinished)
        {
            // A release after finishing cancels the pending forced release and turns off the
            // collider so the cloth cannot be picked up again.
            Schedule.stopAllSchedule(this.gameObject);
            sender.GetComponent<BoxCollider>().enabled = false;
            mFingerTip.EnableTip = false;
            // Clears the saved flag so the saved texture is not restored on a later touch.
            mIsSaved = false;
        }
        if (mBubbleCanvas.IsFinishDraw(SoapTMid * SoapFactor) && !mIsFinished)
        {
            sender.GetComponent<BoxCollider>().enabled = false;
            CreateGold(mBubbleCanvas.transform.localPosition);
            mBubbleCanvas.CanvasMaterial.SetTexture("_MainTex", mBubbleTargetTexture);
            mIsFinished = true;
            mFingerTip.EnableTip = false;
        }
        return false;
    }

    private bool OnDragTouchGoBack(DragObject sender)
    {
        // The cloth returns only after the wipe is finished. The flags reset before the exit
        // animation so a repeat call does not run GameEnd twice.
        if (mIsFinished)
        {
            mIsFinished = false;
            mIsSaved = false;
            IsNeedRun = true;
            sender.transform.DOLocalMoveY(mBottom.transform.localPosition.y - 200, 1).OnComplete(() => {
                vailStarPs.Stop();

                sender.gameObject.SetActive(false);
                starSofaPs.Stop();

                ChangeScreen(() =>
                {
                    GameEnd();
                });
            });
        }
		return false;
	}

    protected void GameEnd()
    {
        Common.PlaySoundEffect("P016:vo-girl-oh-wow-its-so-much-better-now-thank-you");
        Common.PlaySoundEffect("P016:baby_mama2");
        starFinalPs.Play();
        mBubble.SetActive(false);
        mPanda.SetActive(true);
        mPandaManager.PandaGameEnd();
        mGameEndEffect.SetActive(true);
        // Stars fall from the top anchor to 100 units above the bottom anchor.
        mGameEnd.StarDownEffect(mTop.transform.localPosition, mBottom.transform.localPosition + new Vector3(0, 100, 0), 1, true, null);
    }

    protected void CreateGold(Vector3 startPos)
    {
        // Every reward bursts 10 coins from the given local position into the coin manager.
        mGameEnd.CreateGold(mCoinManager, startPos, 10, null);
    }

    protected void FingerTipRandom()
    {
        if (mFingerTip.IsTipRunning || shitList.Count == 0)
        {
            return;
        }
        // The random index comes from the current list size, so only litter that has not been
        // grabbed can be picked.
        int random = WJUtils.RandomInt(shitList.Count);
        fingerTip.transform.position = shitList[random].transform.position; 
    }
}
