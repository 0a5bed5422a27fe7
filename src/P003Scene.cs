using System;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

/// <summary>
/// P003Scene
/// </summary>
public class P003Scene : PBaseScene {

    GameEndEffect mGameEnd;

    GameObject mPanda;
    P003PandaManager mPandaManager;
    GameObject mOthers;
    GameObject mTools;
    GameObject mColorBox;
    GameObject mHairs;
    GameObject mColliderManager;
    GameObject nozzle;
    Vector3 nozzleOriginPos;
    GameObject dryer;
    GameObject mScissors;
    GameObject mHeadSoap;
    GameObject mNozzleSoap;
    GameObject mColorIcon;

    UIButton mCancleButton;
    UIButton mNextButton;

    UIButton mCancleButtonSmall;
    UIButton mNextButtonSmall;

    GameObject mCoinManager;
    [Header ("Nozzle移动距离，时间")]
    public float NozzleMoveDelta;
    public int NozzleMoveTimes;

    [Header ("Dryer移动距离，时间")]
    public float DryerMoveDelta;
    public int DryerMoveTimes;

    private int collisionCount;

    public delegate void ToolsCallBack ();

    private XMCanvas mHeadSoapCanvas;
    private Texture mTargetTexture;
    Texture2D mHeadSoapSaveTexture;

    private XMCanvas mNozzleSoapCanvas;
    Texture2D mNozzleSaveTexture;
    private bool mIsSaved = false;
    private bool IsSaved;

    [Header ("Nozzle涂抹完成判定条件")]
    public float NozzleTMid;

    public float NozzleFactor;

    private bool mIsFinish = false;
    private bool mIsSoap = false;
    private bool IsNeedRun = true;

    private bool isDragFinger = false;

    private RaycastHit lastHitInfo;

    private List<Misc.PolygonPointSet> mPolygonPointSet;

    private Vector2 startCutPos = Vector2.zero;
    private Vector2 endCutPos = Vector2.zero;

    GameObject hairTotal;

    GameObject mHairPos;

    GameObject mHairOff;

    private Color mBrushColor;

    [Header ("调色板的颜色，第一个随机的颜色，我在代码中控制  这是对应的按钮名字的颜色")]
    public Color color01 = new Color (0, 172.0f / 255, 254.0f / 255);

    public Color color02 = new Color (0, 105.0f / 255, 220.0f / 255);
    public Color color03 = new Color (1.0f / 255, 254.0f / 255, 90.0f / 255);
    public Color color04 = new Color (4.0f / 255, 132.0f / 255, 42.0f / 255);
    public Color color05 = new Color (252.0f / 255, 230.0f / 255, 2.0f / 255);
    public Color color06 = new Color (1.0f, 156.0f / 255, 18.0f / 255);
    public Color color07 = new Color (247.0f / 255, 58.0f / 255, 47.0f / 255);
    public Color color08 = new Color (1.0f, 118.0f / 255, 212.0f / 255);
    public Color color09 = new Color (223.0f / 255, 15.0f / 255, 100.0f / 255);

    ParticleSystem bubbleBluePs;

    ParticleSystem bubblePinkPs;

    ParticleSystem bubblePurplePs;
    ParticleSystem bubbleYellowPs;

    ParticleSystem hairShaverPs;
    ParticleSystem shootWaterPs;

    ParticleSystem starCombPs;

    ParticleSystem waterNozzlePs;

    ParticleSystem windDryerPs;

    //手指
    GameObject fingerTip;

    FingerTip mFingerTip;

    protected override void SuperAwake () {
        base.SuperAwake ();
        Initialize ();
        InitParticles ();
    }

    protected override void SuperStart () {
        base.SuperStart ();
        GameStart ();
        HideAds ();
    }

    /// <summary>
    /// Drawing is unhooked here because HairColor subscribes it to the static UICamera.onDrag.
    /// </summary>
    protected override void SuperDestroy () {
        base.SuperDestroy ();
        UICamera.onDrag -= OnDragColorMoving;
        UICamera.onDragEnd -= OnDragColorEnd;
    }

    protected override PageNumber GetPageNum () {
        return PageNumber.P003;
    }

    /// <summary>
    /// Everything is looked up by name under the NGUI anchors. Tools, others and bottom buttons all
    /// start hidden and each step shows what it needs.
    /// </summary>
    protected void Initialize () {
        mGameEnd = mGameEndEffect.GetComponent<GameEndEffect> ();
        mPanda = WJUtils.FindGameObjectByName (mCenter, "Panda");
        mPandaManager = mPanda.GetComponent<P003PandaManager> ();
        mOthers = WJUtils.FindGameObjectByName (mCenter, "Others");
        mTools = WJUtils.FindGameObjectByName (mCenter, "Tools");
        mCoinManager = WJUtils.FindGameObjectByName (mCenter, "CoinManager");
        mColorBox = WJUtils.FindGameObjectByName (mRight, "ColorBox");
        mHairs = WJUtils.FindGameObjectByName (WJUtils.FindGameObjectByName (mPanda, "Head"), "Hair");
        mColliderManager = WJUtils.FindGameObjectByName (mPanda, "ColliderManager");
        mHeadSoap = WJUtils.FindGameObjectByName (mOthers, "HeadSoap");
        mNozzleSoap = WJUtils.FindGameObjectByName (mOthers, "NozzleSoap");
        nozzle = WJUtils.FindGameObjectByName (mTools, "nozzle");
        nozzleOriginPos = nozzle.transform.localPosition;
        dryer = WJUtils.FindGameObjectByName (mTools, "dryer");
        mScissors = WJUtils.FindGameObjectByName (mTools, "scissor");

        hairTotal = WJUtils.FindGameObjectByName (mPanda, "HairTotal");
        mHairPos = WJUtils.FindGameObjectByName (mPanda, "HairPos");
        mHairOff = WJUtils.FindGameObjectByName (mCenter, "HairOff");

        foreach (Transform child in mOthers.transform) {
            child.gameObject.SetActive (false);
        }

        foreach (Transform child in mTools.transform) {
            child.gameObject.SetActive (false);
        }

        GameObject mLeftButtons = WJUtils.FindGameObjectByName (mBottomLeft, "Panel");
        GameObject mRightButtons = WJUtils.FindGameObjectByName (mBottomRight, "Panel");
        foreach (Transform childLeft in mLeftButtons.transform) {
            childLeft.gameObject.SetActive (false);
        }
        foreach (Transform childRight in mRightButtons.transform) {
            childRight.gameObject.SetActive (false);
        }
        mNextButton = WJUtils.FindGameObjectByName (mRightButtons, "NextButton").GetComponent<UIButton> ();
        mCancleButton = WJUtils.FindGameObjectByName (mLeftButtons, "button_cancel").GetComponent<UIButton> ();
        mNextButtonSmall = WJUtils.FindGameObjectByName (mRightButtons, "NextButton_small").GetComponent<UIButton> ();
        mCancleButtonSmall = WJUtils.FindGameObjectByName (mLeftButtons, "button_cancel_small").GetComponent<UIButton> ();
        mColorIcon = WJUtils.FindGameObjectByName (mLeftButtons, "button_color_icon");

        mHeadSoapCanvas = mHeadSoap.GetComponent<XMCanvas> ();
        mNozzleSoapCanvas = mNozzleSoap.GetComponent<XMCanvas> ();

        // Palette buttons are children 1 to 10 of the colour box. Child 0 gets no handler.
        for (int i = 1; i <= 10; i++) {
            UIButton button = mColorBox.transform.GetChild (i).gameObject.AddComponent<UIButton> ();
            button.GetComponent<TweenAlpha> ().enabled = false;
            button.onClick.Add (new EventDelegate (delegate () {
                Texture mainTexture = button.gameObject.GetComponent<UITexture> ().mainTexture;
                // The icon name is built from the first two underscore-separated parts of the
                // texture name. "a_b_c" gives "a_icon_b". The name needs at least one underscore.
                string resourcesName = mainTexture.name.Split ('_') [0] + "_icon_" + mainTexture.name.Split ('_') [1];
                mColorIcon.GetComponent<UITexture> ().mainTexture = Resources.Load (Singleton<GameProgressDate>.Instance.GetTextureFilePath () + "/p003_wash_scissor/" + resourcesName) as Texture;
                isDragFinger = true;
                OnColorButton (button.gameObject);
            }));
        }

        fingerTip = WJUtils.InstantiatePrefab ("UI/Prefab/FingerTip", mCenter);
        fingerTip.gameObject.name = "FingerTip";
        mFingerTip = fingerTip.GetComponent<FingerTip> ();
    }

