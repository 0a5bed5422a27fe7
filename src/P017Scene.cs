using UnityEngine;

using DG.Tweening;


using System.Collections.Generic;



public class P017Scene : PBaseScene

{

    GameObject                  mPandas;

    GameObject                  mPanda;

    GameObject                  mPandaFeelLeft;

    GameObject                  mPandaFeelRight;

    Vector3                     mPandaFeelLeftOriginPos;

    Vector3                     mPandaFeelRightOriginPos;

    P017PandaManager            mPandaManager;

    GameEndEffect               mGameEnd;



    GameObject                  mOthers;

    GameObject                  mTools;

    GameObject                  mRubbish;

    GameObject                  mSmallBG;

    GameObject                  mBigBG;

    GameObject                  mFloorDirty;

    Vector3                     mCleanerOriginPos;

    GameObject                  mCoinManager;



    XMCanvas                    mFloorDirtyCanvas;

    Texture2D                   mFloorDirtySaveTexture;

    bool                        isFinished = false;

    bool                        isSaved = false;



    GameObject                  mSofaDirty;

    XMCanvas                    mSofaDirtyCanvas;

    Texture2D                   mSofaDirtySaveTexture;



    Texture                     mTargetTexture;

    XMCanvas                    mPandaDirtyCanvas;

    Texture2D                   mPandaDirtySaveTexture;



    ParticleSystem              bottleShootPs;

    ParticleSystem              clickTrashPs;

    ParticleSystem              vailStarPs;

    ParticleSystem              starFinalPs;

    ParticleSystem              mDustCollectWindPs;

    ParticleSystem              mCleanerWind1Ps;

    ParticleSystem              mCleanerWind2Ps;

    GameObject                  fingerTip;

    FingerTip                   mFingerTip;



    List<GameObject>            rubbishList;                // 垃圾的清单

    List<GameObject>            circleTipsList;             // 光圈list



    [Header("FloorDirty判定条件")]

    public float                FloorDirtyTMid;

    public float                FloorDirtyFactor;



    [Header("SofaDirty判定条件")]

    public float                SofaDirtyTMid;

    public float                SofaDirtyFactor;



    [Header("Bubble判定条件")]

    public float                BubbleTMid;

    public float                BubbleFactor;



    [Header("WipeBubble判定条件")]

    public float                WipeBubbleTMid;

    public float                WipeBubbleFactor;



    [Header("PandaDirty判定条件")]

    public float                PandaDirtyTMid;

    public float                PandaDirtyFactor;



    bool                        IsNeedRun = true;



    protected override PageNumber GetPageNum()

    {

        return                      PageNumber.P017;

    }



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

		

	protected override void SuperDestroy ()

	{

        base.SuperDestroy (); 

	}

		

	protected override void OnFinishLoading ()

	{

        base.OnFinishLoading ();

	}

		

	protected void Initialize()

    {

        mSmallBG                    = WJUtils.FindGameObjectByName(mCenter, "bg_1");

        mBigBG                      = WJUtils.FindGameObjectByName(mCenter, "bg_2");

        mPandas                     = WJUtils.FindGameObjectByName(mCenter, "Pandas");

        mPanda                      = WJUtils.FindGameObjectByName(mPandas, "Panda");

        mPandaFeelLeft              = WJUtils.FindGameObjectByName(mBigBG, "PandaFeel");

        mPandaFeelRight             = WJUtils.FindGameObjectByName(mBigBG, "PandaFeel_right");

        mPandaFeelLeftOriginPos     = mPandaFeelLeft.transform.localPosition;

        mPandaFeelRightOriginPos    = mPandaFeelRight.transform.localPosition;

        mPandaManager               = mPanda.GetComponent<P017PandaManager>();

        mGameEnd                    = mGameEndEffect.GetComponent<GameEndEffect>();



        mOthers                     = WJUtils.FindGameObjectByName(mCenter, "Others");

        mTools                      = WJUtils.FindGameObjectByName(mCenter, "Tools");



        mFloorDirty                 = WJUtils.FindGameObjectByName(mOthers, "FloorDirty");

        mSofaDirty                  = WJUtils.FindGameObjectByName(mOthers, "SofaDirtyBig");

        mRubbish                    = WJUtils.FindGameObjectByName(mOthers, "Rubbish");

        mCoinManager                = WJUtils.FindGameObjectByName(mCenter, "CoinManager");



        foreach (Transform go in mOthers.transform)

        {

            go.gameObject.SetActive(false);

        }



        foreach (Transform tr in mTools.transform)

        {

            tr.gameObject.SetActive(false);

        }



        mSofaDirtyCanvas            = mSofaDirty.GetComponent<XMCanvas>();



        rubbishList = new List<GameObject>();

        foreach (Transform tr in mRubbish.transform)

        {

            rubbishList.Add(tr.gameObject);

        }



        circleTipsList = new List<GameObject>();

        foreach (Transform tr in WJUtils.FindGameObjectByName(mTools, "trash").transform)

        {

            circleTipsList.Add(tr.gameObject);

        }



        fingerTip                   = WJUtils.InstantiatePrefab("UI/Prefab/FingerTip", mCenter);           

        mFingerTip                  = fingerTip.GetComponent<FingerTip>();

        mFingerTip.EnableTip        = false; 

    }



    protected void InitParticles()

