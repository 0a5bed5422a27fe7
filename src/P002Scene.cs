using DG.Tweening;
using UnityEngine;

/// <summary>
/// Drives the panda cleaning sequence: unbuckle the belts, drag the shorts to the trash, put on the
/// hair band, rub away the dark gas with the stick, thunder and rain, towel the body, comb the
/// hair, then the end celebration. Each stage starts only from the completion callback of the one
/// before it.
/// </summary>
public class P002Scene : PBaseScene {

    public P002PandaManager mPandaManager;

    public GameObject mOthers;          // 脏污

    private GameObject mTools;          // 道具

    private GameEndEffect mGameEnd;      // 得分光效 & 金币

    private GameObject hairBand;        // 发带

    private GameObject stick;           // 黑气

    private GameObject trash;           // 垃圾桶

    private GameObject cloud;           // Right同时出现的乌云

    private GameObject thunder;         // 闪电

    private GameObject rain;            // 下雨

    private GameObject duster;          // 毛巾

    private GameObject comb;            // 梳子

    private GameObject panda;

    private GameObject head;

    private GameObject mHair;

    private Vector3 toolOriginPos;      // 别针原始位置

    private Vector3 stickOriginPos;     // 泡泡原始位置

    private GameObject colliderManager; // 触发器管理器

    private GameObject hairCollider;

    private GameObject bodyCollider;

    private GameObject stickCollider;

    private GameObject tips;            // 屏幕左下角的提示

    private GameObject mGas;            // gas脏污

    private bool isGasFadeOver;         // 是否停止gas运动了

    /// <summary>
    /// The counters are passed to CrossFade before they are incremented, so the first qualifying
    /// move reports 0.
    /// </summary>
    private int stickCount;             // 用别针累计移动次数

    private int dusterCount;            // 用毛巾累计移动次数

    private int combCount;              // 用梳子累计移动次数

    /// <summary>
    /// This flag is shared by the stick, duster and comb stages. CrossFade sets it, the moving
    /// handlers read it to release the press, and each GoBack handler clears it before starting the
    /// next stage. Only one tool may be active at a time, or a finished tool would advance the
    /// wrong stage.
    /// </summary>
    private bool isFinish;              // 是否完成(完成后gas消失，可以移除)

    private GameObject mCoinManager;    // 金币管理器

    private GameObject clothes;         // 衣服

    private GameObject underpants;      // 短裤

    private int clickCount;

    // ParticleSystem

    private ParticleSystem bobyWaterPs;   // 身体打水时的水滴，父物体 : Panda

    private ParticleSystem rainFastPs;    // 暴雨，父物体：cloud

    private ParticleSystem rainSlowPs;    // 小雨，父物体：cloud

    private ParticleSystem starDusterPs;  // 用毛巾擦拭效果，父物体：Duster

    private ParticleSystem starHairBandPs;// 发带落下时的光效，父物体：HairBand

    private ParticleSystem starStickPs;   // 用别针击碎黑气，父物体：Stick

    private ParticleSystem starCombPs;    // 用梳子梳头，父物体：Comb
    private GameObject fingerTips;
    private GameObject circleTip;
    private string fingerTipsAniName;
    private bool IsFingerMove;
    private Vector2 mFingerStartPos;
    private Vector2 mFingerEndPos;
    private FingerTip mFingerTip;
    private CircleTip mCircleTip;

    /// <summary>
    /// A drag step counts only when its delta magnitude is strictly greater than this value. The
    /// times value sets how many qualifying steps complete the stage.
    /// </summary>
    [Header("Stick移动距离，次数")]
    public float stickMoveDelta;

    public int stickMoveTimes;

    [Header("Duster移动距离，次数")]
    public float dusterMoveDelta;

    public int dusterMoveTimes;

    [Header("Comb移动距离，次数")]
    public float combMoveDelta;

    public int combMoveTimes;

    /// <summary>
    /// Init must run before InitParticles, because the particles are parented to objects that Init
    /// looks up.
    /// </summary>
    protected override void SuperAwake () {
        base.SuperAwake ();
        Init ();
        InitParticles ();
    }

    protected override void SuperStart () {
        base.SuperStart ();
        GameStart ();
    }

    protected override void OnFinishLoading () {
        base.OnFinishLoading ();
    }

    protected override void SuperDestroy () {
        base.SuperDestroy ();
    }

    protected override PageNumber GetPageNum () {
        return PageNumber.P002;
    }