    /// <summary>
    /// Effects are parented to the tools so they follow them. The bubble effects cancel their
    /// soap's z rotation so they always rise upright.
    /// </summary>
    protected void InitParticles () {
        GameObject mSoap = WJUtils.FindGameObjectByName (mTools, "soap");
        bubbleBluePs = Common.ShowParticles ("Particles/P003/bubble_blue", WJUtils.FindGameObjectByName (mSoap, "soap_3"), -1, false);
        bubbleBluePs.transform.localEulerAngles = new Vector3 (-90.0f, 0.0f, -bubbleBluePs.transform.parent.localEulerAngles.z);
        bubbleBluePs.gameObject.name = "BubblePs";

        bubblePinkPs = Common.ShowParticles ("Particles/P003/bubble_pink", WJUtils.FindGameObjectByName (mSoap, "soap_1"), -1, false);
        bubblePinkPs.transform.localEulerAngles = new Vector3 (-90.0f, 0.0f, -bubblePinkPs.transform.parent.localEulerAngles.z);
        bubblePinkPs.gameObject.name = "BubblePs";

        bubblePurplePs = Common.ShowParticles ("Particles/P003/bubble_purple", WJUtils.FindGameObjectByName (mSoap, "soap_2"), -1, false);
        bubblePurplePs.transform.localEulerAngles = new Vector3 (-90.0f, 0.0f, -bubblePurplePs.transform.parent.localEulerAngles.z);
        bubblePurplePs.gameObject.name = "BubblePs";

        bubbleYellowPs = Common.ShowParticles ("Particles/P003/bubble_yellow", WJUtils.FindGameObjectByName (mSoap, "soap_4"), -1, false);
        bubbleYellowPs.transform.localEulerAngles = new Vector3 (-90.0f, 0.0f, -bubbleYellowPs.transform.parent.localEulerAngles.z);
        bubbleYellowPs.gameObject.name = "BubblePs";

        shootWaterPs = Common.ShowParticles ("Particles/P003/shoot_water_nozzle", WJUtils.FindGameObjectByName (mTools, "nozzle"), -1, false);
        shootWaterPs.transform.localEulerAngles = new Vector3 (50.0f, -90.0f, -90.0f);
        shootWaterPs.transform.localPosition = new Vector3 (-259.0f, -224.0f, 0.0f);

        waterNozzlePs = Common.ShowParticles ("Particles/P003/water_nozzle", WJUtils.FindGameObjectByName (mTools, "nozzle"), -1, false);
        // Start the scarf 100 units below the bottom anchor so it slides up into its authored
        // position.
        waterNozzlePs.transform.localPosition = new Vector3 (-197.0f, -286.0f, 0);
        waterNozzlePs.transform.localEulerAngles = new Vector3 (90.0f, 0.0f, 0.0f);

        windDryerPs = Common.ShowParticles ("Particles/P003/wind_dryer", WJUtils.FindGameObjectByName (WJUtils.FindGameObjectByName (mTools, "dryer"), "dryer"), -1, false);
        windDryerPs.transform.localEulerAngles = new Vector3 (0.0f, -90.0f, -90.0f);
        windDryerPs.transform.localPosition = new Vector3 (-127.0f, 123.0f);

        hairShaverPs = Common.ShowParticles ("Particles/P003/hair_shaver", WJUtils.FindGameObjectByName (WJUtils.FindGameObjectByName (mTools, "shaver"), "shaver"), -1, false);
        hairShaverPs.transform.localPosition = WJUtils.FindGameObjectByName (hairShaverPs.transform.parent.gameObject, "ColliderPos").transform.localPosition;

        starCombPs = Common.ShowParticles ("Particles/P003/star_comb", WJUtils.FindGameObjectByName (mTools, "comb"), -1, false);
    }

    protected void IsExitLockObject () {
        for (int i = 0; i < WJUtils.FindGameObjectByName (mTools, "soap").transform.childCount; i++) {
            GameObject child = WJUtils.FindGameObjectByName (mTools, "soap").transform.GetChild (i).gameObject;
            if (WJUtils.FindGameObjectByName (child, "LockObject") == null) {
                WJUtils.FindGameObjectByName (child, child.name).GetComponent<UITexture> ().depth = 20;
            }
        }
    }

    /// <summary>
    /// 游戏开始
    /// </summary>
    protected void GameStart () {

        Common.PlaySoundEffect ("P003:baby_yiyiyaya");
        Common.PlaySoundEffect ("P003:vo-girl-dont-be-scared");
        WJUtils.FindGameObjectByName (mOthers, "chair_Bottom").SetActive (true);
        NozzleMoveIn ();
    }

    protected void NozzleMoveIn () {
        // 围巾移入
        GameObject scarf = WJUtils.FindGameObjectByName (mOthers, "panda_scarf");
        Vector3 scarfPos = scarf.transform.localPosition;
        scarf.transform.localPosition = new Vector3 (scarfPos.x, mBottom.transform.localPosition.y - 100);
        scarf.SetActive (true);
        scarf.transform.DOLocalMoveY (scarfPos.y, 0.5f).SetEase (Ease.Linear);

        nozzle.SetActive (true);
        // The nozzle starts 300 units past the right anchor and slides back to the position
        // captured in Initialize.
        nozzle.transform.localPosition = new Vector3 (mRight.transform.localPosition.x + 300, nozzleOriginPos.y);
        //设置喷头的位置
        nozzle.transform.DOLocalMoveX (nozzleOriginPos.x, 0.5f).OnComplete (delegate {
            Vector3 startPos = nozzle.transform.position;
            Vector3 endPos = mPanda.transform.position;
            // This hint runs from the nozzle to the panda until the first touch turns it off.
            FingerTip.Generate (fingerTip, "HandMove", true, startPos, endPos, 3f, false);
            mFingerTip.EnableTip = true;

            GameObject mBodyCollider = WJUtils.FindGameObjectByName (mColliderManager, "BodyCollider");
            mBodyCollider.SetActive (true);
            waterNozzlePs.Play ();
            DragObject dragNozzle = nozzle.GetComponent<DragObject> ();
            if (dragNozzle == null) {
                dragNozzle = nozzle.AddComponent<DragObject> ();
            }

            // OnTouchBegin swaps the idle drip for the spray. The water sound only starts if it
            // isn't already playing, so repeated touches don't stack it.
            dragNozzle.OnTouchBegin += delegate (DragObject a) {
                //　开始滴水 
                mFingerTip.EnableTip = false;
                waterNozzlePs.Stop ();
                shootWaterPs.Play ();
                //播放声音
                if (!Common.IsPlaySoundEffect ("P003:water")) {
                    Common.PlaySoundEffect ("P003:water");
                }

                return false;
            };
            dragNozzle.OnMoving += OnDragNozzleMoving;
            dragNozzle.OnTouchEnd += OnDragNozzleEnd;
            // OnGoBack only acts once CrossFade has set mIsFinish. collisionCount goes back to 0
            // here so the dryer's CrossFade starts from an alpha of 0.
            dragNozzle.OnGoBack += delegate (DragObject a) {

                if (mIsFinish) {
                    collisionCount = 0;

                    mIsFinish = false;
                    // Disable the collider first so the nozzle can't be grabbed again while it
                    // slides out.
                    dragNozzle.GetComponent<BoxCollider> ().enabled = false;

                    dragNozzle.transform.DOLocalMoveX (mRight.transform.localPosition.x + 300, 0.5f).OnComplete (delegate {
                        dragNozzle.gameObject.SetActive (false);
                        // ToiletSoap is called by name, so renaming the method breaks this call
                        // without any compile error.
                        Invoke ("ToiletSoap", 0.5f);
                    });
                }
                return false;
            };
        });

    }