    {

        // The tool objects each have a child with their own name; particles are parented to that
        // inner child so they follow the tool when it is dragged.
        bottleShootPs               = Common.ShowParticles("Particles/p017/bottle_shoot", WJUtils.FindGameObjectByName(WJUtils.FindGameObjectByName(mTools, "bottle_clean"), "bottle_clean"));

        clickTrashPs                = Common.ShowParticles("Particles/p017/click_trash", mOthers);

        vailStarPs                  = Common.ShowParticles("Particles/p017/star_click_vail", WJUtils.FindGameObjectByName(WJUtils.FindGameObjectByName(mTools, "vail"), "vail"));

        starFinalPs                 = Common.ShowParticles("Particles/p017/star_final", mOthers);

        mDustCollectWindPs          = Common.ShowParticles("Particles/p017/wind_1", WJUtils.FindGameObjectByName(mTools, "cleaner01"));

        var cleanerWind2            = WJUtils.FindGameObjectByName(mTools, "cleaner02");



        // Both fields are looked up from the same "wind_2" child of cleaner02, so they refer to
        // the same particle system; the sofa step plays one and the panda step plays the other.
        mCleanerWind1Ps             = WJUtils.FindComponent<ParticleSystem> (WJUtils.FindGameObjectByName(cleanerWind2, cleanerWind2.name), "wind_2");

        mCleanerWind2Ps             = WJUtils.FindComponent<ParticleSystem>(WJUtils.FindGameObjectByName(cleanerWind2, cleanerWind2.name), "wind_2");

    }



    protected void GameStart()

    {

        Common.PlaySoundEffect("P017:baby_oho");

        Common.PlaySoundEffect("P017:vo-girl-eiyo-what-mess-throw-trash-away");



        mSmallBG.SetActive(true);

        mBigBG.SetActive(false);

        mPanda.SetActive(true);



        mPandaManager.PandaGameStart();



        // Local counter captured by every rubbish delegate below, so all pieces share one tally
        // for this scene run.
        int mRubbishDragCount = 0;

        mFloorDirty.SetActive(true);



        var mTrash                  = WJUtils.FindGameObjectByName(mTools, "trash");

        mTrash.SetActive(true);

        Vector3 mTrashPosition      = mTrash.transform.localPosition;

        // Starts the trash 100 units below the bottom anchor so the tween slides it up into its
        // authored position.
        mTrash.transform.localPosition = new Vector3(mTrashPosition.x, mBottom.transform.localPosition.y - 100f);

        mTrash.transform.DOLocalMoveY(mTrashPosition.y, 1f).SetEase(Ease.OutBack).OnComplete(delegate() {

            // The repeating hint and the circle tips start only after the trash has arrived, so
            // hints never point at a bin still off screen.
            InvokeRepeating("FingerTipRandom", 0f, 5f);

            mFingerTip.EnableTip    = true;

            CircleTipShow();

        });



        mRubbish.SetActive(true);

        foreach (Transform rubbish in mRubbish.transform)

        {

            DragObject dragRubbish = rubbish.gameObject.AddComponent<DragObject>();

            dragRubbish.OnTouchBegin += delegate(DragObject sender)

            {

                mFingerTip.EnableTip = false;

                // Removing on touch begin takes the piece out of the random hint pool as soon as
                // it is grabbed, even before it is thrown.
                rubbishList.Remove(rubbish.gameObject);

                Common.PlaySoundEffect("Common:button");

                clickTrashPs.transform.localPosition = rubbish.transform.localPosition;

                clickTrashPs.Play();

                return false;

            };



            dragRubbish.OnTouchEnd += delegate(DragObject sender)

            {

                dragRubbish.GetComponent<BoxCollider>().enabled = false;

                CreateGold(mTrash.transform.localPosition);

                mFingerTip.EnableTip = true;



                Debug.Log("circleTipsList.Count =============== " + circleTipsList.Count);

                // Always disables and removes the last circle tip, not the one matching this
                // rubbish, so the circles disappear in reverse child order regardless of which
                // piece was thrown.
                circleTipsList[circleTipsList.Count - 1].GetComponent<CircleTip>().EnableTip = false;

                circleTipsList.Remove(circleTipsList[circleTipsList.Count - 1]);



                clickTrashPs.Stop();

                // Rubbish names must contain at least one underscore; a name such as "cup_2"
                // yields the sound key "P017:cup_throw_2", and a name without '_' makes
                // strRubbish[1] throw.
                string[] strRubbish     = rubbish.name.Split(new char[] { '_' });

                string soundPath        = "P017:" + strRubbish[0] + "_throw_" + strRubbish[1];

                Common.PlaySoundEffect(soundPath);

                mRubbishDragCount++;

                // Compares against the number of rubbish children, so the trash only leaves after
                // every child has been dropped once; each collider is disabled on drop, which
                // keeps one piece from counting twice.
                if (mRubbishDragCount >= mRubbish.transform.childCount)

                {

                    mFingerTip.EnableTip = false;

                    mTrash.transform.DOLocalMoveY(mBottom.transform.localPosition.y - 200, 0.5f).OnComplete(delegate() {

                        mTrash.SetActive(false);



                        Invoke("DustCollectFloor", 0.5f);



                    });

                }

                rubbish.gameObject.SetActive(false);

                return true;

            };

        }

    }



    protected void DustCollectFloor()

    {

        Common.PlaySoundEffect("P017:vo-girl-dont-be-scared-lu-lets-vacuum-floor");

        Common.PlaySoundEffect("P017:machinewind");

        mPandaManager.PandaDustCollectFloor();



        var mDustCollect            = WJUtils.FindGameObjectByName(mTools, "cleaner01");

        mDustCollect.SetActive(true);

        Vector3 mDustCollectPosition = mDustCollect.transform.localPosition;

        mDustCollect.transform.localPosition = new Vector3(mLeft.transform.localPosition.x, mDustCollectPosition.y);

        mDustCollect.transform.DOLocalMoveX(mDustCollectPosition.x, 0.5f).OnComplete(delegate() {





            Debug.Log("mDustCollect ============== " + mDustCollect);

            Debug.Log("mFloorDirtyCanvas ============== " + mFloorDirtyCanvas);





            FingerTip.Generate(fingerTip, "HandMove", true, mDustCollect.transform.position, mFloorDirty.transform.position, 3f, false);

            mFingerTip.EnableTip    = true;

            mDustCollectWindPs.transform.localPosition = WJUtils.FindGameObjectByName(WJUtils.FindGameObjectByName(mDustCollect, mDustCollect.name), "ColliderPos").transform.localPosition;

            mDustCollectWindPs.Play();                                      //播放吹吸灰光特效



            DragObject mDragDustCollect = mDustCollect.AddComponent<DragObject>();

            mDragDustCollect.TouchEffectPositionBy = Vector3.zero;

            mFloorDirtyCanvas       = mFloorDirty.GetComponent<XMCanvas>();

            mFloorDirtyCanvas.SetDefaultCanvasMaterial();

            Texture mainTexture     = mFloorDirtyCanvas.CanvasMaterial.GetTexture("_MainTex");

            mFloorDirtySaveTexture  = new Texture2D(mainTexture.width, mainTexture.height, TextureFormat.ARGB32, false);

            mDragDustCollect.OnTouchBegin += OnDragDustCollectBegin;

            mDragDustCollect.OnMoving += OnDragDustCollectMoving;

            mDragDustCollect.OnTouchEnd += OnDragDustCollectEnd;

            mDragDustCollect.OnGoBack += OnDragDustCollectGoBack;

        });

    }