    /// <summary>
    /// Lookups go by name under mCenter, so renaming scene objects breaks this method.
    /// </summary>
    protected void Init () {
        mPandaManager = WJUtils.FindGameObjectByName (mCenter, "DirtyPanda").GetComponent<P002PandaManager> ();
        mOthers = WJUtils.FindGameObjectByName (mCenter, "Others");
        mTools = WJUtils.FindGameObjectByName (mCenter, "Tools");
        panda = WJUtils.FindGameObjectByName (mCenter, "DirtyPanda");
        head = WJUtils.FindGameObjectByName (panda, "Head");
        mHair = WJUtils.FindGameObjectByName (head, "Hair");
        mGameEnd = mGameEndEffect.GetComponent<GameEndEffect> ();

        clothes = WJUtils.FindGameObjectByName (panda, "Clothes");
        underpants = WJUtils.FindGameObjectByName (clothes, "Underpants");

        hairBand = WJUtils.FindGameObjectByName (mTools, "HairBand");
        stick = WJUtils.FindGameObjectByName (mTools, "Stick");

        trash = WJUtils.FindGameObjectByName (mOthers, "Trash");
        cloud = WJUtils.FindGameObjectByName (mOthers, "Cloud");
        thunder = WJUtils.FindGameObjectByName (cloud, "Thunder");
        rain = WJUtils.FindGameObjectByName (mOthers, "Rain");

        duster = WJUtils.FindGameObjectByName (mTools, "Duster");
        comb = WJUtils.FindGameObjectByName (mTools, "Comb");
        toolOriginPos = hairBand.transform.localPosition;
        stickOriginPos = stick.transform.localPosition;

        colliderManager = WJUtils.FindGameObjectByName (mCenter, "ColliderManager");
        hairCollider = WJUtils.FindGameObjectByName (colliderManager, "HairCollider");
        bodyCollider = WJUtils.FindGameObjectByName (colliderManager, "BodyCollider");
        stickCollider = WJUtils.FindGameObjectByName (colliderManager, "StickCollider");
        tips = WJUtils.FindGameObjectByName (mOthers, "Tips");
        mGas = WJUtils.FindGameObjectByName (mOthers, "Gas");

        // Every collider, prop and tool starts hidden. Each stage switches on only what it needs,
        // which keeps the raycasts from hitting another stage's target.
        foreach (Transform child in colliderManager.transform) {
            child.gameObject.SetActive (false);
        }

        foreach (Transform child in mOthers.transform) {
            child.gameObject.SetActive (false);
        }

        foreach (Transform child in mTools.transform) {
            child.gameObject.SetActive (false);
        }

        mCoinManager = WJUtils.FindGameObjectByName (mCenter, "CoinManager");

        GameObject leftBelt = WJUtils.FindGameObjectByName (clothes, "LeftBelt");
        GameObject rightBelt = WJUtils.FindGameObjectByName (clothes, "RightBelt");
        // The belt handlers are wired here, before the finger tip exists. The tip is only used
        // when a belt is clicked.
        OnClickBelt (leftBelt);
        OnClickBelt (rightBelt);

        //=====================指引技能相关===================//
        fingerTips = WJUtils.InstantiatePrefab ("UI/Prefab/FingerTip", mCenter);
        fingerTips.name = "FingerTip";
        fingerTips.transform.position = leftBelt.transform.position;
        mFingerTip = fingerTips.GetComponent<FingerTip> ();

        circleTip = WJUtils.InstantiatePrefab ("UI/Prefab/CircleTip", mCenter);
        // This name is only the GameObject name. The code keeps the CircleTip reference in
        // mCircleTip and does not look the object up by name.
        circleTip.name = "CiecleTip";
        //为了手势不阻挡垃圾桶拖拽
        circleTip.transform.localPosition = trash.transform.localPosition + new Vector3 (0, 100, 0);
        mCircleTip = circleTip.GetComponent<CircleTip> ();
    }