    /// <summary>
    /// Each drag frame casts a ray from the tool's ColliderPos onto the "Collider" layer. A hit
    /// counts as a rinse stroke only on BodyCollider and only when the frame's delta is longer than
    /// NozzleMoveDelta.
    /// </summary>
    protected bool OnDragNozzleMoving (DragObject sender, Vector2 delta) {
        // ColliderPos sits under the child that has the same name as the tool, not directly under
        // the tool.
        GameObject mColliderPos = WJUtils.FindGameObjectByName (WJUtils.FindGameObjectByName (sender.gameObject, sender.gameObject.name), "ColliderPos");
        Ray ray = UICamera.mainCamera.ScreenPointToRay (UICamera.mainCamera.WorldToScreenPoint (mColliderPos.transform.position));
        RaycastHit hit;
        //射线检测
        if (Physics.Raycast (ray, out hit, 1000, 1 << LayerMask.NameToLayer ("Collider"))) {
            Debug.Log ("delta.magnitude =============== " + delta.magnitude);
            if (hit.collider.name == "BodyCollider" && delta.magnitude > NozzleMoveDelta) {
                // collisionCount++ passes the value before the increment, so the first counted
                // stroke reaches CrossFade as 0.
                CrossFade (collisionCount++, nozzle, NozzleMoveTimes, WJUtils.FindGameObjectByName (mHairs, "Hair_03"), WJUtils.FindGameObjectByName (mHairs, "Hair_01"));
            }
        }

        // Once the crossfade is done, release the press so the DragObject goes back and OnGoBack
        // runs.
        if (mIsFinish) {
            sender.SetPressFalse ();
        }

        return false;
    }

    /// <summary>
    /// The hint comes back on every release until the step is finished. After that the collider is
    /// disabled so the tool can't be grabbed while it leaves.
    /// </summary>
    protected bool OnDragNozzleEnd (DragObject sender) {

        mFingerTip.EnableTip = true;
        if (mIsFinish) {
            sender.GetComponent<BoxCollider> ().enabled = false;

            mFingerTip.EnableTip = false;
        }
        waterNozzlePs.Play ();
        shootWaterPs.Stop ();
        //终止声音
        if (Common.IsPlaySoundEffect ("P003:water")) {
            Common.StopSoundEffect ("P003:water");
        }
        return false;
    }

    /// <summary>
    /// Soap step. The head soap canvas starts from the Clean texture. mHeadSoapSaveTexture is
    /// allocated at the same size as the canvas main texture, in ARGB32 with no mipmaps, so
    /// SaveResultToTexture can copy into it.
    /// </summary>
    protected void ToiletSoap () {

        mPandaManager.PandaSoapMoveIn ();

        //泡沫出现
        mHeadSoap.SetActive (true);
        mHeadSoapCanvas.SetDefaultCanvasMaterial ();
        mHeadSoapCanvas.SetOriginTexture ("UI/SceneTexture/Clean");
        Texture mOriginMainTexture = mHeadSoapCanvas.CanvasMaterial.GetTexture ("_MainTex");
        mHeadSoapSaveTexture = new Texture2D (mOriginMainTexture.width, mOriginMainTexture.height, TextureFormat.ARGB32, false);

        // Polled every 0.1 s until WashSoap cancels it. It raises to depth 20 every soap child
        // that has no LockObject child.
        InvokeRepeating ("IsExitLockObject", 0.0f, 0.1f);

        GameObject mSoap = WJUtils.FindGameObjectByName (mTools, "soap");
        mSoap.SetActive (true);

        Common.PlaySoundEffect ("P003:vo-girl-which-soap-will-you-use");

        // The hint starts from soap child 1, so the soap group needs at least two children.
        Vector3 startPos = mSoap.transform.GetChild (1).transform.position;
        Vector3 endPos = mPanda.transform.position;
        FingerTip.Generate (fingerTip, "HandMove", true, startPos, endPos, 3f, false);
        mFingerTip.EnableTip = true;
        for (int i = 0; i < mSoap.transform.childCount; i++) {
            mSoap.transform.GetChild (i).gameObject.SetActive (true);
            Vector3 temp = mSoap.transform.GetChild (i).transform.localPosition;
            // Even indices (i + 1 odd) fly in from the right anchor and odd indices from the left.
            // Each one then tweens back to its authored x.
            mSoap.transform.GetChild (i).transform.localPosition = new Vector3 ((i + 1) % 2 == 0 ? mLeft.transform.localPosition.x : mRight.transform.localPosition.x, temp.y);
            mSoap.transform.GetChild (i).DOLocalMoveX (temp.x, 0.3f).SetEase (Ease.Linear);
            WJUtils.FindComponent<ParticleSystem> (mSoap.transform.GetChild (i).gameObject, "BubblePs").Play ();

            // Drag handlers are attached once, after the last child has been set up, to every soap
            // child.
            if (i + 1 >= mSoap.transform.childCount) {
                foreach (Transform child in mSoap.transform) {
                    AddDragSoapObject (child.gameObject);
                }
            }
        }

        mNextButton.gameObject.SetActive (true);
        mNextButton.onClick.Clear ();
        // Next sends the soaps off screen on the side they came from, 100 units past the anchor.
        // The colliders are disabled first so no soap can be dragged while it leaves.
        mNextButton.onClick.Add (new EventDelegate (delegate () {
            mFingerTip.EnableTip = false;
            mNextButton.gameObject.SetActive (false);
            for (int i = 0; i < mSoap.transform.childCount; i++) {
                mSoap.transform.GetChild (i).GetComponent<BoxCollider> ().enabled = false;
                Vector3 tempPos = new Vector3 ((i + 1) % 2 == 0 ? mLeft.transform.localPosition.x - 100 : mRight.transform.localPosition.x + 100, mSoap.transform.GetChild (i).localPosition.y);
                mSoap.transform.GetChild (i).DOLocalMoveX (tempPos.x, 0.3f).SetEase (Ease.Linear).OnComplete (delegate {
                    mSoap.SetActive (false);
                });
                WJUtils.FindComponent<ParticleSystem> (mSoap.transform.GetChild (i).gameObject, "BubblePs").Stop ();
            }
            Common.PlaySoundEffect ("Common:button");
            Invoke ("WashSoap", 0.5f);
        }));
    }

    /// <summary>
    /// AddChild creates a fresh "ColliderPos" on every call. OnSoapMoving finds it by name, so this
    /// must run before any drag.
    /// </summary>
    private void AddDragSoapObject (GameObject soap) {
        DragObject dragSoap = soap.GetComponent<DragObject> ();
        if (dragSoap == null) {
            dragSoap = soap.AddComponent<DragObject> ();
        }
        // Lift the soap 10 units while it is held.
        dragSoap.TouchEffectPositionBy = new Vector3 (0, 10, 0);
        dragSoap.TouchEffectRotationBy = new Vector3 (0, 0, 0);
        GameObject soapObject = NGUITools.AddChild (soap);
        soapObject.name = "ColliderPos";
        dragSoap.OnTouchBegin += OnSoapTouchBegin;
        dragSoap.OnMoving += OnSoapMoving;
        dragSoap.OnTouchEnd += OnSoapTouchEnd;
        dragSoap.OnGoBack += OnSoapOnBack;
    }