    protected bool OnDragDustCollectBegin(DragObject sender)

    {

        Common.PlaySoundEffect("Common:button");

        mFingerTip.EnableTip        = false;



        // Restores the partially cleaned texture saved at the end of the previous drag, so lifting
        // and retouching the tool does not bring the dirt back.
        if (isSaved == true)                                                //如果被保存过，则复原

        {

            mFloorDirtyCanvas.CanvasMaterial.SetTexture("_MainTex",mFloorDirtySaveTexture);

        }

            



        // The target texture is loaded before it is read back as _TargetTex, which is swapped in
        // as _MainTex when the area counts as clean.
        mFloorDirtyCanvas.SetTargetTexture("UI/SceneTexture/Clean");   // 设置目标， 用透明的遮盖脏东西

        mTargetTexture              = mFloorDirtyCanvas.CanvasMaterial.GetTexture("_TargetTex");

        mFloorDirtyCanvas.ClearDrawRender();



        return                      false;

    }



    protected bool OnDragDustCollectMoving(DragObject sender, Vector2 delta)

    {

        var mCollidePos             = WJUtils.FindGameObjectByName(WJUtils.FindGameObjectByName(sender.gameObject, sender.gameObject.name), "ColliderPos");

        Ray ray                     = UICamera.mainCamera.ScreenPointToRay(UICamera.mainCamera.WorldToScreenPoint(mCollidePos.transform.position));

        if (mFloorDirtyCanvas.DrawPoint(ray, Color.red, Vector2.one * 1.3f))

            if (!Common.IsPlaySoundEffect("P017:wind2"))

                Common.PlaySoundEffect("P017:wind2");



        // Completion while dragging uses the full threshold FloorDirtyTMid; on release the looser
        // threshold FloorDirtyTMid * FloorDirtyFactor applies, e.g. 0.8 * 0.9 = 0.72 of the area.
        if (mFloorDirtyCanvas.IsFinishDraw(FloorDirtyTMid))

        {

            // isFinished guards the coin burst and texture swap so they run once even though this
            // check repeats on every move event.
            if (!isFinished)

            {

                CreateGold(mFloorDirtyCanvas.transform.localPosition);

                isFinished          = true;

                mFloorDirtyCanvas.CanvasMaterial.SetTexture("_MainTex", mTargetTexture);

                Common.PlaySoundEffect("Effect:particle_coreect_1");

            }

        }



        // IsNeedRun lets only one 3-second release be scheduled per step; it is set back to true
        // in the go-back handler before the next step begins.
        if (isFinished && IsNeedRun)

        {

            IsNeedRun               = false;

            Schedule.scheduleOnce(gameObject, delegate(float obj)

            {

                DelaySetPressFalse(sender);

            }, 3f);

        }

        return                      false;

    }



    /// <summary>
    /// Forces the drag to end and disables the collider so a player still holding the tool after
    /// completion can no longer keep drawing.
    /// </summary>
    protected void DelaySetPressFalse(DragObject sender)

    {

        Debug.Log("DelaySetPressFalse  ============ ");

        sender.SetPressFalse();

        sender.GetComponent<BoxCollider>().enabled = false;

    }



    protected bool OnDragDustCollectEnd(DragObject sender)

    {

        mFingerTip.EnableTip        = true;



        if (Common.IsPlaySoundEffect("P017:wind2"))

            Common.StopSoundEffect("P017:wind2");



        // The canvas result is saved on every release and isSaved set, so the next touch begin can
        // restore it; when the step is already finished isSaved is cleared again below.
        mFloorDirtyCanvas.SaveResultToTexture(ref mFloorDirtySaveTexture);

        isSaved                     = true;



        // These two checks are kept separate and in this order: the first handles a step finished
        // while dragging, the second may finish it on release with the looser threshold.
        if (isFinished == true)

        {

            // Cancels the pending 3-second forced release, since the player already let go.
            Schedule.stopAllSchedule(gameObject);

            sender.GetComponent<BoxCollider>().enabled = false;

            mFingerTip.EnableTip    = false;

            isSaved                 = false;

        }



        if (isFinished == false)

        {

            if (mFloorDirtyCanvas.IsFinishDraw(FloorDirtyTMid * FloorDirtyFactor))

            {

                sender.GetComponent<BoxCollider>().enabled = false;

                CreateGold(mFloorDirtyCanvas.transform.localPosition);

                mFloorDirtyCanvas.CanvasMaterial.SetTexture("_MainTex", mTargetTexture);

                isFinished          = true;

                mFingerTip.EnableTip = false;

            }

        }

        return                      false;

    }



    protected bool OnDragDustCollectGoBack(DragObject sender)