    protected void InitParticles () {
        bobyWaterPs = Common.ShowParticles ("Particles/p002/body_water", panda, -1, false);
        bobyWaterPs.transform.localPosition = new Vector3 (0, -85, 0);
        bobyWaterPs.transform.localEulerAngles = new Vector3 (90, 0, 0);

        // 下大雨
        rainFastPs = Common.ShowParticles ("Particles/p002/rain_fast", cloud, -1, false);
        rainFastPs.transform.localPosition = new Vector3 (0, -52, 0);
        rainFastPs.transform.localEulerAngles = new Vector3 (90, 0, 0);
        rainFastPs.gameObject.name = "Rain_Fast";

        // 下小雨
        rainSlowPs = Common.ShowParticles ("Particles/p002/rain_slow", cloud, -1, false);
        rainSlowPs.transform.localPosition = new Vector3 (0, -52, 0);
        rainSlowPs.transform.localEulerAngles = new Vector3 (90, 0, 0);
        rainSlowPs.gameObject.name = "Rain_Slow";

        // 毛巾擦拭时的光效
        starDusterPs = Common.ShowParticles ("Particles/p002/star_duster", duster, -1, false);
        starDusterPs.gameObject.name = "StarDusterPs";
        starCombPs = Common.ShowParticles ("Particles/p002/star_duster", comb, -1, false);
        starCombPs.gameObject.name = "StarDusterPs";

        starHairBandPs = Common.ShowParticles ("Particles/p002/star_HairBand", hairBand, -1, false);
        starStickPs = Common.ShowParticles ("Particles/p002/star_stick", stick, -1, false);

    }

    /// 金币
    public void CreateGold (Vector3 startPos, int coin = 10, GameEndEffect.CreateGoldComplete callBack = null) {
        mGameEnd.CreateGold (mCoinManager, startPos, coin, callBack);
    }

    protected void GameStart () {
        FingerTip.Generate (fingerTips, "HandClick", false, 3 ,false);
        mFingerTip.EnableTip = true;
        ///  播开场动效
        tips.SetActive (true);
        Common.PlaySoundEffect ("P002:baby_oho");
        Common.PlaySoundEffect ("P002:vo-girl-eiyo");
        WJUtils.FindGameObjectByName (mOthers, "Chair").SetActive (true);
        mGas.SetActive (true);
        // Each gas child gets its own independent fade loop, each with its own random delay.
        foreach (Transform child in mGas.transform) {
            GasFade (child.gameObject);
        }

        ///提示动画
        GameObject arrow1 = WJUtils.FindGameObjectByName (tips, "arrow_1");
        GameObject arrow2 = WJUtils.FindGameObjectByName (tips, "arrow_2");
        arrow1.transform.localScale = Vector2.zero;
        arrow2.transform.localScale = Vector2.zero;
        // Each arrow scales up from zero, and only then starts an endless yoyo drift. TrashMoveIn
        // hides the arrows later but does not kill these tweens.
        arrow1.transform.DOScale (Vector2.one, 1).SetDelay (0.1f).SetEase (Ease.InOutBack).OnPlay (() => {
            arrow1.SetActive (true);
        }).OnComplete (() => {
            arrow1.transform.DOLocalMove (arrow1.transform.localPosition + new Vector3 (-15, 15), 0.75f).SetLoops (-1, LoopType.Yoyo);
        });
        arrow2.transform.DOScale (Vector2.one, 1).SetDelay (0.1f).SetEase (Ease.InOutBack).OnPlay (() => {
            arrow2.SetActive (true);
        }).OnComplete (() => {
            arrow2.transform.DOLocalMove (arrow2.transform.localPosition + new Vector3 (15, 15), 0.75f).SetLoops (-1, LoopType.Yoyo);
        });
    }

    /// <summary>
    /// Fades in to 0.8 alpha over one second after a random delay, fades out over one second, then
    /// calls itself again. The loop ends only when isGasFadeOver is seen at the next cycle start,
    /// so a cycle already under way still finishes on the hidden gas.
    /// </summary>
    protected void GasFade (GameObject gas) {
        if (isGasFadeOver) {
            return;
        }
        // Dividing by 10f turns the integer into a delay in tenths of a second.
        float random = WJUtils.RandomInt (11) / 10f;
        gas.GetComponent<UITexture> ().color = new Color (1, 1, 1, 0);
        DOTween.ToAlpha (() => gas.GetComponent<UITexture> ().color, x => gas.GetComponent<UITexture> ().color = x, .8f, 1).SetDelay (random).OnComplete (() => {
            DOTween.ToAlpha (() => gas.GetComponent<UITexture> ().color, x => gas.GetComponent<UITexture> ().color = x, 0, 1).OnComplete (() => {
                GasFade (gas);
            });
        });
    }