    /// <summary>
    /// Rinse step. CancelInvoke stops the depth polling that ToiletSoap started.
    /// </summary>
    public void WashSoap () {
        CancelInvoke ("IsExitLockObject");
        mPandaManager.PandaWashSoap ();
        WJUtils.FindGameObjectByName (mTools, "soap").SetActive (false);
        mHeadSoap.SetActive (false);
        nozzle.SetActive (true);
        Common.PlaySoundEffect ("P003:baby_bubabubabubabi");
        mNozzleSoap.SetActive (true);
        mNozzleSoapCanvas.SetDefaultCanvasMaterial ();

        // mIsSoap is set once any soap has been painted. In that case the rinse canvas starts from
        // the painted head soap result. Otherwise it starts clean.
        if (!mIsSoap) {
            mNozzleSoapCanvas.SetOriginTexture ("UI/SceneTexture/Clean");
        } else {
            mNozzleSoapCanvas.CanvasMaterial.SetTexture ("_MainTex", mHeadSoapSaveTexture);
        }
        Texture mOriginMainTexture = mNozzleSoapCanvas.CanvasMaterial.GetTexture ("_MainTex");
        // The rinse save buffer is sized from whatever main texture the canvas ended up with, so
        // stroke results can be restored between touches.
        mNozzleSaveTexture = new Texture2D (mOriginMainTexture.width, mOriginMainTexture.height, TextureFormat.ARGB32, false);

        //设置喷头的位置
        nozzle.transform.localPosition = new Vector3 (mRight.transform.localPosition.x, nozzleOriginPos.y);
        nozzle.transform.DOLocalMoveX (nozzleOriginPos.x, 0.5f).OnComplete (delegate {
            //第一次移动进来后开始检测碰撞
            Vector3 tempEndPos = mPanda.transform.position;
            FingerTip.Generate (fingerTip, "HandMove", true, nozzle.transform.position, tempEndPos, 3f, false);
            mFingerTip.EnableTip = true;
            //开始滴水
            waterNozzlePs.Play ();
            // mIsSaved is false until the first stroke ends, so the first touch keeps the main
            // texture set above.
            mIsSaved = false;

            nozzle.GetComponent<BoxCollider> ().enabled = true;
            // Replace any DragObject from the first rinse. Its delegates would otherwise still
            // fire alongside the new handlers.
            if (nozzle.GetComponent<DragObject> () != null) {
                GameObject.Destroy (nozzle.GetComponent<DragObject> ());
            }
            DragObject drag = nozzle.AddComponent<DragObject> ();
            drag.OnTouchBegin += OnNozzleTouchBegin;
            drag.OnMoving += OnNozzleMoving;
            drag.OnTouchEnd += OnNozzleTouchEnd;
            drag.OnGoBack += OnNozzleGoBack;

        });
    }

    /// <summary>
    /// Drying step. BodyCollider is turned back on here because CrossFade turned off every child of
    /// mColliderManager when rinsing finished.
    /// </summary>
    protected void DryHair () {
        nozzle.SetActive (false);
        mNozzleSoap.SetActive (false);
        dryer.SetActive (true);

        Vector3 tempDryerOldPos = dryer.transform.localPosition;
        // The dryer starts 300 units past the right anchor and moves back to its authored
        // position.
        dryer.transform.localPosition = new Vector3 (mRight.transform.localPosition.x + 300, tempDryerOldPos.y);
        dryer.transform.DOLocalMove (tempDryerOldPos, 0.5f).OnComplete (delegate {
            Vector3 tempStartPos = dryer.transform.position;
            Vector3 tempEndPos = mPanda.transform.position;

            FingerTip.Generate (fingerTip, "HandMove", true, tempStartPos, tempEndPos, 3f, false);
            mFingerTip.EnableTip = true;

            DragObject dragDryer = dryer.GetComponent<DragObject> ();
            if (dragDryer == null) {
                dragDryer = dryer.AddComponent<DragObject> ();
            }
            dragDryer.TouchEffectPositionBy = Vector3.zero;
            dragDryer.TouchEffectRotationBy = Vector3.zero;
            dragDryer.OnTouchBegin += (DragObject a) => {
                mFingerTip.EnableTip = false;

                Common.PlaySoundEffect ("Common:button");
                windDryerPs.Play ();
                if (!Common.IsPlaySoundEffect ("P003:wind_1")) {
                    Common.PlaySoundEffect ("P003:wind_1");
                }

                return false;
            };
            dragDryer.OnMoving += OnDragDryerMoving;
            // As with the nozzle, the dryer is locked once CrossFade reports finished, and the
            // wind effect and sound stop on every release.
            dragDryer.OnTouchEnd += delegate (DragObject a) {
                mFingerTip.EnableTip = true;
                if (mIsFinish) {
                    // 吹干头发移出去
                    mFingerTip.EnableTip = false;
                    dragDryer.GetComponent<BoxCollider> ().enabled = false;
                }
                windDryerPs.Stop ();
                if (Common.IsPlaySoundEffect ("P003:wind_1")) {
                    Common.StopSoundEffect ("P003:wind_1");
                }
                return false;
            };
            // Only a finished dryer leaves the screen. Haircut is then called by name after 0.5 s.
            dragDryer.OnGoBack += delegate (DragObject a) {
                if (mIsFinish) {
                    // 吹干头发移出去
                    mIsFinish = false;
                    dragDryer.transform.DOLocalMoveX (mRight.transform.localPosition.x + 300, 0.5f).OnComplete (delegate {
                        dragDryer.gameObject.SetActive (false);
                        Invoke ("Haircut", 0.5f);
                    });
                }
                return false;
            };
        });

        GameObject mBodyCollider = WJUtils.FindGameObjectByName (mColliderManager, "BodyCollider");
        mBodyCollider.SetActive (true);
    }

    protected bool OnDragDryerMoving (DragObject sender, Vector2 delta) {
        GameObject mColliderPos = WJUtils.FindGameObjectByName (WJUtils.FindGameObjectByName (sender.gameObject, sender.gameObject.name), "ColliderPos");
        Ray ray = UICamera.mainCamera.ScreenPointToRay (UICamera.mainCamera.WorldToScreenPoint (mColliderPos.transform.position));
        RaycastHit hit;
        //射线检测
        if (Physics.Raycast (ray, out hit, 1000, 1 << LayerMask.NameToLayer ("Collider"))) {
            // Drying uses its own threshold, DryerMoveDelta, and its own stroke count,
            // DryerMoveTimes. It shares collisionCount, which the nozzle's OnGoBack reset to 0.
            if (hit.collider.name == "BodyCollider" && delta.magnitude > DryerMoveDelta) {
                CrossFade (collisionCount++, dryer, DryerMoveTimes, WJUtils.FindGameObjectByName (mHairs, "Hair_07"), WJUtils.FindGameObjectByName (mHairs, "Hair_06"));
            }
        }
        if (mIsFinish) {
            sender.SetPressFalse ();
        }

        return false;
    }