    {

        // Go-back only advances the scene after the step is finished; before that the tool just
        // returns to its place.
        if (isFinished)

        {

            // All shared step flags are reset here because the same isFinished, isSaved and
            // IsNeedRun fields drive every following step.
            mFingerTip.EnableTip    = false;

            isFinished              = false;

            isSaved                 = false;

            IsNeedRun               = true;

            sender.transform.DOLocalMoveX(mLeft.transform.localPosition.x - 300, 0.5f).OnComplete(delegate() {

                mDustCollectWindPs.Stop();                                      // 关闭吸灰光的特

                Common.StopSoundEffect("P017:machinewind");

                ChangeScreen(DustCollectSofa);

            });

        }

        return                      false;

    }





    protected void DustCollectSofa()

    {

        Common.PlaySoundEffect("P017:machinewind");



        mFloorDirty.SetActive(false);

        WJUtils.FindGameObjectByName(mTools, "cleaner01").SetActive(false);



        mBigBG.SetActive(true);

        mSmallBG.SetActive(false);

        mPanda.SetActive(false);



        mSofaDirty.SetActive(true);

        // Hard-coded placement and scale for the sofa canvas on the big background.
        mSofaDirty.transform.localPosition = new Vector3(-55, 67, 0);

        mSofaDirty.transform.localScale = new Vector3(900, 500, 1);



        mPandaFeelLeft.SetActive(true);

        mPandaFeelLeft.transform.localPosition = new Vector3(mPandaFeelLeftOriginPos.x, mBottom.transform.localPosition.y);

        mPandaFeelLeft.transform.DOLocalMoveY(mPandaFeelLeftOriginPos.y, 0.5f).OnComplete(delegate() {

            Common.PlaySoundEffect("P017:baby_mama");

        });



        var mCleaner                = WJUtils.FindGameObjectByName(mTools, "cleaner02");

        mCleaner.SetActive(true);

        mCleanerOriginPos           = mCleaner.transform.localPosition;



        mSofaDirtyCanvas.SetDefaultCanvasMaterial();

        mSofaDirtyCanvas.SetOriginTexture("UI/SceneTexture/p017_clean_vacuum/sofa_dirty_04");



        // The cleaner drops in from 500 units above the top anchor to its original position, which
        // is stored first because the panda step reuses it.
        mCleaner.transform.localPosition = new Vector3(mCleanerOriginPos.x, mTop.transform.localPosition.y + 500);

        mCleaner.transform.DOLocalMoveY(mCleanerOriginPos.y, 0.5f).OnComplete(delegate() {

            FingerTip.Generate(fingerTip, "HandMove", true, mCleaner.transform.position, mSofaDirtyCanvas.transform.position, 3f, false);

            mFingerTip.EnableTip    = true;

            mCleanerWind1Ps.Play();



            DragObject mDragCleaner = mCleaner.AddComponent<DragObject>();

            mDragCleaner.TouchEffectPositionBy = Vector3.zero;

            Texture mainTexture     = mSofaDirtyCanvas.CanvasMaterial.GetTexture("_MainTex");

            mSofaDirtySaveTexture   = new Texture2D(mainTexture.width, mainTexture.height, TextureFormat.ARGB32, false);

            mDragCleaner.OnTouchBegin += OnDragCleanerBegin;

            mDragCleaner.OnMoving += OnDragCleanerMoving;

            mDragCleaner.OnTouchEnd += OnDragCleanerEnd;

            mDragCleaner.OnGoBack += OnDragCleanerGoBack;

        });

    }



    protected bool OnDragCleanerBegin(DragObject sender)

    {

        Common.PlaySoundEffect("Common:button");

        mFingerTip.EnableTip         = false;



        if (isSaved == true)

        {

            mSofaDirtyCanvas.CanvasMaterial.SetTexture("_MainTex", mSofaDirtySaveTexture);

        }

           



        mSofaDirtyCanvas.SetTargetTexture("UI/SceneTexture/Clean");        // 设置目标， 用透明的遮盖脏东西

        mTargetTexture              = mSofaDirtyCanvas.CanvasMaterial.GetTexture("_TargetTex");

        mSofaDirtyCanvas.ClearDrawRender();



        return false;

    }



    protected bool OnDragCleanerMoving(DragObject sender, Vector2 delta)

    {

        var mCleanerPos             = WJUtils.FindGameObjectByName(WJUtils.FindGameObjectByName(sender.gameObject, sender.gameObject.name), "ColliderPos");

        Ray ray                     = UICamera.mainCamera.ScreenPointToRay(UICamera.mainCamera.WorldToScreenPoint(mCleanerPos.transform.position));

        if (mSofaDirtyCanvas.DrawPoint(ray, Color.red, Vector2.one * 1.3f))

            if (!Common.IsPlaySoundEffect("P017:wind2"))

                Common.PlaySoundEffect("P017:wind2");



        if (mSofaDirtyCanvas.IsFinishDraw(SofaDirtyTMid))

        {

            if (!isFinished)

            {

                isFinished          = true;

                CreateGold(mSofaDirtyCanvas.transform.localPosition);

                mSofaDirtyCanvas.CanvasMaterial.SetTexture("_MainTex", mTargetTexture);

                Common.PlaySoundEffect("Effect:particle_coreect_1");

            }

        }



        if (isFinished && IsNeedRun)

        {

            IsNeedRun               = false;

            Schedule.scheduleOnce(gameObject, delegate(float obj)

            {

                DelaySetPressFalse(sender);

            }, 3f);

        }

        return false;

    }



    protected bool OnDragCleanerEnd(DragObject sender)

    {

        mFingerTip.EnableTip        = true;



        if (Common.IsPlaySoundEffect("P017:wind2"))

            Common.StopSoundEffect("P017:wind2");



        mSofaDirtyCanvas.SaveResultToTexture(ref mSofaDirtySaveTexture);

        isSaved                     = true;



        if (isFinished == true)

        {

            Schedule.stopAllSchedule(gameObject);

            sender.GetComponent<BoxCollider>().enabled = false;

            mFingerTip.EnableTip    = false;

            isSaved                 = false;

        }



        if (isFinished == false)

        {

            if (mSofaDirtyCanvas.IsFinishDraw(SofaDirtyTMid * SofaDirtyFactor))

            {

                sender.GetComponent<BoxCollider>().enabled = false;

                CreateGold(mSofaDirtyCanvas.transform.localPosition);

                mSofaDirtyCanvas.CanvasMaterial.SetTexture("_MainTex", mTargetTexture);

                isFinished          = true;

            }

        }



        return false;

    }