    /// <summary>
    /// Adds the click handler to a belt. A UIButton is added if the belt has none.
    /// </summary>
    protected void OnClickBelt (GameObject belt) {
        UIButton button = belt.GetComponent<UIButton> ();
        if (button == null) {
            button = belt.AddComponent<UIButton> ();
        }
        button.onClick.Add (new EventDelegate (() => {
            // After the left belt, the finger tip moves to the right belt. Its sibling is found
            // through the shared parent.
            if (button.gameObject.name == "LeftBelt") {
                mFingerTip.EnableTip = false;
                fingerTips.transform.position = WJUtils.FindGameObjectByName (belt.transform.parent.gameObject, "RightBelt").transform.position;
                mFingerTip.EnableTip = true;
            }
            Common.PlaySoundEffect ("P002:rip1");
            // Hiding the belt means each belt can be clicked only once, so clickCount reaches 2
            // only after both belts are gone.
            button.gameObject.SetActive (false);
            clickCount++;
            CreateGold (belt.transform.localPosition);
            if (clickCount >= 2) {
                mFingerTip.EnableTip = false;
                Debug.LogFormat ("<color=yellow>短裤可以移动</color>");
                // Delayed by half a second so the coin effect of the second belt can start first.
                Invoke ("TrashMoveIn", 0.5f);
            }
        }));
    }

    // 拖拽短裤
    protected void OnDragUnderpants () {
        Vector3 startPos = underpants.transform.position;
        Vector3 endPos = trash.transform.position;
        // The drag hint points at the circle tip, which sits 100 above the trash, rather than at
        // the trash itself.
        FingerTip.Generate (fingerTips, null, true, startPos, circleTip.transform.position);
        mFingerTip.EnableTip = true;
        DragObject underpantsDrag = underpants.GetComponent<DragObject> ();
        if (underpantsDrag == null) {
            underpantsDrag = underpants.AddComponent<DragObject> ();
        }
        underpantsDrag.OnTouchBegin += delegate (DragObject sender) {
            mCircleTip.EnableTip = false;
            mFingerTip.EnableTip = false;
            Common.PlaySoundEffect ("P002:rip2");
            // Raises the draw depth so the shorts render above the other widgets while dragged.
            underpants.GetComponent<UITexture> ().depth = 99;
            return false;
        };

        underpantsDrag.OnTouchEnd += UnderpantsToTrash;
    }

    /// <summary>
    /// Any release of the shorts counts as thrown away. No position is checked, and the collider is
    /// switched off so it cannot fire twice.
    /// </summary>
    protected bool UnderpantsToTrash (DragObject sender) {
        Common.PlaySoundEffect ("P002:rip3");
        sender.GetComponent<BoxCollider> ().enabled = false;
        TakeOffClothesAfter ();
        underpants.SetActive (false);
        return false;
    }

    // 出现垃圾桶
    protected void TrashMoveIn () {
        mCircleTip.EnableTip = true;
        WJUtils.FindGameObjectByName (tips, "arrow_1").SetActive (false);
        WJUtils.FindGameObjectByName (tips, "arrow_2").SetActive (false);
        Common.PlaySoundEffect ("P002:baby_niania");
        Common.PlaySoundEffect ("P002:vo-girl-ew-throw-it-away");
        trash.SetActive (true);
        Vector2 toPos = trash.transform.localPosition;
        // Starts 200 below the bottom anchor and slides up to its scene position. The shorts
        // become draggable only after the slide ends.
        trash.transform.localPosition = new Vector2 (toPos.x, mBottom.transform.localPosition.y - 200);
        trash.transform.DOLocalMoveY (toPos.y, 0.5f).OnComplete (() => {
            OnDragUnderpants ();
        });
    }

    protected void TakeOffClothesAfter () {
        // Stops the gas loop and hides the gas now that the shorts are off.
        isGasFadeOver = true;
        mGas.SetActive (false);
        // The trash leaves and the hair band stage starts only after the coin effect completes.
        CreateGold (trash.transform.localPosition, 10, delegate () {
            trash.transform.DOLocalMoveY (mBottom.transform.localPosition.y - 200, 0.5f).OnComplete (() => {
                trash.SetActive (false);
            });
            Invoke ("HairBand", 0.5f);
        });
        mPandaManager.PandaTakeOffClothesAfter ();
    }