    /// <summary>
    /// Haircut step. It is also re-entered from the cancel button through ChangeScreen, so every
    /// handler list is cleared and every DragObject is replaced rather than added to.
    /// </summary>
    protected void Haircut () {

        // Clear first, or each cancel would add another handler that calls Haircut again.
        mCancleButton.onClick.Clear ();

        if (!mCancleButton.gameObject.activeSelf) {
            mCancleButton.gameObject.SetActive (true);
        }

        if (WJUtils.FindGameObjectByName (mHairs, "Hair_07").activeSelf) {
            WJUtils.FindGameObjectByName (mHairs, "Hair_07").SetActive (false);
        }

        //打开头发
        hairTotal.SetActive (true);
        WJUtils.FindGameObjectByName (mHairs, "Fewhair").SetActive (true);
        // The pool of cut hair pieces is cleared before InitHairTrans rebuilds the hair, so pieces
        // from a cancelled attempt aren't reused.
        GameObjectPool.ClearDictionary ();
        mPandaManager.InitHairTrans ();

        Common.PlaySoundEffect ("P003:vo-girl-stay-still-baby-lu");
        //工具
        GameObject mComb = WJUtils.FindGameObjectByName (mTools, "comb");
        GameObject mShaver = WJUtils.FindGameObjectByName (mTools, "shaver");
        mComb.SetActive (true);
        mShaver.SetActive (true);

        Vector3 tempCombOldPos = mComb.transform.localPosition;
        Vector3 tempShaverOldPos = mShaver.transform.localPosition;
        mComb.transform.localPosition = new Vector3 (mRight.transform.localPosition.x, tempCombOldPos.y, 0);
        mShaver.transform.localPosition = new Vector3 (mLeft.transform.localPosition.x, tempShaverOldPos.y, 0);

        mComb.transform.DOLocalMove (tempCombOldPos, 0.5f).OnComplete (delegate {
            DragObject dragcomb = mComb.GetComponent<DragObject> ();
            if (dragcomb != null) {
                GameObject.Destroy (dragcomb);
            }
            dragcomb = mComb.AddComponent<DragObject> ();
            // The comb is pushed -20 on z while held, and the scissors -15 below.
            dragcomb.TouchEffectPositionBy = new Vector3 (0, 0, -20);

            dragcomb.OnTouchBegin += OnDragCombTouchBegin;
            dragcomb.OnMoving += OnDragCombMoving;
            dragcomb.OnTouchEnd += OnDragCombEnd;
            // The cancel handler is only added once the comb has arrived, so cancel does nothing
            // during the fly-in.
            mCancleButton.onClick.Add (new EventDelegate (delegate () {
                Common.PlaySoundEffect ("Common:button");
                ChangeScreen (delegate () {
                    Haircut ();
                });
            }));
        });
        mShaver.transform.DOLocalMove (tempShaverOldPos, 0.5f).OnComplete (delegate () {
            DragObject dragShaver = mShaver.GetComponent<DragObject> ();
            if (dragShaver != null) {
                GameObject.Destroy (dragShaver);
            }
            dragShaver = mShaver.AddComponent<DragObject> ();

            dragShaver.OnTouchBegin += OnDragShaverTouchBegin;
            dragShaver.OnMoving += OnDragShaverTouchMoving;
            dragShaver.OnTouchEnd += OnDragShaverTouchEnd;
        });
        mScissors.SetActive (true);
        Vector3 tempScissorsOldPos = mScissors.transform.localPosition;
        mScissors.transform.localPosition = new Vector3 (mRight.transform.localPosition.x, tempScissorsOldPos.y);

        mScissors.transform.DOLocalMoveX (tempScissorsOldPos.x, 0.5f).OnComplete (delegate () {
            DragObject dragScissors = mScissors.GetComponent<DragObject> ();
            if (dragScissors != null) {
                GameObject.Destroy (dragScissors);
            }
            dragScissors = mScissors.AddComponent<DragObject> ();

            dragScissors.TouchEffectPositionBy = new Vector3 (0, 0, -15);
            dragScissors.enabled = true;
            dragScissors.OnTouchBegin += OnDragScissorsBegin;
            dragScissors.OnMoving += OnDragScissorsMoving;
            dragScissors.OnTouchEnd += OnDragScissorsEnd;
        });
        mNextButton.gameObject.SetActive (true);
        mNextButton.onClick.Clear ();
        // Saving the cut and flagging the changed hair happen before the button hides. Its
        // collider and handlers are dropped so one tap pays out only once.
        mNextButton.onClick.Add (new EventDelegate (delegate () {
            //一波星星飞旋转至增加金币
            CreateGold (mNextButton.transform.localPosition + mBottomRight.transform.localPosition);

            mPandaManager.SaveHairCutDate ();

            Common.PlaySoundEffect ("Common:button");
            Singleton<GameProgressDate>.Instance.SetIsChangedHair ();
            mNextButton.GetComponent<BoxCollider> ().enabled = false;
            mNextButton.gameObject.SetActive (false);
            mNextButton.onClick.Clear ();
            
            mCancleButton.gameObject.SetActive (false);
            Invoke ("DelayEnterHairColor", 1.0f);
        }));
    }

    protected void DelayEnterHairColor () {
        ChangeScreen (delegate () {
            EnterHairColor ();
        });

    }

    protected void EnterHairColor () {
        ColorBoxMoveIn ();
        HairColor ();
    }

    /// <summary>
    /// Colouring starts white until a palette button is picked. The finger hint cycles through
    /// random palette buttons every second once the box has slid in from 500 units to the right.
    /// </summary>
    protected void ColorBoxMoveIn () {
        mCancleButtonSmall.onClick.Clear ();
        mCancleButtonSmall.onClick.Add (new EventDelegate (delegate () {
            Common.StopSoundEffect ("P003:baby_hannnnn");
            Common.PlaySoundEffect ("Common:button");
            HairColor ();
        }));
        mBrushColor = Color.white;
        //播放声音
        Common.PlaySoundEffect ("P003:baby_hannnnn");
        Common.PlaySoundEffect ("P003:vo-girl-wow-nice-haircut-now-lets-color-hair");
        WJUtils.FindGameObjectByName (mTools, "comb").SetActive (false);
        WJUtils.FindGameObjectByName (mTools, "shaver").SetActive (false);
        mColorBox.SetActive (true);

        Vector3 tempBoxOldPos = mColorBox.transform.localPosition;
        mColorBox.transform.localPosition = new Vector3 (tempBoxOldPos.x + 500, tempBoxOldPos.y, 0);
        mColorBox.transform.DOLocalMove (tempBoxOldPos, 1f).OnComplete (delegate {
            InvokeRepeating ("RandomFingerTip", 0, 1f);
            mFingerTip.EnableTip = true;
        });
    }

    /// <summary>
    /// Also used to reset colouring from the small cancel button. Removing onDrag first keeps
    /// repeated calls from drawing twice per drag.
    /// </summary>
    protected void HairColor () {
        UICamera.onDrag -= OnDragColorMoving;
        UICamera.onDragEnd -= OnDragColorEnd;
        mScissors.SetActive (false);

        InitHairCanvas ();
        if (!mCancleButtonSmall.gameObject.activeSelf) {
            mCancleButtonSmall.gameObject.SetActive (true);
        }

        mColorIcon.gameObject.SetActive (true);
        mPandaManager.InitHairColor ();

        //绘制
        UICamera.onDrag += OnDragColorMoving;
        UICamera.onDragEnd += OnDragColorEnd;

        mNextButtonSmall.gameObject.SetActive (true);
        mNextButtonSmall.onClick.Clear ();
        mNextButtonSmall.onClick.Add (new EventDelegate (delegate () {
            //一波星星飞旋转至增加金币
            CreateGold (mNextButtonSmall.transform.localPosition + mBottomRight.transform.localPosition);
            mNextButtonSmall.GetComponent<BoxCollider> ().enabled = false;
            mFingerTip.EnableTip = false;
            CancelInvoke ("RandomFingerTip");
            CancelInvoke ("RandomColor");
            mPandaManager.SaveHairTexture ();

            Common.PlaySoundEffect ("Common:button");
            if (Common.IsPlaySoundEffect ("P003:scrawl")) {
                Common.StopSoundEffect ("P003:scrawl");
            }
            mNextButtonSmall.gameObject.SetActive (false);
            mCancleButtonSmall.gameObject.SetActive (false);
            mColorIcon.gameObject.SetActive (false);
            mColorBox.gameObject.SetActive (false);
            Invoke ("GameEnd", 1.0f);
        }));
    }

    /// <summary>
    /// Hair pieces that are inactive at this point are destroyed. Active ones get a fresh drawable
    /// material, and so does Fewhair.
    /// </summary>
    private void InitHairCanvas () {
        foreach (Transform child in hairTotal.transform) {
            for (int i = 0; i < child.childCount; i++) {
                if (child.GetChild (i).gameObject.activeSelf == false) {
                    GameObject.Destroy (child.GetChild (i).gameObject);
                } else {
                    XMCanvas canvas = child.GetChild (i).GetComponent<XMCanvas> ();
                    canvas.SetDefaultCanvasMaterial ();
                }
            }
        }
        WJUtils.FindGameObjectByName (mHairs, "Fewhair").GetComponent<XMCanvas> ().SetDefaultCanvasMaterial ();
    }

    protected void GameEnd () {
        mPandaManager.PandaGameEnd ();
        Common.PlaySoundEffect ("P003:baby_wow");
        mGameEndEffect.SetActive (true);
        mGameEnd.LightEffect ();
        mGameEnd.StarDownEffect (
            mTop.transform.localPosition,
            mBottom.transform.localPosition + new Vector3 (0, 100),
            1f, true, delegate {
                Common.PlaySoundEffect ("P003:vo-girl-you-did-good-job-lu-looks-very-nice");
            }
        );

    }