    protected bool OnDragCleanerGoBack(DragObject sender)

    {

        if (isFinished)

        {

            mFingerTip.EnableTip    = false;

            isFinished              = false;

            isSaved                 = false;

            IsNeedRun               = true;



            sender.transform.DOLocalMoveX(mRight.transform.localPosition.x + 300, 0.5f).OnComplete(delegate() {

                mCleanerWind1Ps.Stop();

                // The DragObject is removed so that cleaner02 can get a fresh one with the panda
                // handlers when it is reused.
                Destroy(sender.gameObject.GetComponent<DragObject>());



                mPandaFeelLeft.transform.DOLocalMoveY(mBottom.transform.localPosition.y, 0.5f).OnComplete(delegate() {

                    mPandaFeelLeft.SetActive(false);

                });



                sender.gameObject.SetActive(false);

                Common.StopSoundEffect("P017:machinewind");



                Invoke("PaintBubble", 0.5f);

            });

        }

        return false;

    }



    protected void PaintBubble()

    {

        Common.PlaySoundEffect("P017:vo-girl-great-now-lets-get-rid-of-these-spots");

        // Clears the vacuum result before the origin texture is replaced for the spray step.
        mSofaDirtyCanvas.Clear();



        mPandaFeelRight.SetActive(true);

        mPandaFeelRight.transform.localPosition = new Vector3(mPandaFeelRightOriginPos.x, mBottom.transform.localPosition.y, 0);

        mPandaFeelRight.transform.DOLocalMoveY(mPandaFeelRightOriginPos.y, 0.5f);



        var mBottleClean            = WJUtils.FindGameObjectByName(mTools, "bottle_clean");

        mBottleClean.SetActive(true);



        mSofaDirtyCanvas.SetOriginTexture("UI/SceneTexture/Clean");



        Vector3 mBottleCleanPosition = mBottleClean.transform.localPosition;

        mBottleClean.transform.localPosition = new Vector3(mRight.transform.localPosition.x, mBottleCleanPosition.y);

        mBottleClean.transform.DOLocalMoveX(mBottleCleanPosition.x, 0.5f).OnComplete(delegate() {

            FingerTip.Generate(fingerTip, "HandMove", true, mBottleClean.transform.position, mSofaDirtyCanvas.transform.position, 3f, false);

            mFingerTip.EnableTip    = true;

            // Fixed rotation that aims the spray particles from the bottle nozzle.
            bottleShootPs.transform.localEulerAngles = new Vector3(23, -90, 0);

            bottleShootPs.transform.localPosition = WJUtils.FindGameObjectByName(WJUtils.FindGameObjectByName(mBottleClean, mBottleClean.name), "ColliderPos").transform.localPosition;



            DragObject mDragBottleClean = mBottleClean.AddComponent<DragObject>();

            mDragBottleClean.TouchEffectPositionBy = Vector3.zero;

            mSofaDirtyCanvas.SetDefaultCanvasMaterial();

            // A fresh save texture is made for every sofa step, since each step uses a different
            // origin texture on the same canvas.
            mSofaDirtySaveTexture   = null;

            Texture mainTexture     = mSofaDirtyCanvas.CanvasMaterial.GetTexture("_MainTex");

            mSofaDirtySaveTexture   = new Texture2D(mainTexture.width, mainTexture.height, TextureFormat.ARGB32, false);

            mDragBottleClean.OnTouchBegin += OnDragBottleCleanBegin;

            mDragBottleClean.OnMoving += OnDragBottleCleanMoving;

            mDragBottleClean.OnTouchEnd += OnDragBottleCleanEnd;

            mDragBottleClean.OnGoBack += OnDragBottleCleanGoBack;

        });

    }



    protected bool OnDragBottleCleanBegin(DragObject sender)

    {

        Common.PlaySoundEffect("Common:button");

        mFingerTip.EnableTip = false;

        bottleShootPs.Play();



        if (isSaved == true)

        {

            mSofaDirtyCanvas.CanvasMaterial.SetTexture("_MainTex", mSofaDirtySaveTexture);

        }



        mSofaDirtyCanvas.SetTargetTexture("UI/SceneTexture/p017_clean_vacuum/sofa_bubble_white");

        mTargetTexture              = mSofaDirtyCanvas.CanvasMaterial.GetTexture("_TargetTex");

        mSofaDirtyCanvas.ClearDrawRender();



        return false;

    }



    protected bool OnDragBottleCleanMoving(DragObject sender, Vector2 delta)

    {

        var mCollidePos             = WJUtils.FindGameObjectByName(WJUtils.FindGameObjectByName(sender.gameObject, sender.gameObject.name), "ColliderPos");

        Ray ray                     = UICamera.mainCamera.ScreenPointToRay(UICamera.mainCamera.WorldToScreenPoint(mCollidePos.transform.position));

        if (mSofaDirtyCanvas.DrawPoint(ray, Color.red, Vector2.one * 1.3f))

            if (!Common.IsPlaySoundEffect("P017:water_spray"))

                Common.PlaySoundEffect("P017:water_spray");



        if (mSofaDirtyCanvas.IsFinishDraw(BubbleTMid))

        {

            if (!isFinished)

            {

                isFinished          = true;

                CreateGold(mSofaDirtyCanvas.transform.localPosition);

                mSofaDirtyCanvas.CanvasMaterial.SetTexture("_MainTex", mTargetTexture);

                Common.PlaySoundEffect("Effect:particle_coreect_1");

            }

        }



        if (isFinished && IsNeedRun)

        {

            IsNeedRun               = false;

            Schedule.scheduleOnce(gameObject, delegate (float obj)

            {

                DelaySetPressFalse(sender);

            }, 3f);

        }

        return false;

    }