    // hair band
    protected void HairBand () {
        Vector3 startPos = hairBand.transform.position;
        Vector3 endPos = WJUtils.FindGameObjectByName (mOthers, "HairBandEnd").transform.position;
        FingerTip.Generate (fingerTips, null, true, startPos, endPos);
        mFingerTip.EnableTip = true;

        circleTip.transform.position = endPos;
        mCircleTip.EnableTip = true;

        Common.PlaySoundEffect ("P002:baby_tongue");
        hairBand.SetActive (true);
        starHairBandPs.Play ();
        Vector3 fromPos = hairBand.transform.localPosition;
        // Enters from the right anchor, sliding to its scene x. The DragObject is added only after
        // arrival, so the item cannot be grabbed mid-slide.
        hairBand.transform.localPosition = new Vector2 (mRight.transform.localPosition.x, fromPos.y);
        hairBand.transform.DOLocalMoveX (fromPos.x, 0.5f).OnComplete (() => {
            DragObject hairBandDrag = hairBand.AddComponent<DragObject> ();
            // A zero touch offset keeps the grabbed item from jumping or tilting under the finger.
            hairBandDrag.TouchEffectPositionBy = Vector3.zero; //不让拖拽移动
            hairBandDrag.TouchEffectRotationBy = Vector3.zero; //不让拖拽移动
            hairBandDrag.OnTouchBegin += delegate (DragObject sender) {
                mFingerTip.EnableTip = false;
                mCircleTip.EnableTip = false;
                Common.PlaySoundEffect ("Common:button");
                return false;
            };
            hairBandDrag.OnTouchEnd += HairBandDragCompleted;
        });
    }

    /// <summary>
    /// Releasing anywhere snaps the band to HairBandEnd. Returning true, unlike the other handlers,
    /// is passed back to DragObject, and its effect is defined there.
    /// </summary>
    protected bool HairBandDragCompleted (DragObject sender) {
        sender.GetComponent<BoxCollider> ().enabled = false;
        Vector3 fromPos = WJUtils.FindGameObjectByName (mOthers, "HairBandEnd").transform.localPosition;
        hairBand.transform.DOLocalMove (fromPos, 0.5f).OnComplete (() => {
            CreateGold (sender.transform.localPosition);
            Common.PlaySoundEffect ("P002:rubbish_throw_05");
            Common.PlaySoundEffect ("P002:baby_oohhoo");
            hairBand.transform.localScale = Vector3.one;
            // Kills the tweens on the band's own transform before the band is handed to the panda.
            // The child scale tween was started separately and is not affected.
            hairBand.transform.DOKill ();
            mPandaManager.PandaWearHairBand ();
            WJUtils.FindGameObjectByName (hairBand, "HairBand").GetComponent<TweenScale> ().enabled = false;
            Invoke ("Stick", 0.5f);
        });
        // Resets the child scale to one in parallel with the move, undoing any scale left by its
        // TweenScale.
        WJUtils.FindGameObjectByName (hairBand, "HairBand").transform.DOScale (Vector3.one, 0.5f);
        return true;
    }

    //stick  使出 力士雷电 击飞黑气 ------------------
     protected void Stick () {
        Vector3 startPos = stick.transform.position;
        Vector3 endPos = panda.transform.position;
        FingerTip.Generate(fingerTips, "HandMove", true, startPos, endPos);
        mFingerTip.EnableTip = true;
        // The hair band sparkles stop here, at the start of the next stage, not when the band
        // lands.
        starHairBandPs.Stop ();
        starHairBandPs.gameObject.SetActive (false);
        tips.SetActive (true);
        WJUtils.FindGameObjectByName (tips, "TipsRed").SetActive (true);
        stickCollider.SetActive (true);
          Common.PlaySoundEffect ("P002:vo-girl-shake-it");
        stick.SetActive (true);
        Vector2 fromPos = stick.transform.localPosition;
        stick.transform.localPosition = new Vector2 (mRight.transform.localPosition.x, fromPos.y);
        stick.transform.DOLocalMoveX (fromPos.x, 0.5f).OnComplete (() => {
            DragObject dragStick = stick.GetComponent<DragObject>();
            if (dragStick == null)
            {
                dragStick = stick.AddComponent<DragObject>();
            }
            dragStick.TouchEffectPositionBy = Vector3.zero;
            dragStick.TouchEffectRotationBy = Vector3.zero;
            dragStick.OnTouchBegin += delegate (DragObject sender) {
                mFingerTip.EnableTip = false;
                Common.PlaySoundEffect ("Common:button");
                return false;
            };
            dragStick.OnMoving += OnDragStickMoving;
            dragStick.OnTouchEnd += delegate (DragObject sender) {
                mFingerTip.EnableTip = true;
                if (isFinish) {
                    dragStick.GetComponent<BoxCollider> ().enabled = false;
                    mFingerTip.EnableTip = false;
                }
                starStickPs.Stop ();
                Common.StopSoundEffect ("P002:pour_1");
                return false;
            };
            dragStick.OnGoBack += OnDragStickGoBack;
        });
    }