    /// <summary>
    /// Every payout is 10 coins from the given local position.
    /// </summary>
    protected void CreateGold (Vector3 startPos) {
        mGameEnd.CreateGold (mCoinManager, startPos, 10);
    }

    protected bool OnNozzleTouchBegin (DragObject sender) {
        mFingerTip.EnableTip = false;
        //　开始滴水 
        waterNozzlePs.Stop ();
        shootWaterPs.Play ();
        //播放声音
        Common.PlaySoundEffect ("P003:water");
        // Restore the result of the previous stroke, so each touch continues the wash instead of
        // starting over.
        if (mIsSaved) {
            mNozzleSoapCanvas.CanvasMaterial.SetTexture ("_MainTex", mNozzleSaveTexture);
        }
        mNozzleSoapCanvas.SetTargetTexture ("UI/SceneTexture/Clean");
        mTargetTexture = mNozzleSoapCanvas.CanvasMaterial.GetTexture ("_TargetTex");

        // ClearDrawRender runs after the target is set, so the new stroke draws onto the restored
        // state.
        mNozzleSoapCanvas.ClearDrawRender ();

        return false;
    }

    protected bool OnNozzleMoving (DragObject sender, Vector2 delta) {
        GameObject mColliderPos = WJUtils.FindGameObjectByName (WJUtils.FindGameObjectByName (sender.gameObject, sender.gameObject.name), "ColliderPos");
        Ray ray = UICamera.mainCamera.ScreenPointToRay (UICamera.mainCamera.WorldToScreenPoint (mColliderPos.transform.position));
        mNozzleSoapCanvas.DrawPoint (ray, Color.red, Vector2.one * 1.5f);
        //拖拽半路 判断是否移除
        if (mNozzleSoapCanvas.IsFinishDraw (NozzleTMid) && !mIsFinish) {
            CreateGold (mNozzleSoapCanvas.transform.localPosition);
            mHeadSoap.SetActive (false);
            mIsFinish = true;
        }

        // IsNeedRun allows only one scheduled release. The nozzle is force-released and locked 3 s
        // after finishing, in case the player keeps holding it.
        if (mIsFinish && IsNeedRun) {
            IsNeedRun = false;
            Schedule.scheduleOnce (gameObject, (float obj) => {
                DelaySetPressFalse (sender);
            }, 3.0f);
        }

        return false;
    }

    protected void DelaySetPressFalse (DragObject sender) {
        Debug.Log ("DelaySetPressFalse  ============ ");
        sender.SetPressFalse ();
        sender.GetComponent<BoxCollider> ().enabled = false;
    }

    protected bool OnNozzleTouchEnd (DragObject sender) {
        mFingerTip.EnableTip = true;
        if (mIsFinish) {
            // A release before those 3 s cancels the scheduled forced release. OnNozzleTouchEnd
            // does the locking itself.
            Schedule.stopAllSchedule (gameObject);
            sender.GetComponent<BoxCollider> ().enabled = false;
            mFingerTip.EnableTip = false;
        }

        // On release a lower bar also finishes the wash: NozzleTMid * NozzleFactor. For example,
        // 0.8 × 0.75 = 0.6. The canvas then snaps to the target so no patches remain.
        if (mNozzleSoapCanvas.IsFinishDraw (NozzleTMid * NozzleFactor) && !mIsFinish) {
            sender.GetComponent<BoxCollider> ().enabled = false;
            CreateGold (mNozzleSoapCanvas.transform.localPosition);
            mNozzleSoapCanvas.CanvasMaterial.SetTexture ("_MainTex", mTargetTexture);
            mIsFinish = true;

        }

        //结束滴水
        waterNozzlePs.Play ();
        shootWaterPs.Stop ();
        //终止声音
        if (Common.IsPlaySoundEffect ("P003:water")) {
            Common.StopSoundEffect ("P003:water");
        }

        // Save after every release. The next OnNozzleTouchBegin restores this buffer.
        mNozzleSoapCanvas.SaveResultToTexture (ref mNozzleSaveTexture);
        mIsSaved = true;
        return false;
    }

    protected bool OnNozzleGoBack (DragObject sender) {
        // Flags go back to their start values so a later step doesn't read this step as finished.
        if (mIsFinish) {
            mIsSaved = false;
            mIsFinish = false;
            IsNeedRun = true;
            WJUtils.FindGameObjectByName (mOthers, "panda_scarf").transform.DOLocalMoveY (mBottom.transform.localPosition.y - 200, 0.5f).OnComplete (delegate {
                WJUtils.FindGameObjectByName (mOthers, "panda_scarf").SetActive (false);
            });
            sender.GetComponent<BoxCollider> ().enabled = false;
            // The nozzle leaves 1000 units to the right of wherever it was released.
            sender.transform.DOLocalMoveX ((sender.transform.localPosition.x + 1000), 0.5f).OnComplete (delegate {
                Invoke ("DryHair", 0.5f);
                sender.gameObject.SetActive (false);
            });
        }

        return false;
    }

    protected bool OnSoapTouchBegin (DragObject sender) {
        mFingerTip.EnableTip = false;

        Common.PlaySoundEffect ("Common:button");
        // IsSaved is separate from mIsSaved. It stays true after the first soap stroke for the
        // rest of the scene.
        if (IsSaved) {
            mHeadSoapCanvas.CanvasMaterial.SetTexture ("_MainTex", mHeadSoapSaveTexture);
        }
        // The target texture is named after the soap being held, so each soap paints its own
        // pattern.
        mHeadSoapCanvas.SetTargetTexture ("UI/SceneTexture/p000_panda/" + sender.name);

        mHeadSoapCanvas.ClearDrawRender ();

        return false;
    }

    protected bool OnSoapMoving (DragObject sender, Vector2 delta) {
        GameObject mColliderPos = WJUtils.FindGameObjectByName (sender.gameObject, "ColliderPos");
        Ray ray = UICamera.mainCamera.ScreenPointToRay (UICamera.mainCamera.WorldToScreenPoint (mColliderPos.transform.position));

        bool temHide = mHeadSoapCanvas.DrawPoint (ray, Color.red, Vector2.one * 2);

        if (temHide) {
            if (!Common.IsPlaySoundEffect ("P003:soapbubble")) {
                Common.PlaySoundEffect ("P003:soapbubble");

            }
        }
        // Any painted coverage at all marks the head as soaped. WashSoap reads this flag.
        if (mHeadSoapCanvas.IsFinishDraw (0f)) {
            mIsSoap = true;
        }

        // A soap stroke counts as finished at 0.8 coverage, but OnSoapOnBack resets this flag.
        if (mHeadSoapCanvas.IsFinishDraw (0.8f) && !mIsFinish) {
            mIsFinish = true;
        }

        return false;
    }

    protected bool OnSoapTouchEnd (DragObject sender) {
        mFingerTip.EnableTip = true;
        if (Common.IsPlaySoundEffect ("P003:soapbubble")) {
            Common.StopSoundEffect ("P003:soapbubble");
        }

        mHeadSoapCanvas.SaveResultToTexture (ref mHeadSoapSaveTexture);
        IsSaved = true;

        return false;
    }

    /// <summary>
    /// Resetting here keeps the soap's finished state from carrying into the rinse, which reads the
    /// same mIsFinish.
    /// </summary>
    protected bool OnSoapOnBack (DragObject sender) {
        mIsFinish = false;

        return false;
    }

    protected bool OnDragCombTouchBegin (DragObject sender) {
        Common.PlaySoundEffect ("Common:button");
        return false;
    }