    protected bool OnDragBottleCleanEnd(DragObject sender)

    {

        mFingerTip.EnableTip        = true;

        bottleShootPs.Stop();



        if (Common.IsPlaySoundEffect("P017:water_spray"))

            Common.StopSoundEffect("P017:water_spray");



        mSofaDirtyCanvas.SaveResultToTexture(ref mSofaDirtySaveTexture);

        isSaved                     = true;



        if (isFinished == true)

        {

            Schedule.stopAllSchedule(gameObject);

            sender.GetComponent<BoxCollider>().enabled = false;

            mFingerTip.EnableTip    = false;

            isSaved                 = false;

        }



        if (isFinished == false)

        {

            if (mSofaDirtyCanvas.IsFinishDraw(BubbleTMid * BubbleFactor))

            {

                sender.GetComponent<BoxCollider>().enabled = false;

                CreateGold(mSofaDirtyCanvas.transform.localPosition);

                mSofaDirtyCanvas.CanvasMaterial.SetTexture("_MainTex", mTargetTexture);

                isFinished          = true;

            }

        }

        return false;

    }



    protected bool OnDragBottleCleanGoBack(DragObject sender)

    {

        if (isFinished)

        {

            mFingerTip.EnableTip    = false;

            isSaved                 = false;

            isFinished              = false;

            IsNeedRun               = true;



            // The bottle leaves downward, 150 units below the bottom anchor, unlike the other
            // tools, which leave sideways.
            sender.transform.DOLocalMoveY(mBottom.transform.localPosition.y - 150, 0.5f).OnComplete(delegate() {

                sender.gameObject.SetActive(false);

                mPandaFeelRight.transform.DOLocalMoveY(mBottom.transform.localPosition.y, 0.5f).OnComplete(delegate() {

                    mPandaFeelRight.SetActive(false);

                });



                Invoke("WipeBubble", 0.5f);

            });

        }

        return false;

    }



    protected void WipeBubble()

    {

        mSofaDirtyCanvas.Clear();

        WJUtils.FindGameObjectByName(mTools, "bottle_clean").SetActive(false);

        FadeOut(WJUtils.FindGameObjectByName(mBigBG, "sofa_dirty_big_back"), 1, 0.5f, null);

        mSofaDirtyCanvas.SetOriginTexture("UI/SceneTexture/p017_clean_vacuum/sofa_bubble_white");



        mPandaFeelLeft.SetActive(true);

        mPandaFeelLeft.transform.localPosition = new Vector3(mPandaFeelLeftOriginPos.x, mBottom.transform.localPosition.y, 0);

        mPandaFeelLeft.transform.DOLocalMoveY(mPandaFeelLeftOriginPos.y, 0.5f);



        var mVail                   = WJUtils.FindGameObjectByName(mTools, "vail");

        mVail.SetActive(true);

        Vector3 mVailPosition       = mVail.transform.localPosition;

        mVail.transform.localPosition = new Vector3(mRight.transform.localPosition.x, mVailPosition.y);

        mVail.transform.DOLocalMoveX(mVailPosition.x, 0.5f).OnComplete(delegate() {

            FingerTip.Generate(fingerTip, "HandMove", true, mVail.transform.position, mSofaDirtyCanvas.transform.position, 3f, false);

            mFingerTip.EnableTip    = true;



            DragObject mDragVail    = mVail.AddComponent<DragObject>();

            mDragVail.TouchEffectPositionBy = Vector3.zero;

            mSofaDirtySaveTexture   = null;

            Texture mainTexture     = mSofaDirtyCanvas.CanvasMaterial.GetTexture("_MainTex");

            mSofaDirtySaveTexture   = new Texture2D(mainTexture.width, mainTexture.height, TextureFormat.ARGB32, false);

            mDragVail.OnTouchBegin  += OnDragVailBegin;

            mDragVail.OnMoving      += OnDragVailMoving;

            mDragVail.OnTouchEnd    += OnDragVailEnd;

            mDragVail.OnGoBack      += OnDragVailGoBack;

        });

    }



    protected bool OnDragVailBegin(DragObject sender)

    {

        Common.PlaySoundEffect("Common:button");

        mFingerTip.EnableTip        = false;



        if (isSaved == true)

        {

            mSofaDirtyCanvas.CanvasMaterial.SetTexture("_MainTex", mSofaDirtySaveTexture);

        }



        mSofaDirtyCanvas.SetTargetTexture("UI/SceneTexture/Clean");        // 设置目标， 用透明的遮盖脏东西

        mTargetTexture              = mSofaDirtyCanvas.CanvasMaterial.GetTexture("_TargetTex");

        mSofaDirtyCanvas.ClearDrawRender();



        return false;

    }



    protected bool OnDragVailMoving(DragObject sender, Vector2 delta)

    {

        var mCollidePos             = WJUtils.FindGameObjectByName(WJUtils.FindGameObjectByName(sender.gameObject, sender.gameObject.name), "ColliderPos");

        Ray ray                     = UICamera.mainCamera.ScreenPointToRay(UICamera.mainCamera.WorldToScreenPoint(mCollidePos.transform.position));

        if (mSofaDirtyCanvas.DrawPoint(ray, Color.red, Vector2.one * 1.3f))

        {

            if (!vailStarPs.isPlaying)

            {

                vailStarPs.Play();                                               // 播放手套搓洗特效

            }

            if (!Common.IsPlaySoundEffect("P017:vail_rub"))

            {

                Common.PlaySoundEffect("P017:vail_rub");

            }

        }



        if (mSofaDirtyCanvas.IsFinishDraw(WipeBubbleTMid))

        {

            if (!isFinished)

            {

                isFinished          = true;

                mSofaDirtyCanvas.CanvasMaterial.SetTexture("_MainTex", mTargetTexture);

                CreateGold(mSofaDirtyCanvas.transform.localPosition);

                Common.PlaySoundEffect("Effect:particle_coreect_1");

            }

        }



        if (isFinished && IsNeedRun)

        {

            IsNeedRun               = false;

            Schedule.scheduleOnce(gameObject, delegate(float obj) {

                DelaySetPressFalse(sender);

            }, 3f);

        }

        return false;

    }