    protected bool OnDragStickMoving (DragObject sender, Vector2 delta) {
        starStickPs.Play ();
        if (!Common.IsPlaySoundEffect ("P002:pour_1")) {
            Common.PlaySoundEffect ("P002:pour_1");
        }
        // ColliderPos sits under a child that shares the tool's name, so the tool hierarchy must
        // keep that layout. The point is projected through the UI camera and cast back as a ray,
        // so only objects on the Collider layer within 1000 units count.
        GameObject colliderPosGo = WJUtils.FindGameObjectByName (WJUtils.FindGameObjectByName (sender.gameObject, sender.gameObject.name), "ColliderPos");
        Ray ray = UICamera.mainCamera.ScreenPointToRay (UICamera.mainCamera.WorldToScreenPoint (colliderPosGo.transform.position));
        RaycastHit hit;
        // 发射射线，对准StickCollider时用别针
        if (Physics.Raycast (ray, out hit, 1000, 1 << LayerMask.NameToLayer ("Collider"))) {
            if (hit.collider.name == "StickCollider") {
                if (delta.magnitude > stickMoveDelta) {
                    // Fades TipsGreen in and TipsRed out as the count grows.
                    CrossFade (stickCount++, stick, stickMoveTimes, WJUtils.FindGameObjectByName (tips, "TipsGreen"), WJUtils.FindGameObjectByName (tips, "TipsRed"));
                }
            }
        }
        if (isFinish) {
            // Once finished, the press is released so the tool goes back on its own, which fires
            // OnGoBack.
            sender.SetPressFalse ();
        }
        return false;
    }

    /// <summary>
    /// Clearing isFinish first makes the exit run once. The cloud appears as the stick starts
    /// sliding away.
    /// </summary>
    protected bool OnDragStickGoBack (DragObject sender) {
        if (isFinish) {
            isFinish = false;
            sender.transform.DOLocalMoveY (mBottom.transform.localPosition.y - 200, 0.5f).OnPlay (() => {
                CloudAppear ();
            }).OnComplete (() => {
                sender.gameObject.SetActive (false);
            });
        }
        return false;
    }

    protected void CloudAppear () {
        WJUtils.FindGameObjectByName (tips, "TipsGreen").SetActive (false);
        FadeIn (cloud, 1, 0.5f, delegate () {
            rainSlowPs.Play ();
        });
        Common.PlaySoundEffect ("P002:thunder");
        mPandaManager.ThunderstruckBefore ();
        // Thunder follows one second after the cloud. After that, ThunderAfter follows at three
        // seconds and Rainning at two, all by Invoke on method names, so renaming these methods
        // silently breaks the chain.
        Invoke ("Thunder", 1);
    }

    protected void Thunder () {
        Common.PlaySoundEffect ("P002:electricity");
        Common.PlaySoundEffect ("P002:baby_oho");
        Common.StopSoundEffect ("P002:thunder");
        // The band is hidden as the lightning strikes.
        hairBand.SetActive (false);
        thunder.SetActive (true);
        mPandaManager.Thunderstruck ();
        Invoke ("ThunderAfter", 3);
    }

    protected void ThunderAfter () {
        GameObject smoke = WJUtils.FindGameObjectByName (mOthers, "Smoke");
        smoke.SetActive (true);
        // The smoke rises 450 over three seconds, then fades out and hides.
        smoke.transform.DOLocalMoveY (smoke.transform.localPosition.y + 450, 3).OnComplete (() => {
            FadeOut (smoke, 1, 0.5f, delegate () {
                smoke.SetActive (false);
            });
        });
        thunder.SetActive (false);
        Common.StopSoundEffect ("P002:electricity");
        Common.PlaySoundEffect ("P002:baby_hannnnn");
        mPandaManager.ThunderstruckOver ();
        Invoke ("Rainning", 2);
    }

    protected void Rainning () {
        rainSlowPs.Stop ();
        rainFastPs.Play ();
        FadeIn (rain, 0.5f, 0.5f, delegate () {
            bobyWaterPs.Play ();
        });
        Common.PlaySoundEffect ("P002:baby_niania");
        Common.PlaySoundEffect ("P002:water");
        mPandaManager.PandaRainning ();
        Invoke ("RainAfter", 3);
    }

    protected void RainAfter () {
        rainFastPs.Stop ();
        rainSlowPs.Play ();
        // The cloud leaves only after the rain overlay has faded out, and WipeBody runs when the
        // cloud leaves.
        FadeOut (rain, 1, 0.2f, delegate () {
            Common.StopSoundEffect ("P002:water");
            mPandaManager.PandaRainAfter ();
            Common.PlaySoundEffect ("P002:magic");
            cloud.transform.DOLocalMoveX (mRight.transform.localPosition.x + 500, 1).OnComplete (WipeBody);
        });
    }