    protected bool OnDragCombMoving (DragObject sender, Vector2 delta) {

        GameObject mColliderPos = WJUtils.FindGameObjectByName (WJUtils.FindGameObjectByName (sender.gameObject, sender.gameObject.name), "ColliderPos");
        Ray ray = UICamera.mainCamera.ScreenPointToRay (UICamera.mainCamera.WorldToScreenPoint (mColliderPos.transform.position));
        RaycastHit[] hits;
        hits = Physics.RaycastAll (ray);

        for (int i = 0; i < hits.Length; i++) {
            if (hits[i].collider.name.Contains ("Hair")) {

                starCombPs.Play ();
                if (!Common.IsPlaySoundEffect ("P003:comb")) {
                    Common.PlaySoundEffect ("P003:comb");
                }
                // The comb turns the strand's parent by the horizontal drag. The direction is then
                // corrected from its current z angle. A strand at z 150 gives |180 − 150| = 30,
                // inside 0..90, so it turns against delta.x again. At z 10 the value is 170, so it
                // turns with delta.x.
                var combMoveDelta = delta.x;
                hits[i].collider.transform.parent.DOLocalRotate (hits[i].collider.transform.parent.localEulerAngles - new Vector3 (0, 0, combMoveDelta), 0.5f);
                float temp = Math.Abs (hits[i].collider.transform.parent.localEulerAngles.z);

                if (Math.Abs (180 - temp) <= 90 && Math.Abs (180 - temp) >= 0) {
                    hits[i].collider.transform.parent.DOLocalRotate (hits[i].collider.transform.parent.localEulerAngles - new Vector3 (0, 0, combMoveDelta), 0.5f);

                } else if (Math.Abs (180 - temp) <= 180 && Math.Abs (180 - temp) >= 90) {
                    hits[i].collider.transform.parent.DOLocalRotate (hits[i].collider.transform.parent.localEulerAngles + new Vector3 (0, 0, combMoveDelta), 0.5f);
                }
            }
        }

        return false;
    }

    protected bool OnDragCombEnd (DragObject sender) {
        starCombPs.Stop ();
        if (Common.IsPlaySoundEffect ("P003:comb")) {
            Common.StopSoundEffect ("P003:comb");
        }
        return false;
    }

    protected bool OnDragShaverTouchBegin (DragObject sender) {
        Common.PlaySoundEffect ("P003:shavercut_1");
        return false;
    }

    protected bool OnDragShaverTouchMoving (DragObject sender, Vector2 delta) {
        GameObject mColliderPos = WJUtils.FindGameObjectByName (WJUtils.FindGameObjectByName (sender.gameObject, sender.gameObject.name), "ColliderPos");
        Ray ray = UICamera.mainCamera.ScreenPointToRay (UICamera.mainCamera.WorldToScreenPoint (mColliderPos.transform.position));
        RaycastHit[] hits;
        hits = Physics.RaycastAll (ray);
        for (int i = 0; i < hits.Length; i++) {
            if (hits[i].collider.name.Contains ("Hair")) {
                hairShaverPs.Play ();
                Common.StopSoundEffect ("P003:shavercut_1");
                if (!Common.IsPlaySoundEffect ("P003:shavercut_2")) {
                    Common.PlaySoundEffect ("P003:shavercut_2");
                }
                // The shaved strand is recorded by its parent's name and then slides 300 units
                // below the bottom anchor over 2 s.
                Singleton<GameProgressDate>.Instance.ChangeShaverHair (hits[i].collider.transform.parent.name);
                hits[i].collider.transform.parent.DOLocalMove (new Vector3 (hits[i].collider.transform.parent.localPosition.x, mBottom.transform.localPosition.y - 300), 2.0f);
            }
        }

        return false;
    }

    protected bool OnDragShaverTouchEnd (DragObject sender) {

        hairShaverPs.Stop ();
        Common.StopSoundEffect ("P003:shavercut_1");
        Common.StopSoundEffect ("P003:shavercut_2");
        return false;
    }

    /// <summary>
    /// Crossfades goDisappear into goAppear as strokes add up. Both objects must be non-null, and
    /// moveMaxTimes must not be zero.
    /// </summary>
    protected void CrossFade (int count, GameObject tool, int moveMaxTimes, GameObject goAppear = null, GameObject goDisappear = null, ED_Void callBack = null) {

        if (goAppear != null || goDisappear != null) {
            if (!goAppear.activeSelf)
                goAppear.SetActive (true);
        }
        // count * 100 / moveMaxTimes is integer division, so alpha moves in whole percent and is
        // capped at 1. With count 1 and 3 steps: 100 / 3 = 33, so alpha is 0.33.
        float alpha = count * 100 / moveMaxTimes * 0.01f <= 1.0f ? count * 100 / moveMaxTimes * 0.01f : 1.0f;

        goAppear.GetComponent<UITexture> ().color = new Color (1.0f, 1.0f, 1.0f, alpha);
        goDisappear.GetComponent<UITexture> ().color = new Color (1.0f, 1.0f, 1.0f, 1.0f - alpha);

        // Completion fires only when count equals moveMaxTimes exactly. Turning off every collider
        // in mColliderManager stops any further counted strokes.
        if (count == moveMaxTimes) {
            if (callBack != null)
                callBack ();

            mIsFinish = true;
            foreach (Transform child in mColliderManager.transform) {
                child.gameObject.SetActive (false);
            }
            CreateGold (goAppear.transform.localPosition);
            goDisappear.SetActive (false);
        }
    }

    protected bool OnDragScissorsBegin (DragObject sender) {
        Common.PlaySoundEffect ("Common:button");
        Debug.Log ("OnDragScissorsBegin  =============== ");
        GameObject mColliderPos = WJUtils.FindGameObjectByName (sender.gameObject, "ColliderPos");
        Ray ray = UICamera.mainCamera.ScreenPointToRay (UICamera.mainCamera.WorldToScreenPoint (mColliderPos.transform.position));

        RaycastHit hitInfo;
        // Store the first hit on the "Cut" layer. CutHairMethod needs a previous collider to tell
        // when the scissors have moved onto a different piece.
        if (Physics.Raycast (ray, out hitInfo, 1000, 1 << LayerMask.NameToLayer ("Cut"))) {
            Debug.Log ("hitInfo.collider.name  ============ " + hitInfo.collider.name);
            lastHitInfo = hitInfo;
        }

        return false;
    }

    protected bool OnDragScissorsMoving (DragObject sender, Vector2 delta) {
        GameObject mColliderPos = WJUtils.FindGameObjectByName (sender.gameObject, "ColliderPos");
        Ray ray = UICamera.mainCamera.ScreenPointToRay (UICamera.mainCamera.WorldToScreenPoint (mColliderPos.transform.position));

        RaycastHit hitInfo;
        if (Physics.Raycast (ray, out hitInfo, 1000, 1 << LayerMask.NameToLayer ("Cut"))) {
            hitInfo = CutHairMethod (delta, hitInfo);
            lastHitInfo = hitInfo;
        }

        return false;
    }