    protected bool OnDragVailEnd(DragObject sender)

    {

        mFingerTip.EnableTip        = true;

        vailStarPs.Stop();



        if (Common.IsPlaySoundEffect("P017:vail_rub"))

            Common.StopSoundEffect("P017:vail_rub");



        mSofaDirtyCanvas.SaveResultToTexture(ref mSofaDirtySaveTexture);

        isSaved                     = true;



        if (isFinished == true)

        {

            Schedule.stopAllSchedule(gameObject);

            sender.GetComponent<BoxCollider>().enabled = false;

            mFingerTip.EnableTip    = false;

            isSaved                 = false;

        }



        if (isFinished == false)

        {

            if (mSofaDirtyCanvas.IsFinishDraw(WipeBubbleTMid * WipeBubbleFactor))

            {

                sender.GetComponent<BoxCollider>().enabled = false;

                CreateGold(mSofaDirtyCanvas.transform.localPosition);

                mSofaDirtyCanvas.CanvasMaterial.SetTexture("_MainTex", mTargetTexture);

                isFinished          = true;

            }

        }

        return false;

    }



    protected bool OnDragVailGoBack(DragObject sender)

    {

        if (isFinished)

        {

            mFingerTip.EnableTip    = false;

            isFinished              = false;

            isSaved                 = false;

            IsNeedRun               = true;



            sender.transform.DOLocalMoveX(mRight.transform.localPosition.x + 150, 0.5f).OnComplete(delegate() {

                sender.gameObject.SetActive(false);

                mSofaDirty.SetActive(false);



                mPandaFeelLeft.transform.DOLocalMoveY(mBottom.transform.localPosition.y, 0.5f).OnComplete(delegate() {

                    mPandaFeelLeft.SetActive(false);

                });



                ChangeScreen(WipePandaDirty);

            });



            // Runs at once, before the exit tween completes, while the sofa object is hidden
            // inside the tween callback.
            mSofaDirtyCanvas.Clear();

        }

        return false;

    }



    protected void WipePandaDirty()

    {

        Common.PlaySoundEffect("P017:baby_yiyiyaya");

        Common.PlaySoundEffect("P017:vo-girl-you-are-so-dusty-lu");

        Common.PlaySoundEffect("P017:machinewind");



        mPanda.SetActive(true);

        var PandaInBigSofaPos       = WJUtils.FindGameObjectByName(mPandas, "Panda_pos_InBigSofa");

        mPanda.transform.localScale = PandaInBigSofaPos.transform.localScale;

        mPanda.transform.localPosition = PandaInBigSofaPos.transform.localPosition;

        mPandaManager.PandaDity();



        GameObject mPandaDirty      = WJUtils.FindGameObjectByName(mOthers, "PandaDirty");

        mPandaDirty.SetActive(true);

        mPandaDirtyCanvas           = mPandaDirty.GetComponent<XMCanvas>();



        var mCleaner                = WJUtils.FindGameObjectByName(mTools, "cleaner02");

        mCleaner.SetActive(true);

        // The cleaner enters from the top anchor and moves back to the position saved in
        // DustCollectSofa, so DustCollectSofa must have run first.
        mCleaner.transform.localPosition = new Vector3(mCleanerOriginPos.x, mTop.transform.localPosition.y);

        mCleaner.transform.DOLocalMove(mCleanerOriginPos, 0.5f).OnComplete(delegate() {

            FingerTip.Generate(fingerTip, "HandMove", true, mCleaner.transform.position, mPandaDirtyCanvas.transform.position, 3f, false);

            mFingerTip.EnableTip    = true;

            mCleanerWind2Ps.Play();

            Debug.Log("mCleaner.transform.DOLocalMove");

            // cleaner02 already had its DragObject destroyed in the sofa step; this check covers a
            // component still present, and the collider is re-enabled because completion of the
            // sofa step disabled it.
            if (mCleaner.GetComponent<DragObject>() != null)

            {

                Destroy(mCleaner.GetComponent<DragObject>());

            }

            mCleaner.GetComponent<BoxCollider>().enabled = true;



                var dragCleaner     = mCleaner.AddComponent<DragObject>();

            dragCleaner.TouchEffectPositionBy = Vector3.zero;

            mPandaDirtyCanvas.SetDefaultCanvasMaterial();

            Texture mainTexture     = mPandaDirtyCanvas.CanvasMaterial.GetTexture("_MainTex");

            Debug.Log("mainTexture" + mainTexture.name);

            mPandaDirtySaveTexture  = new Texture2D(mainTexture.width, mainTexture.height, TextureFormat.ARGB32, false);

            Debug.Log("dragCleaner =========1");

            dragCleaner.OnTouchBegin += OnPandaDirtyBegin;

            dragCleaner.OnMoving    += OnPandaDirtyMoving;

            dragCleaner.OnTouchEnd  += OnPandaDirtyEnd;

            dragCleaner.OnGoBack    += OnPandaDirtyGoBack;

            Debug.Log("dragCleaner ========= 2 ");

        });

    }



    protected bool OnPandaDirtyBegin(DragObject sender)

    {

        mFingerTip.EnableTip        = false;

        if (isSaved == true)

        {

            mPandaDirtyCanvas.CanvasMaterial.SetTexture("_MainTex", mPandaDirtySaveTexture);

        }



        Debug.Log("OnPandaDirtyBegin");

        mPandaDirtyCanvas.SetTargetTexture("UI/SceneTexture/Clean");       // 设置目标， 用透明的遮盖脏东西

        mTargetTexture              = mPandaDirtyCanvas.CanvasMaterial.GetTexture("_TargetTex");

        mPandaDirtyCanvas.ClearDrawRender();



        return                      false;

    }