    // 擦拭身体
    protected void WipeBody () {
        rainSlowPs.Stop ();
        mPandaManager.PandaWipe ();
        cloud.SetActive (false);
        duster.SetActive (true);
        Common.PlaySoundEffect ("P002:baby_houpapa");
        //=====G可拖拽手势引导======
        FingerTip.Generate(fingerTips, "HandMove", true, duster.transform.position, panda.transform.position);
        mFingerTip.EnableTip = true;
        Vector2 toPos = duster.transform.localPosition;
        duster.transform.localPosition = new Vector2 (mRight.transform.localPosition.x, toPos.y);
        duster.transform.DOLocalMoveX (toPos.x, 0.5f).OnComplete (() => {
            // GetComponent alone is used here, so the duster must already carry a DragObject in
            // the scene. Only its rotation effect is left as set there.
            DragObject dusterDrag = duster.GetComponent<DragObject> ();
            dusterDrag.TouchEffectPositionBy = Vector3.zero;
            dusterDrag.OnTouchBegin += delegate (DragObject sender) {
                mFingerTip.EnableTip = false;
                Common.PlaySoundEffect ("Common:button");
                return false;
            };
            dusterDrag.OnMoving += OnDragDusterMoving;
            dusterDrag.OnTouchEnd += delegate (DragObject sender) {
                mFingerTip.EnableTip = true;
                if (isFinish) {
                    // Body drips stop on the first release after the towelling is done.
                    bobyWaterPs.Stop ();
                    mFingerTip.EnableTip = false;
                }
                Common.StopSoundEffect ("P002:vail_rub");
                starDusterPs.Stop ();
                return false;
            };
            dusterDrag.OnGoBack += OnDragDusterGoBack;
        });
        bodyCollider.SetActive (true);
    }

    protected bool OnDragDusterMoving (DragObject sender, Vector2 delta) {
        GameObject colliderPosGo = WJUtils.FindGameObjectByName (WJUtils.FindGameObjectByName (sender.gameObject, sender.gameObject.name), "ColliderPos");
        Ray ray = UICamera.mainCamera.ScreenPointToRay (UICamera.mainCamera.WorldToScreenPoint (colliderPosGo.transform.position));
        RaycastHit hit;
        // Sparkles and the rub sound play on any hit on the Collider layer. Progress counts only
        // on BodyCollider.
        if (Physics.Raycast (ray, out hit, 1000, 1 << LayerMask.NameToLayer ("Collider"))) {
            starDusterPs.Play ();
            if (!Common.IsPlaySoundEffect ("P002:vail_rub")) {
                Common.PlaySoundEffect ("P002:vail_rub");
            }
            if (hit.collider.name == "BodyCollider") {
                if (delta.magnitude > dusterMoveDelta) {
                    // Towelling fades Hair_02 in and Hair_03 out. Combing later fades Hair_04 in
                    // over Hair_02.
                    CrossFade (dusterCount++, duster, dusterMoveTimes, WJUtils.FindGameObjectByName (mHair, "Hair_02"), WJUtils.FindGameObjectByName (mHair, "Hair_03"));
                }
            }
        }
        if (isFinish) {
            sender.SetPressFalse ();
        }
        return false;
    }

    protected bool OnDragDusterGoBack (DragObject sender) {
        if (isFinish) {
            isFinish = false;
            // The duster slides 200 past the right anchor. Combing starts only after it is hidden.
            sender.transform.DOLocalMoveX (mRight.transform.localPosition.x + 200, 0.5f).OnComplete (() => {
                sender.gameObject.SetActive (false);
                CombHair ();
            });
        }
        return false;
    }