    /// <summary>
    /// 拓展目的 用其它collider缩放控制头发新mesh的创建
    /// </summary>
    /// <returns></returns>
    private RaycastHit CutHairMethod (Vector2 delta, RaycastHit hitInfo) {
        Debug.Log ("hitInfo.collider.name  ============ " + hitInfo.collider.name);
        // A cut is only set up when the scissors move from one collider to a different one named
        // "Hair...". The segment starts one unit back along the drag direction from the previous
        // hit point and is 1.5 units long.
        if (hitInfo.collider.name.Contains ("Hair") && lastHitInfo.collider != null && lastHitInfo.collider.name != hitInfo.collider.name) {
            startCutPos = new Vector2 (lastHitInfo.point.x, lastHitInfo.point.y) - delta.normalized;
            endCutPos = startCutPos + delta.normalized * 1.5f;
        }

        // Vector2.zero means no pending cut, and both ends are reset to zero after each attempt. A
        // cut whose end lands exactly on the origin is skipped.
        if (startCutPos != Vector2.zero && endCutPos != Vector2.zero) {
            // The cut is done in the collider's local space, the same space as the mesh vertices.
            startCutPos = hitInfo.collider.transform.InverseTransformPoint (startCutPos);
            endCutPos = hitInfo.collider.transform.InverseTransformPoint (endCutPos);
            Vector2[] polygonpPoint = new Vector2[hitInfo.collider.GetComponent<MeshFilter> ().mesh.vertexCount];
            for (int i = 0; i < polygonpPoint.Length; i++) {
                polygonpPoint[i] = hitInfo.collider.GetComponent<MeshFilter> ().mesh.vertices[i];
            }
            //切割头发相关
            if (Misc.CutPolygon2D (startCutPos, endCutPos, polygonpPoint, out mPolygonPointSet)) {
                if (!Common.IsPlaySoundEffect ("P003:cut")) {
                    Common.PlaySoundEffect ("P003:cut");
                }
                foreach (Misc.PolygonPointSet polygon in mPolygonPointSet) {
                    Mesh newMesh = new Mesh ();

                    Vector3[] vertices = new Vector3[polygon.Points.Count];
                    Vector2[] uv = new Vector2[polygon.Points.Count];
                    for (int i = 0; i < polygon.Points.Count; i++) {
                        vertices[i] = (Vector3) polygon.Points[i];
                        // The UVs offset local positions by 0.5, which maps a mesh spanning
                        // -0.5..0.5 onto 0..1.
                        uv[i] = polygon.Points[i] + new Vector2 (0.5f, 0.5f);
                    }

                    newMesh.vertices = vertices;
                    newMesh.uv = uv;
                    int[] triangles;
                    // If triangulation fails, the mesh keeps its vertices but has no triangles.
                    if (Misc.Polygon2Triangles2D (vertices, out triangles)) {
                        newMesh.triangles = triangles;
                    }
                    Vector2[] newPolygonpoints = new Vector2[newMesh.vertexCount];
                    for (int i = 0; i < newMesh.vertexCount; i++) {
                        newPolygonpoints[i] = newMesh.vertices[i];
                    }
                    GameObject hair = GameObjectPool.Get (hitInfo.collider.name, hitInfo.collider.transform.parent.gameObject, hitInfo.collider.transform.localPosition) as GameObject;
                    hair.name = hitInfo.collider.name;
                    hair.transform.localScale = hitInfo.collider.transform.localScale;

                    Debug.Log ("<color=yellow>ISSameInVertices(mesh.uv)  ===================== </color>" + ISSameInVertices (newMesh.uv));

                    // A piece with repeated UVs keeps the pooled mesh rather than taking the new
                    // one.
                    if (!ISSameInVertices (newMesh.uv)) {
                        hair.GetComponent<MeshFilter> ().mesh = newMesh;
                        hair.GetComponent<MeshCollider> ().sharedMesh = newMesh;
                    }

                    // The piece that still contains the strand's "_pos" anchor stays on the head
                    // and the original collider object goes back to the pool. Any other piece
                    // falls to the bottom and is pooled when it lands.
                    Vector3 hairPos = hitInfo.collider.transform.InverseTransformPoint (WJUtils.FindGameObjectByName (mHairPos, hitInfo.collider.name + "_pos").transform.position);
                    if (!Misc.IsPointInPoly2D (hairPos, newPolygonpoints)) {
                        hair.transform.DOMoveY (mBottom.transform.position.y, 1f).OnComplete (delegate {
                            GameObjectPool.Return (hair.gameObject);
                        });
                    } else {
                        GameObjectPool.Return (hitInfo.collider.gameObject);
                    }
                }
            }
            startCutPos = Vector2.zero;
            endCutPos = Vector2.zero;
        }
        return hitInfo;
    }

    protected bool OnDragScissorsEnd (DragObject sender) {
        if (Common.IsPlaySoundEffect ("P003:cut")) {
            Common.StopSoundEffect ("P003:cut");
        }
        return false;
    }

    /// <summary>
    /// Returns true if any two UVs are exactly equal. It compares each pair once, O(n²).
    /// </summary>
    protected bool ISSameInVertices (Vector2[] uvs) {
        bool flag = false;
        for (int i = 0; i < uvs.Length; i++) {
            for (int j = i + 1; j < uvs.Length; j++) {

                if (uvs[i] == uvs[j]) {
                    Debug.Log ("uvs[i] ========================== " + uvs[i]);
                    Debug.Log ("uvs[j] ========================== " + uvs[j]);
                    flag = true;
                    break;
                }
            }
        }
        return flag;
    }

    protected void OnColorButton (GameObject buttonGo) {
        mFingerTip.EnableTip = false;
        CancelInvoke ("RandomColor");
        Common.PlaySoundEffect ("Common:button");
        // "color_color_00" starts a new random colour every 0.5 s. Any other button cancels that
        // first, at the top, and fixes the brush colour.
        string name = buttonGo.name;
        foreach (Transform child in mColorBox.transform) {
            // Only children with a TweenAlpha are palette buttons. They all reset to opaque, and
            // only the picked one blinks.
            if (child.GetComponent<TweenAlpha> () != null) {
                child.GetComponent<UIWidget> ().color = new Color (1, 1, 1, 1);
                child.GetComponent<TweenAlpha> ().enabled = false;
            }
        }
        buttonGo.GetComponent<TweenAlpha> ().enabled = true;
        switch (name) {
            case "color_color_00":
                InvokeRepeating ("RandomColor", 0f, 0.5f);
                break;
            case "color_color_01":
                mBrushColor = color01;
                break;
            case "color_color_02":
                mBrushColor = color02;
                break;
            case "color_color_03":
                mBrushColor = color03;
                break;
            case "color_color_04":
                mBrushColor = color04;
                break;
            case "color_color_05":
                mBrushColor = color05;
                break;
            case "color_color_06":
                mBrushColor = color06;
                break;
            case "color_color_07":
                mBrushColor = color07;
                break;
            case "color_color_08":
                mBrushColor = color08;
                break;
            case "color_color_09":
                mBrushColor = color09;
                break;
            default:
                break;
        }
    }

    protected void RandomColor () {
        Color randomColor;
        // Range(0f, 255) is a float range, so each channel is in 0..1 after dividing by 255.
        randomColor.r = UnityEngine.Random.Range (0f, 255) / 255.0f;
        randomColor.g = UnityEngine.Random.Range (0f, 255) / 255.0f;
        randomColor.b = UnityEngine.Random.Range (0f, 255) / 255.0f;
        randomColor.a = 1f;
        mBrushColor = randomColor;
    }

    protected void OnDragColorMoving (GameObject sender, Vector2 delta) {
        Ray ray = UICamera.mainCamera.ScreenPointToRay (UICamera.currentTouch.pos);
        foreach (Transform child in hairTotal.transform) {
            // Only the last child of each hair group takes paint.
            XMCanvas canvas = child.GetChild (child.childCount - 1).GetComponent<XMCanvas> ();
            bool temp = canvas.DrawPoint (ray, mBrushColor, Vector2.one * 3f);
            if (temp) {
                if (!Common.IsPlaySoundEffect ("P003:scrawl")) {
                    Common.PlaySoundEffect ("P003:scrawl");
                }
            }
        }
        XMCanvas FewHaircanvas = WJUtils.FindGameObjectByName (mHairs, "Fewhair").GetComponent<XMCanvas> ();
        bool tempFewHairCanvas = FewHaircanvas.DrawPoint (ray, mBrushColor, Vector2.one * 3f);
        if (tempFewHairCanvas) {
            if (!Common.IsPlaySoundEffect ("P003:scrawl")) {
                Common.PlaySoundEffect ("P003:scrawl");
            }
        }
    }

    private void OnDragColorEnd (GameObject a) {
        if (Common.IsPlaySoundEffect ("P003:scrawl")) {
            Common.StopSoundEffect ("P003:scrawl");
        }
    }

    protected void RandomFingerTip () {
        Vector3 startPos;
        // The int Range excludes 11, giving children 1..10, the same buttons the palette loop in
        // Initialize wires up.
        int randomNum = UnityEngine.Random.Range (1, 11);
        startPos = mColorBox.transform.GetChild (randomNum).transform.position;
        if (!mFingerTip.IsTipRunning) {
            FingerTip.Generate (fingerTip, "HandClick", "HandMove", startPos, hairTotal.transform.position, 3f, false, true);
        }
    }
}