    protected bool OnPandaDirtyMoving(DragObject sender, Vector2 delta)

    {

        var mCollidePos             = WJUtils.FindGameObjectByName(WJUtils.FindGameObjectByName(sender.gameObject, sender.gameObject.name), "ColliderPos");

        Ray ray                     = UICamera.mainCamera.ScreenPointToRay(UICamera.mainCamera.WorldToScreenPoint(mCollidePos.transform.position));

        // The panda uses a larger brush, 1.8 instead of 1.3, so each move clears more area.
        if (mPandaDirtyCanvas.DrawPoint(ray, Color.red, Vector2.one * 1.8f))

            if (!Common.IsPlaySoundEffect("P017:wind2"))

                Common.PlaySoundEffect("P017:wind2");



        if (mPandaDirtyCanvas.IsFinishDraw(PandaDirtyTMid))

        {

            if (!isFinished)

            {

                isFinished          = true;

                CreateGold(mPandaDirtyCanvas.transform.localPosition);

                mPandaDirtyCanvas.CanvasMaterial.SetTexture("_MainTex", mTargetTexture);

                Common.PlaySoundEffect("Effect:particle_coreect_1");

            }

        }



        if (isFinished && IsNeedRun)

        {

            IsNeedRun               = false;

            Schedule.scheduleOnce(gameObject, delegate(float obj)

            {

                DelaySetPressFalse(sender);

            }, 3f);

        }

        return false;

    }



    protected bool OnPandaDirtyEnd(DragObject sender)

    {

        mFingerTip.EnableTip        = true;



        if (Common.IsPlaySoundEffect("P017:wind2"))

            Common.StopSoundEffect("P017:wind2");



        mPandaDirtyCanvas.SaveResultToTexture(ref mPandaDirtySaveTexture);

        isSaved                     = true;



        if (isFinished == true)

        {

            Schedule.stopAllSchedule(gameObject);

            sender.GetComponent<BoxCollider>().enabled = false;

            mFingerTip.EnableTip    = false;

            isSaved                 = false;

        }



        if (isFinished == false)

        {

            if (mPandaDirtyCanvas.IsFinishDraw(PandaDirtyTMid * PandaDirtyFactor))

            {

                sender.GetComponent<BoxCollider>().enabled = false;

                CreateGold(mPandaDirtyCanvas.transform.localPosition);

                mPandaDirtyCanvas.CanvasMaterial.SetTexture("_MainTex", mTargetTexture);

                isFinished          = true;

            }

        }

        return                      false;

    }



    protected bool OnPandaDirtyGoBack(DragObject sender)

    {

        if (isFinished)

        {

            mFingerTip.EnableTip    = false;

            isFinished              = false;

            isSaved                 = false;

            IsNeedRun               = true;

            sender.transform.DOLocalMoveX(mRight.transform.localPosition.x + 300, 0.5f).OnComplete(delegate() {

                sender.gameObject.SetActive(false);

                var mPandaDirty     = WJUtils.FindGameObjectByName(mOthers, "PandaDirty");

                mPandaDirty.SetActive(false);



                mPandaManager.PandaClean();

                Common.StopSoundEffect("P017:machinewind");

                Invoke("DelayGameEnd", 0.5f);

            });

        }

        return false;

    }



    protected void DelayGameEnd()

    {

        ChangeScreen(GameEnd);

    }



    protected void GameEnd()

    {

        starFinalPs.Play();

        Common.PlaySoundEffect("P017:baby_ha");

        Common.PlaySoundEffect("P017:vo-girl-you-did-good-job-thank-you");



        var PandaOriginPos          = WJUtils.FindGameObjectByName(mPandas, "PandaOriginPos");

        mPanda.transform.localScale = PandaOriginPos.transform.localScale;

        mPanda.transform.localPosition = PandaOriginPos.transform.localPosition;

        mPandaManager.PandaGameEnd();



        // Hides the dirty sofa on the small background so the final view shows the room clean.
        WJUtils.FindGameObjectByName(mSmallBG, "sofa_dirty").SetActive(false);

        mBigBG.SetActive(false);

        mSmallBG.SetActive(true);



        mGameEndEffect.SetActive(true);

        // Stars fall from the top anchor to 100 units above the bottom anchor over one second.
        mGameEnd.StarDownEffect(mTop.transform.localPosition, mBottom.transform.localPosition + new Vector3(0, 100, 0f), 1f, true);

    }



    protected void CreateGold(Vector3 startPos)

    {

        // Every completed step and every thrown piece of rubbish spawns 10 coins from the given
        // local position.
        mGameEnd.CreateGold(mCoinManager, startPos, 10);

    }



    protected void CircleTipShow()

    {

        // Nothing to show once every circle has been removed.
        if (circleTipsList.Count == 0)

            return;



        for (int i = 0; i < circleTipsList.Count; i++)

        {

            circleTipsList[i].GetComponent<CircleTip>().EnableTip = true;

        }

    }



    protected void FingerTipRandom()

    {

        // Skips while a hint is already animating or once every piece of rubbish has been picked
        // up, so InvokeRepeating can keep firing every 5 seconds without stacking hints or
        // indexing an empty list.
        if (mFingerTip.IsTipRunning || rubbishList.Count == 0)

            return;



        // Picks a random index below rubbishList.Count; the early return above guarantees the
        // count is at least one here.
        int count = WJUtils.RandomInt(rubbishList.Count);



        Vector3 rubbishPos = rubbishList[count].transform.position;



        // The target circle is taken from circleTipsList at the index picked from rubbishList, so
        // both lists must shrink in step; each throw removes one entry from each, which keeps
        // their counts equal while rubbish remains.
        FingerTip.Generate(fingerTip, null, true, rubbishPos, circleTipsList[count].transform.position, 3f, false);

    }

}