    protected void CombHair () {
        mPandaManager.PandaComb ();
        Vector2 TargetPos = WJUtils.FindGameObjectByName (panda, "Head").transform.position;
        FingerTip.Generate(fingerTips, "HandMove", true, comb.transform.position, TargetPos);
        mFingerTip.EnableTip = true;
        comb.SetActive (true);
        Common.PlaySoundEffect ("P002:baby_ayideidei");
        Common.PlaySoundEffect ("P002:vo-girl-brush-her-hair-please");
        Vector2 toPos = comb.transform.localPosition;
        comb.transform.localPosition = new Vector2 (mRight.transform.localPosition.x, toPos.y);
        comb.transform.DOLocalMoveX (toPos.x, 0.5f).OnComplete (() => {
            DragObject combDrag = comb.GetComponent<DragObject> ();
            if (combDrag == null) {
                combDrag = comb.AddComponent<DragObject> ();
            }
            combDrag.TouchEffectPositionBy = Vector3.zero;
            combDrag.OnTouchBegin += delegate (DragObject sender) {
                mFingerTip.EnableTip = false;
                Common.PlaySoundEffect ("Common:button");
                return false;
            };
            combDrag.OnMoving += OnDragCombMoving;
            combDrag.OnTouchEnd += delegate (DragObject sender) {
                mFingerTip.EnableTip = true;
                if (isFinish) {
                    mFingerTip.EnableTip = false;
                }
                starCombPs.Stop ();
                Common.StopSoundEffect ("P002:comb");
                return false;
            };
            combDrag.OnGoBack += OnDragCombGoBack;
        });
        hairCollider.SetActive (true);
    }

    protected bool OnDragCombMoving (DragObject sender, Vector2 delta) {
        GameObject colliderPosGo = WJUtils.FindGameObjectByName (WJUtils.FindGameObjectByName (sender.gameObject, sender.gameObject.name), "ColliderPos");
        Ray ray = UICamera.mainCamera.ScreenPointToRay (UICamera.mainCamera.WorldToScreenPoint (colliderPosGo.transform.position));
        RaycastHit hit;
        if (Physics.Raycast (ray, out hit, 1000, 1 << LayerMask.NameToLayer ("Collider"))) {
            starCombPs.Play ();
            if (!Common.IsPlaySoundEffect ("P002:comb")) {
                Common.PlaySoundEffect ("P002:comb");
            }
            if (hit.collider.name == "HairCollider") {
                if (delta.magnitude > combMoveDelta) {
                    CrossFade (combCount++, comb, combMoveTimes, WJUtils.FindGameObjectByName (mHair, "Hair_04"), WJUtils.FindGameObjectByName (mHair, "Hair_02"));
                }
            }
        }
        if (isFinish) {
            sender.SetPressFalse ();
        }
        return false;
    }

    protected bool OnDragCombGoBack (DragObject sender) {
        if (isFinish) {
            isFinish = false;
            sender.transform.DOLocalMoveX (mRight.transform.localPosition.x + 200, 0.5f).OnComplete (() => {
                // GameEnd runs before the comb is hidden, both in the same callback.
                GameEnd ();
                sender.gameObject.SetActive (false);
            });
        }
        return false;
    }

    protected void GameEnd () {
        Common.PlaySoundEffect ("P002:baby_mama2");
        Common.PlaySoundEffect ("P002:vo-girl-good-job-lu-is-clean-now");
        mPandaManager.PandaHappy ();
        mGameEndEffect.SetActive (true);
        mGameEnd.LightEffect ();
        mGameEnd.StarDownEffect (mTop.transform.localPosition, mBottom.transform.localPosition + new Vector3 (0, 100, 0), 1);
    }

    // crossfade
    protected void CrossFade (int count, GameObject tool, int moveMaxTimes, GameObject goAppear = null, GameObject goDisappear = null) {
        if (goAppear != null || goDisappear != null) {
            if (!goAppear.activeSelf) {
                goAppear.SetActive (true);
            }
        }
        // The percentage is computed in whole numbers, then scaled by 0.01. For example, 1 of 3
        // gives 100 / 3 = 33, so an alpha of 0.33. 3 of 10 gives 0.3, and alpha reaches 1 when
        // count equals moveMaxTimes.
        float value = count * 100 / moveMaxTimes * 0.01f <= 1 ? count * 100 / moveMaxTimes * 0.01f : 1;
        goAppear.GetComponent<UIWidget> ().color = new Color (1, 1, 1, value);
        goDisappear.GetComponent<UIWidget> ().color = new Color (1, 1, 1, 1 - value);
        // The count arrives before its increment and equality is tested, so completion comes on
        // the move after the alpha reaches 1. A count that skipped past the maximum would never
        // finish.
        if (count == moveMaxTimes) {
            // The tool's collider is disabled and all stage colliders are hidden, so later moves
            // stop counting.
            tool.GetComponent<BoxCollider> ().enabled = false;
            isFinish = true;
            CreateGold (panda.transform.localPosition);
            foreach (Transform child in colliderManager.transform) {
                child.gameObject.SetActive (false);
            }
            goDisappear.SetActive (false);
        }
    }

    public delegate void ToolsCallBack ();
}
