using UnityEngine;
using System.Xml.Serialization;
using DG.Tweening;

public class P004Scene : PBaseScene
{
    public GameObject mPanda;
    GameObject mElephant;

    GameObject wodden;
    GameObject waterBack;
    GameObject waterFront1;
    GameObject waterFront2;
    GameEndEffect mGameEnd;
    GameObject mOthers;
    GameObject mTools;
    GameObject mPandas;
    P004PandaManager mPandaManager;
    GameObject mCoinManager;

    XMCanvas mDusterCanvas;
    Texture mDusterTargetTexture;
    Texture2D mDusterSaveTexture;

    XMCanvas mSoapCanvas;
    Texture2D mSoapSaveTexture;
    Texture mSoapTargetTexture;

    XMCanvas mWashCanvas;
    Texture2D mWashSaveTexture;
    Texture mWashTargetTexture;

    bool mIsSaved = false;

    bool isFinish = false;

    bool isFirstDrag = true;

    bool mIsNeedRun = true;

    GameObject mHair;
    GameObject airDryer;
    GameObject comb;

    int airDryCount = 0;
    int combCount = 0;

    #region Paricle
    ParticleSystem bubbleBodyPs;
    ParticleSystem waterElephantPs;
    ParticleSystem dusterPs;
    ParticleSystem windDryerPs;
    ParticleSystem combPs;
    ParticleSystem bubblePinkPs;
    ParticleSystem shootWaterPs;
    #endregion

    #region 手指和FingerTip
    GameObject fingerTip;
    FingerTip mFingerTip;
    #endregion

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

    protected override PageNumber GetPageNum()
    {
        return PageNumber.P004;
    }

    protected void Initialize()
    {
        mPandas = WJUtils.FindGameObjectByName(mCenter, "Pandas");
        mPanda = WJUtils.FindGameObjectByName(mCenter, "Panda");
        mPandaManager = mPanda.GetComponent<P004PandaManager>();
        mGameEnd = mGameEndEffect.GetComponent<GameEndEffect>();
        mCoinManager = WJUtils.FindGameObjectByName(mCenter, "CoinManager");
        mElephant = WJUtils.FindGameObjectByName(mCenter, "layer_elephant");
        mOthers = WJUtils.FindGameObjectByName(mCenter, "Others");
        mTools = WJUtils.FindGameObjectByName(mCenter, "Tools");
        mHair = WJUtils.FindGameObjectByName(WJUtils.FindGameObjectByName(mPanda, "Head"), "Hair");
        airDryer = WJUtils.FindGameObjectByName(mTools, "Dryer");
        comb = WJUtils.FindGameObjectByName(mTools, "Comb");

        // All optional props and tools start hidden. Each step turns on only what it needs.
        foreach (Transform trans in mOthers.transform)
        {
            trans.gameObject.SetActive(false);
        }
        foreach (Transform trans in mTools.transform)
        {
            trans.gameObject.SetActive(false);
        }

        wodden = WJUtils.FindGameObjectByName(mCenter, "layer_wooden");
        waterBack = WJUtils.FindGameObjectByName(wodden, "wooden_water_back");
        waterBack.SetActive(false);
        waterFront1 = WJUtils.FindGameObjectByName(wodden, "wooden_water_front1");
        waterFront1.SetActive(false);
        waterFront2 = WJUtils.FindGameObjectByName(wodden, "wooden_water_front2");
        waterFront2.SetActive(false);

        GameObject elephantWater = WJUtils.FindGameObjectByName(mOthers, "ElephantWater");
        mDusterCanvas = WJUtils.FindGameObjectByName(elephantWater, "ElephantWater1").GetComponent<XMCanvas>();
        mDusterCanvas.SetDefaultCanvasMaterial();
        Texture mDusterOriginTexture = mDusterCanvas.CanvasMaterial.GetTexture("_MainTex");
        mDusterTargetTexture = mDusterCanvas.CanvasMaterial.GetTexture("_TargetTex");
        // The save texture matches the original canvas texture size, so SaveResultToTexture writes
        // at full resolution.
        mDusterSaveTexture = new Texture2D(mDusterOriginTexture.width, mDusterOriginTexture.height, TextureFormat.ARGB32, false, false);

        mSoapCanvas = WJUtils.FindGameObjectByName(mPanda, "HeadSoap").GetComponent<XMCanvas>();
        mSoapCanvas.SetDefaultCanvasMaterial();
        Texture mSoapOriginTexture = mSoapCanvas.CanvasMaterial.GetTexture("_MainTex");
        mSoapTargetTexture = mSoapCanvas.CanvasMaterial.GetTexture("_TargetTex");
        mSoapSaveTexture = new Texture2D(mSoapOriginTexture.width, mSoapOriginTexture.height, TextureFormat.ARGB32, false, false);

        // This looks up the same "HeadSoap" XMCanvas as mSoapCanvas, so both fields point to the
        // same component. The wash step reuses the soap canvas by giving it new origin and target
        // textures in WashPanda.
        mWashCanvas = WJUtils.FindGameObjectByName(mPanda, "HeadSoap").GetComponent<XMCanvas>();

        fingerTip = WJUtils.InstantiatePrefab("UI/Prefab/FingerTip", mCenter);
        mFingerTip = fingerTip.GetComponent<FingerTip>();
    }

    protected void InitParticles()
    {
        dusterPs = Common.ShowParticles("Particles/p004/star_duster", WJUtils.FindGameObjectByName(WJUtils.FindGameObjectByName(mTools, "Duster"), "Duster"), -1, false);
        bubbleBodyPs = Common.ShowParticles("Particles/p004/bubble_body_pink", mPanda, -1, false);
        bubbleBodyPs.transform.localEulerAngles = new Vector3(-90f, 0f, 0f);
        bubbleBodyPs.transform.localPosition = new Vector3(0f, -130f, 0f);

        bubblePinkPs = Common.ShowParticles("Particles/p004/bubble_pink", WJUtils.FindGameObjectByName(WJUtils.FindGameObjectByName(mTools, "Soap"), "Soap"), -1, false);
        bubblePinkPs.transform.localEulerAngles = new Vector3(-90f, 0f, 0f);
        bubblePinkPs.transform.localPosition = WJUtils.FindGameObjectByName(bubblePinkPs.transform.parent.gameObject, "ColliderPos").transform.localPosition;

        waterElephantPs = Common.ShowParticles("Particles/p004/water_elephant", WJUtils.FindGameObjectByName(WJUtils.FindGameObjectByName(mTools, "elephant_nose_water"), "elephant_nose_water"), -1, false);
        waterElephantPs.transform.localPosition = new Vector3(-508, -232, 0);
        waterElephantPs.transform.localEulerAngles = new Vector3(40, -90, -90);

        shootWaterPs = Common.ShowParticles("Particles/p004/shoot_water_elephant", WJUtils.FindGameObjectByName(WJUtils.FindGameObjectByName(mTools, "elephant_nose_water"), "elephant_nose_water"), -1, false);
        shootWaterPs.transform.localPosition = new Vector3(-506, -157, 0);
        shootWaterPs.transform.localEulerAngles = new Vector3(40, -90, -90);

        windDryerPs = Common.ShowParticles("Particles/P004/wind_dryer_elephant", WJUtils.FindGameObjectByName(WJUtils.FindGameObjectByName(mTools, "Dryer"), "Dryer"), -1, false);
        windDryerPs.transform.localPosition = new Vector3(-510, -8, 0);
        windDryerPs.transform.localEulerAngles = new Vector3(0, -90, -90);

        combPs = Common.ShowParticles("Particles/p004/star_combelephant", WJUtils.FindGameObjectByName(WJUtils.FindGameObjectByName(mTools, "Comb"), "Comb"), -1, false);
    }

    /// <summary>
    /// The panda and elephant are hidden first, so PandaDown controls when each one first appears.
    /// </summary>
    protected void GameStart()
    {
        Common.PlaySoundEffect("P004:baby_ha");
        mElephant.SetActive(false);
        mPanda.SetActive(false);
        PandaDown();
    }

    protected void PandaDown()
    {
        mPanda.SetActive(true);
        mElephant.SetActive(false);
        waterBack.SetActive(true);

        mPandaManager.PandaDown();
        WJUtils.FindGameObjectByName(mCenter, "layer_wooden").SetActive(true);
        GameObject pandaWater = WJUtils.FindGameObjectByName(mOthers, "PandaWater");
        Vector3 finalPos = mPanda.transform.localPosition;
        // The panda starts 200 units above the top anchor and falls to its scene position. The
        // water splash waits for the landing, and the elephant's drop waits until the splash has
        // drained away.
        mPanda.transform.localPosition = new Vector3(finalPos.x, mTop.transform.localPosition.y + 200f);
        mPanda.transform.DOLocalMoveY(finalPos.y, 0.6f).SetEase(Ease.Linear).OnComplete(() => {
            Common.PlaySoundEffect("P004:rubbish_throw_05");
            mPandaManager.PandaDownAfter();
            pandaWater.SetActive(true);
            pandaWater.transform.localScale = Vector3.zero;
            // The splash starts at scale zero and grows with an elastic ease. OnPlay fires only
            // when the 0.5 second delay is over, so the sound matches the visible growth.
            pandaWater.transform.DOScale(Vector3.one, 1).SetDelay(0.5f).SetEase(Ease.OutElastic).OnPlay(() =>
            {
                Common.PlaySoundEffect("P004:water_little");
            }).OnComplete(() => { 
                pandaWater.transform.DOLocalMoveY(mBottom.transform.localPosition.y - 300, 0.5f).SetDelay(0.5f).OnComplete(()=> {
                    pandaWater.SetActive(false);
                    Invoke("ElephantDown", 0.2f);
                }); });
        });
    }

    protected void ElephantDown() {
        ElephantBlink(WJUtils.FindGameObjectByName(mElephant, "elephant_eyesclose"));
        mPandaManager.ElephantDownBefore();
        Common.PlaySoundEffect("P004:baby_oohhoo");
        GameObject elephantWater = WJUtils.FindGameObjectByName(mOthers, "ElephantWater");
        GameObject elephantDownPos = WJUtils.FindGameObjectByName(mCenter, "elephant_down_pos");
        elephantDownPos.SetActive(true);
        Vector3 finalPos = elephantDownPos.transform.localPosition;
        elephantDownPos.transform.localPosition = new Vector3(finalPos.x, mTop.transform.localPosition.y + 300);
        elephantDownPos.transform.DOLocalMoveY(finalPos.y, 1).OnComplete(()=> { 
            Common.PlaySoundEffect("P004:rubbish_throw_04");
            elephantWater.transform.localScale = Vector3.zero;
            // The water layers are turned on in OnPlay, so they appear only once the delayed
            // scale-up starts, not while the elephant is still falling.
            elephantWater.transform.DOScale(Vector3.one, 1).SetDelay(0.5f).SetEase(Ease.OutElastic).OnPlay(() =>
            {
                elephantWater.SetActive(true);
                waterBack.SetActive(true);
                waterFront1.SetActive(true);
                Common.PlaySoundEffect("P004:water_little");
                mPandaManager.ElephantDownAfter();
            }).OnComplete(()=> { 
                Invoke("DusterMoveIn", 1);
            }); });
    }

    protected void DusterMoveIn() {
        // The ear and nose loops never end (-1 loops, Yoyo). They stay in place until mElephant is
        // hidden.
        WJUtils.FindGameObjectByName(mElephant, "elephant_ear_left").transform.DOScale(Vector3.one * 1.95f, 1).SetLoops(-1, LoopType.Yoyo).SetEase(Ease.Linear);
        WJUtils.FindGameObjectByName(mElephant, "elephant_ear_right").transform.DOScale(Vector3.one * 1.95f, 1).SetLoops(-1, LoopType.Yoyo).SetEase(Ease.Linear);
        WJUtils.FindGameObjectByName(mElephant, "elephant_nose").transform.DORotate(WJUtils.FindGameObjectByName(mElephant, "elephant_nose").transform.localEulerAngles + new Vector3(0, 0, -5), 1).SetLoops(-1, LoopType.Yoyo).SetEase(Ease.Linear);

        GameObject elephantWaterBlue = WJUtils.FindGameObjectByName(mOthers, "ElephantWater");
        GameObject elephantWater1 = WJUtils.FindGameObjectByName(elephantWaterBlue, "ElephantWater2");
        Transform waterDusterTrans = elephantWater1.transform.GetChild(0);
        GameObject dusterWater = waterDusterTrans.gameObject;
        FadeOut(dusterWater, 1, 0.5f);
        WJUtils.FindGameObjectByName(mCenter, "elephant_down_pos").SetActive(false);
        mElephant.SetActive(true);
        Common.PlaySoundEffect("P004:baby_oh");

        mPandaManager.PandaMoveLeft();
        GameObject pandaInLeft = WJUtils.FindGameObjectByName(mPandas, "Panda_inLeft");
        mPanda.transform.localPosition = pandaInLeft.transform.localPosition;
        mPanda.transform.localScale = pandaInLeft.transform.localScale;

        mPandaManager.WipeWaterBefore();
        Common.PlaySoundEffect("P004:vo-girl-oops-can-you-wipe-it");
        GameObject duster = WJUtils.FindGameObjectByName(mTools, "Duster");
        duster.SetActive(true);
        Vector2 finalPos = duster.transform.localPosition;
        duster.transform.localPosition = new Vector2(mRight.transform.localPosition.x + 100, finalPos.y);
        duster.transform.DOLocalMoveX(finalPos.x, 0.5f).OnComplete(()=> {
            // The finger hint is created only after the slide-in finishes, so it points from the
            // tool's final position.
            FingerTip.Generate(fingerTip, "HandMove", true, duster.transform.position, mCenter.transform.position, 3f, false);
            mFingerTip.EnableTip = true;
            DragObject dragObject = duster.GetComponent<DragObject>();
            // The DragObject is reused if one already exists. The later steps always add a new
            // component.
            if (dragObject == null)
            {
                dragObject = duster.AddComponent<DragObject>();
            }
            dragObject.OnTouchBegin += OnDragDusterBegin;
            dragObject.OnMoving += OnDragDusterMoving;
            dragObject.OnTouchEnd += OnDragDusterEnd;
            dragObject.OnGoBack += OnDragDusterGoBack;
        });
    }

    protected bool OnDragDusterBegin(DragObject sender) {
        Common.PlaySoundEffect("Common:button");
        mFingerTip.EnableTip = false;

        // mIsSaved is shared by every wiping step. Each step's finish path sets it back to false
        // before the next tool appears.
        if (mIsSaved)
        {
            // 说明已经保存过了，继续上次保存的记录开始。
            mDusterCanvas.CanvasMaterial.SetTexture("_MainTex", mDusterSaveTexture);
        }

        // 开始拖动的时候，先把TargetTexture还原回去，这样才能有正确的判定条件，可以根据handle和saveTexture求出当前不透明度（只有saveTexture已经保存好了，不然切换进苏后结果是错的）
        mDusterCanvas.CanvasMaterial.SetTexture("_TargetTex", mDusterTargetTexture);
        mDusterCanvas.ClearDrawRender();
        return false;
    }

    protected bool OnDragDusterMoving(DragObject sender, Vector2 delta)
    {
        // ColliderPos lives under a child with the same name as the tool. That child's world point
        // is projected to the screen and cast back as a ray, so painting follows the tool tip
        // rather than the finger.
        GameObject objCollider = WJUtils.FindGameObjectByName(WJUtils.FindGameObjectByName(sender.gameObject, sender.gameObject.name), "ColliderPos");
        Ray ray = UICamera.mainCamera.ScreenPointToRay(UICamera.mainCamera.WorldToScreenPoint(objCollider.transform.position));
        // The particles and sound play only while the ray actually paints on the canvas.
        if (mDusterCanvas.DrawPoint(ray, Color.red, Vector2.one * 1.8f))
        {
            if (!dusterPs.isPlaying)
            {
                dusterPs.Play();
            }
            if (!Common.IsPlaySoundEffect("P004:wipe_glass"))
            {
                Common.PlaySoundEffect("P004:wipe_glass");
            }
        }

        // While dragging, completion is tested against WaterTMid. On release the threshold is
        // WaterTMid * WaterFactor, so a stroke can also finish the step at the moment it ends.
        if (mDusterCanvas.IsFinishDraw(WaterTMid) && !isFinish)
        {
            isFinish = true;
            mDusterCanvas.CanvasMaterial.SetTexture("_MainTex", mDusterTargetTexture);
            CreateGold(mCenter.transform.localPosition);
        }

        // mIsNeedRun makes sure only one delayed release is scheduled. After three seconds it
        // forces the drag to end and turns the collider off, even if the player is still holding
        // the tool.
        if (isFinish && mIsNeedRun)
        {
            mIsNeedRun = false;
            // The schedule belongs to this scene's GameObject. The end handler clears it with
            // stopAllSchedule if the player lets go first.
            Schedule.scheduleOnce(this.gameObject, (a) => DelaySetPressFalse(sender), 3);
        }
        return false;
    }

    /// <summary>
    /// This is used both as the forced release from the schedule and as the lock that stops the
    /// tool from being dragged again.
    /// </summary>
    protected void DelaySetPressFalse(DragObject sender)
    {
        Debug.Log("DelaySetPressFalse  ============ ");
        sender.SetPressFalse();
        sender.GetComponent<BoxCollider>().enabled = false;
    }

    protected bool OnDragDusterEnd(DragObject sender)
    {
        dusterPs.Stop();
        if (Common.IsPlaySoundEffect("P004:wipe_glass"))
        {
            Common.StopSoundEffect("P004:wipe_glass");
        }
        // Progress is saved on every release. The next touch starts from this texture instead of
        // the original, so strokes add up across drags.
        mDusterCanvas.SaveResultToTexture(ref mDusterSaveTexture);
        mIsSaved = true;
        mFingerTip.EnableTip = true;

        // Once the step is finished, the pending forced release is cancelled and the tool is
        // locked. mIsSaved is cleared so the next step does not load this step's saved texture.
        if (isFinish)
        {
            Schedule.stopAllSchedule(this.gameObject);
            sender.GetComponent<BoxCollider>().enabled = false;
            mFingerTip.EnableTip = false;
            mIsSaved = false;
        }

        if (mDusterCanvas.IsFinishDraw(WaterTMid * WaterFactor) && !isFinish)
        {
            // This finish-on-release path also locks the tool and awards coins at the canvas
            // position. The move path awards them at the center.
            sender.GetComponent<BoxCollider>().enabled = false;
            CreateGold(mDusterCanvas.transform.localPosition);
            mDusterCanvas.CanvasMaterial.SetTexture("_MainTex", mDusterTargetTexture);
            isFinish = true;
        }
        return false;
    }

    /// <summary>
    /// The tool only leaves after the step is finished. Before that, a go-back just returns it to
    /// its start point. The shared flags are reset here so the next tool starts fresh.
    /// </summary>
    protected bool OnDragDusterGoBack(DragObject sender) {
        if (isFinish)
        {
            isFinish = false;
            mIsSaved = false;
            mIsNeedRun = true;
            // The duster moves 150 units past the right edge. The tools in later steps move 700
            // units.
            sender.transform.DOLocalMoveX(mRight.transform.localPosition.x + 150, 0.5f).OnPlay(() => {
                mPandaManager.WipeWaterAfter();
                Common.PlaySoundEffect("P004:baby_han");
            }).OnComplete(() => {
                mDusterCanvas.gameObject.SetActive(false);
                Invoke("DelaySoapPanda", 0.8f);
                sender.gameObject.SetActive(false);
            });
        }
        return false;
    }

    protected void DelaySoapPanda() {
        // The soap step runs inside ChangeScreen, so the tub switches to the big-wooden layout
        // behind the screen transition.
        ChangeScreen(SoapPanda);
    }

    protected void SoapPanda()
    {
        mPandaManager.PandaSoapBefore();
        WJUtils.FindGameObjectByName(mCenter, "layer_wooden").SetActive(false);
        WJUtils.FindGameObjectByName(mCenter, "layer_wooden_big").SetActive(true);
        waterFront1.SetActive(false);
        waterFront2.SetActive(true);
        mElephant.SetActive(false);
        WJUtils.FindGameObjectByName(mTools, "Duster").SetActive(false);
        WJUtils.FindGameObjectByName(mOthers, "ElephantWater").SetActive(false);

        GameObject pandaInWodden = WJUtils.FindGameObjectByName(mPandas, "Panda_inWooden");
        mPanda.transform.localScale = pandaInWodden.transform.localScale;
        mPanda.transform.localPosition = pandaInWodden.transform.localPosition;

        Common.PlaySoundEffect("P004:baby_yiyiyaya");
        Common.PlaySoundEffect("P004:vo-girl-use-sponge");

        GameObject soap = WJUtils.FindGameObjectByName(mTools, "Soap");
        GameObject mHeadSoap = WJUtils.FindGameObjectByName(mPanda, "HeadSoap");
        soap.SetActive(true);
        mHeadSoap.SetActive(true);
        Vector2 finalPos = soap.transform.localPosition;
        soap.transform.localPosition = new Vector2(finalPos.x, mTop.transform.localPosition.y + 400);
        soap.transform.DOLocalMoveY(finalPos.y, 0.5f).OnComplete(() => {
            FingerTip.Generate(fingerTip, "HandMove", true, soap.transform.position, mPanda.transform.position, 3f, false);
            mFingerTip.EnableTip = true;
            bubblePinkPs.Play();
            // A new DragObject is added and its BoxCollider is enabled explicitly. The tool
            // GameObject must already carry a BoxCollider.
            DragObject dragObject = soap.AddComponent<DragObject>();
            dragObject.GetComponent<BoxCollider>().enabled = true;
            dragObject.OnTouchBegin += OnDragSoapBegin;
            dragObject.OnMoving += OnDragSoapMoving;
            dragObject.OnTouchEnd += OnDragSoapEnd;
            dragObject.OnGoBack += OnDragSoapGoBack;
        });
    }

    protected bool OnDragSoapBegin(DragObject sender)
    {
        Common.PlaySoundEffect("Common:button");
        mFingerTip.EnableTip = false;

        if (mIsSaved)
        {
            // 说明已经保存过了，继续上次保存的记录开始。
            mSoapCanvas.CanvasMaterial.SetTexture("_MainTex", mSoapSaveTexture);
        }

        // 开始拖动的时候，先把TargetTexture还原回去，这样才能有正确的判定条件，可以根据handle和saveTexture求出当前不透明度（只有saveTexture已经保存好了，不然切换进苏后结果是错的）
        mSoapCanvas.CanvasMaterial.SetTexture("_TargetTex", mSoapTargetTexture);
        mSoapCanvas.ClearDrawRender();
        return false;
    }

    protected bool OnDragSoapMoving(DragObject sender, Vector2 delta)
    {
        GameObject objCollider = WJUtils.FindGameObjectByName(WJUtils.FindGameObjectByName(sender.gameObject, sender.gameObject.gameObject.name), "ColliderPos");
        Ray ray = UICamera.mainCamera.ScreenPointToRay(UICamera.mainCamera.WorldToScreenPoint(objCollider.transform.position));
        if (mSoapCanvas.DrawPoint(ray, Color.red, Vector2.one * 1.8f))
        {
            if (!Common.IsPlaySoundEffect("P004:soapbubble"))
            {
                Common.PlaySoundEffect("P004:soapbubble");
            }
            if (!bubbleBodyPs.isPlaying)
            {
                bubbleBodyPs.Play();
            }
        }

        if (mSoapCanvas.IsFinishDraw(SoapTMid) && !isFinish)
        {
            CreateGold(mPanda.transform.localPosition);
            isFinish = true;
            mPandaManager.PandaSoapAfter();
        }

        if (isFinish && mIsNeedRun)
        {
            mIsNeedRun = false;
            Schedule.scheduleOnce(this.gameObject, (a) => DelaySetPressFalse(sender), 3);
        }
        return false;
    }

    protected bool OnDragSoapEnd(DragObject sender)
    {
        mFingerTip.EnableTip = true;
        if (bubbleBodyPs.isPlaying)
        {
            bubbleBodyPs.Stop();
        }
        if (Common.IsPlaySoundEffect("P004:soapbubble"))
        {
            Common.StopSoundEffect("P004:soapbubble");
        }

        mSoapCanvas.SaveResultToTexture(ref mSoapSaveTexture);
        mIsSaved = true;

        if (isFinish)
        {
            Schedule.stopAllSchedule(this.gameObject);
            sender.GetComponent<BoxCollider>().enabled = false;
            mFingerTip.EnableTip = false;
            mIsSaved = false;
        }

        if (mSoapCanvas.IsFinishDraw(SoapTMid * SoapFactor) && !isFinish)
        {
            sender.GetComponent<BoxCollider>().enabled = false;
            CreateGold(mSoapCanvas.transform.localPosition);
            mSoapCanvas.CanvasMaterial.SetTexture("_MainTex", mSoapTargetTexture);
            isFinish = true;
        }
        return false;
    }

    /// <summary>
    /// The collider is turned off before the slide-out, so the tool cannot be grabbed again while
    /// it animates away.
    /// </summary>
    protected bool OnDragSoapGoBack(DragObject sender)
    {
        if (isFinish)
        {
            sender.GetComponent<BoxCollider>().enabled = false;
            sender.transform.DOLocalMoveX(mRight.transform.localPosition.x + 700, 0.5f).OnComplete(() => {
                Invoke("WashPanda", 0.5f);
                bubblePinkPs.Stop();
                sender.gameObject.SetActive(false);
            });
            isFinish = false;
            mIsSaved = false;
            mIsNeedRun = true;
        }

        return false;
    }

    protected void WashPanda()
    {
        WJUtils.FindGameObjectByName(mTools, "Soap").SetActive(false);
        Common.PlaySoundEffect("P004:click_baby");
        GameObject mWater = WJUtils.FindGameObjectByName(mTools, "elephant_nose_water");
        mWater.SetActive(true);
        mSoapCanvas.Clear();
        // The material is reset and the soap-face texture is reloaded, so washing starts from a
        // fully soaped face. The save texture is then sized to match that new origin.
        mWashCanvas.SetDefaultCanvasMaterial();
        mWashCanvas.SetOriginTexture(GameProgressDate.Instance.GetTextureFilePath() + "/p000_panda/panda_layer_face_soap");
        Texture mWashOriginTexture = mWashCanvas.CanvasMaterial.GetTexture("_MainTex");
        mWashSaveTexture = new Texture2D(mWashOriginTexture.width, mWashOriginTexture.height, TextureFormat.ARGB32, false, false);

        Vector3 finalPos = mWater.transform.localPosition;
        mWater.transform.localPosition = new Vector3(finalPos.x, mTop.transform.localPosition.y + 400);
        mWater.transform.DOLocalMoveY(finalPos.y, 0.5f).OnComplete(() => {
            FingerTip.Generate(fingerTip, "HandMove", true, mWater.transform.position, mPanda.transform.position, 3f, false);
            mFingerTip.EnableTip = true;
            waterElephantPs.Play();
            DragObject dragObject = mWater.AddComponent<DragObject>();
            dragObject.GetComponent<BoxCollider>().enabled = true;
            dragObject.OnTouchBegin += OnDragWashBegin;
            dragObject.OnMoving += OnDragWashMoving;
            dragObject.OnTouchEnd += OnDragWashEnd;
            dragObject.OnGoBack += OnDragWashGoBack;
        });
        // The dirt layer fades out together with the arrival of the water tool, so washing starts
        // on a face with only soap left.
        FadeOut(WJUtils.FindGameObjectByName(mPanda, "Dirty"), 1, 0.5f, 0.5f);
    }

    protected bool OnDragWashBegin(DragObject sender) {
        mFingerTip.EnableTip = false;
        // The idle trickle particle and the shooting jet swap on touch and swap back on release.
        waterElephantPs.Stop();
        shootWaterPs.Play();
        Common.PlaySoundEffect("P004:vo-girl-look-its-an-elephant-shower");
        Common.PlaySoundEffect("Common:button");
        if (mIsSaved)
        {
            // 说明已经保存过了，继续上次保存的记录开始。
            mWashCanvas.CanvasMaterial.SetTexture("_MainTex", mWashSaveTexture);
        }

        // 开始拖动的时候，先把TargetTexture还原回去，这样才能有正确的判定条件，可以根据handle和saveTexture求出当前不透明度（只有saveTexture已经保存好了，不然切换进苏后结果是错的）
        mWashCanvas.SetTargetTexture(GameProgressDate.Instance.GetTextureFilePath() + "/Clean");
        // The target texture is read back after SetTargetTexture, so the end-of-drag check can
        // show it as the finished face.
        mWashTargetTexture = mWashCanvas.CanvasMaterial.GetTexture("_TargetTex");
        mWashCanvas.ClearDrawRender();
        return false;
    }

    protected bool OnDragWashMoving(DragObject sender, Vector2 delta) {
        if (!Common.IsPlaySoundEffect("P004:water"))
        {
            Common.PlaySoundEffect("P004:water");
        }
        GameObject objCollider = WJUtils.FindGameObjectByName(WJUtils.FindGameObjectByName(sender.gameObject, sender.gameObject.gameObject.name), "ColliderPos");
        Ray ray = UICamera.mainCamera.ScreenPointToRay(UICamera.mainCamera.WorldToScreenPoint(objCollider.transform.position));
        if (mWashCanvas.DrawPoint(ray, Color.red, Vector2.one * 2)) {
        }

        if (mWashCanvas.IsFinishDraw(WashTMid) && !isFinish)
        {
            CreateGold(mPanda.transform.localPosition);
            isFinish = true;
        }
        if (isFinish && mIsNeedRun)
        {
            mIsNeedRun = false;
            Schedule.scheduleOnce(this.gameObject, (a) => DelaySetPressFalse(sender), 3);
        }
        return false;
    }

    protected bool OnDragWashEnd(DragObject sender)
    {
        mFingerTip.EnableTip = true;
        shootWaterPs.Stop();
        waterElephantPs.Play();
        if (Common.IsPlaySoundEffect("P004:water"))
        {
            Common.StopSoundEffect("P004:water");
        }

        mWashCanvas.SaveResultToTexture(ref mWashSaveTexture);
        mIsSaved = true;

        if (isFinish)
        {
            Schedule.stopAllSchedule(this.gameObject);
            sender.GetComponent<BoxCollider>().enabled = false;
            mFingerTip.EnableTip = false;
            mIsSaved = false;
        }

        // mSoapCanvas and mWashCanvas are the same component, so this test is on the wash drawing.
        // It uses the looser WashTMid * WashFactor threshold, checked only when the finger lifts.
        if (mSoapCanvas.IsFinishDraw(WashTMid * WashFactor) && !isFinish)
        {
            sender.GetComponent<BoxCollider>().enabled = false;
            CreateGold(mSoapCanvas.transform.localPosition);
            // mWashTargetTexture is set only in OnDragWashBegin, so at least one touch must have
            // started before this line runs.
            mSoapCanvas.CanvasMaterial.SetTexture("_MainTex", mWashTargetTexture);
            isFinish = true;
        }
        return false;
    }

    protected bool OnDragWashGoBack(DragObject sender)
    {
        if (isFinish)
        {
            sender.GetComponent<BoxCollider>().enabled = false;
            sender.transform.DOLocalMoveX(mRight.transform.localPosition.x + 700, 0.5f).OnComplete(() => {
                mWashCanvas.gameObject.SetActive(false);

                // The next step is started from inside the tween callback, after the tool has left
                // the screen.
                ChangeScreen(HairDryPanda);

                sender.gameObject.SetActive(false);
            });
            isFinish = false;
            mIsSaved = false;
            mIsNeedRun = true;
        }

        return false;
    }

    protected void HairDryPanda() {
        Common.PlaySoundEffect("P004:baby_mama");

        mPandaManager.PandaHairDryBefore();
        WJUtils.FindGameObjectByName(mPanda, "HeadSoap").SetActive(false);
        WJUtils.FindGameObjectByName(mCenter, "layer_wooden_big").SetActive(false);
        WJUtils.FindGameObjectByName(mOthers, "Chair").SetActive(true);

        GameObject pandaInChiar = WJUtils.FindGameObjectByName(mPandas, "Panda_inChiar");
        mPanda.transform.localPosition = pandaInChiar.transform.localPosition;
        mPanda.transform.localScale = pandaInChiar.transform.localScale;
        WJUtils.FindGameObjectByName(mPanda, "HeadCollider").SetActive(true);

        airDryer.SetActive(true);
        Vector3 finalPos = airDryer.transform.localPosition;
        airDryer.transform.localPosition = new Vector3(finalPos.x, mTop.transform.localPosition.y + 400);
        airDryer.transform.DOLocalMoveY(finalPos.y, 0.5f).OnComplete(() => {
            FingerTip.Generate(fingerTip, "HandMove", true, airDryer.transform.position, mPanda.transform.position, 3f, false);
            mFingerTip.EnableTip = true;
            DragObject dragAirDryer = airDryer.AddComponent<DragObject>();
            dragAirDryer.GetComponent<BoxCollider>().enabled = true;
            dragAirDryer.OnTouchBegin += (a) => {
                mFingerTip.EnableTip = false;
                windDryerPs.Play();
                if (!Common.IsPlaySoundEffect("P004:wind_1"))
                {
                    Common.PlaySoundEffect("P004:wind_1");
                }
                return false;
            };
            dragAirDryer.OnMoving += OnDragDryerMoving;
            // On release after finishing, the collider is turned off, so the go-back is the tool's
            // only remaining move.
            dragAirDryer.OnTouchEnd += (a) =>
            {
                windDryerPs.Stop();
                if (Common.IsPlaySoundEffect("P004:wind_1"))
                {
                    Common.StopSoundEffect("P004:wind_1");
                }
                mFingerTip.EnableTip = true;
                if (isFinish)
                {
                    dragAirDryer.GetComponent<BoxCollider>().enabled = false;
                    mFingerTip.EnableTip = false;
                }
                return false;
            };
            dragAirDryer.OnGoBack += (a) =>
            {
                // isFinish is cleared before the tween, so a second go-back during the slide
                // cannot start CombHair twice.
                if (isFinish)
                {
                    isFinish = false;
                    dragAirDryer.transform.DOLocalMoveX(mRight.transform.localPosition.x + 700, 0.5f).OnComplete(() =>
                    {
                        dragAirDryer.gameObject.SetActive(false);
                        Invoke("CombHair", 0.5f);
                    });
                }
                return false;
            };
        });
    }

    protected bool OnDragDryerMoving(DragObject sender, Vector2 delta) {
        GameObject objCollider = WJUtils.FindGameObjectByName(WJUtils.FindGameObjectByName(sender.gameObject, sender.gameObject.gameObject.name), "ColliderPos");
        Ray ray = UICamera.mainCamera.ScreenPointToRay(UICamera.mainCamera.WorldToScreenPoint(objCollider.transform.position));
        RaycastHit hit;
        // The raycast only looks at the "Collider" layer, up to a distance of 1000. HeadCollider
        // is turned on in HairDryPanda, so before that step nothing is hit.
        if (Physics.Raycast(ray, out hit, 1000, 1 << LayerMask.NameToLayer("Collider")))
        {
            // A stroke counts only when the tool is over HeadCollider and the drag moved further
            // than DryerMoveDelta in this frame. Slow or still presses do not move the fade
            // forward.
            if (hit.collider.name == "HeadCollider" && delta.magnitude > DryerMoveDelta)
            {
                // 此时代表撞击到了
                CrossFade(airDryCount++, airDryer, DryerMoveTimes, WJUtils.FindGameObjectByName(mHair, "Hair_04"), WJUtils.FindGameObjectByName(mHair, "Hair_03"));
            }
        }
        // After the crossfade sets isFinish, the press is released on the next move, so no further
        // strokes are counted.
        if (isFinish)
        {
            sender.SetPressFalse();
        }
        return false;
    }

    protected void CombHair() {
        Common.PlaySoundEffect("P004:baby_ayideidei");

        mPandaManager.PandaHairDryAfter();
        comb.SetActive(true);
        Vector3 finalPos = comb.transform.localPosition;
        // The comb comes in from 500 units above its resting position. The other tools come in
        // from relative to the top anchor.
        comb.transform.localPosition = finalPos + new Vector3(0, 500, 0);
        comb.transform.DOLocalMoveY(finalPos.y, 0.5f).OnComplete(() => {
            FingerTip.Generate(fingerTip, "HandMove", true, comb.transform.position, mPanda.transform.position, 3f, false);
            mFingerTip.EnableTip = true;
            DragObject dragComb = comb.AddComponent<DragObject>();
            dragComb.GetComponent<BoxCollider>().enabled = true;
            dragComb.OnTouchBegin += (a) =>
            {
                mFingerTip.EnableTip = false;
                Common.PlaySoundEffect("Common:button");
                return false;
            };
            dragComb.OnMoving += OnDragCombMoving;
            dragComb.OnTouchEnd += (a) =>
            {
                combPs.Stop();
                if (Common.IsPlaySoundEffect("P004:comb"))
                {
                    Common.StopSoundEffect("P004:comb");
                }
                mFingerTip.EnableTip = true;
                if (isFinish)
                {
                    dragComb.GetComponent<BoxCollider>().enabled = false;
                    mFingerTip.EnableTip = false;
                }
                return false;
            };
            dragComb.OnGoBack += (a) =>
            {
                if (isFinish)
                {
                    isFinish = false;
                    dragComb.transform.DOLocalMoveX(mRight.transform.localPosition.x + 700, .5f).OnComplete(() =>
                    {
                        dragComb.gameObject.SetActive(false);
                        Invoke("DelayGameEnd", .5f);
                    });
                }
                return false;
            };
        });
    }

    protected bool OnDragCombMoving(DragObject sender, Vector2 delta) {
        GameObject objCollider = WJUtils.FindGameObjectByName(WJUtils.FindGameObjectByName(sender.gameObject, sender.gameObject.gameObject.name), "ColliderPos");
        Ray ray = UICamera.mainCamera.ScreenPointToRay(UICamera.mainCamera.WorldToScreenPoint(objCollider.transform.position));
        RaycastHit hit;
        if (Physics.Raycast(ray, out hit, 1000, 1 << LayerMask.NameToLayer("Collider")))
        {
            // The same movement rule as the dryer applies here, using CombMoveDelta and
            // CombMoveTimes.
            if (hit.collider.name == "HeadCollider" && delta.magnitude > CombMoveDelta)
            {
                // 此时代表撞击到了
                combPs.Play();
                if (!Common.IsPlaySoundEffect("P004:comb"))
                {
                    Common.PlaySoundEffect("P004:comb");
                }
                // Combing fades Hair_04 out and Hair_05 in. Drying left Hair_04 showing, so the
                // comb continues from the dried hair.
                CrossFade(combCount++, comb, CombMoveTimes, WJUtils.FindGameObjectByName(mHair, "Hair_05"), WJUtils.FindGameObjectByName(mHair, "Hair_04"));
            }
        }
        if (isFinish)
        {
            sender.SetPressFalse();
        }
        return false;
    }

    protected void DelayGameEnd()
    {
        ChangeScreen(GameEnd);
    }

    protected void GameEnd() {
        Common.PlaySoundEffect("P004:vo-girl-good-job-they-both-are-clean-now-elephant");
        Common.PlaySoundEffect("P004:baby_mama2");

        Debug.Log("GameEnd");
        GameObject pandaInFinal = WJUtils.FindGameObjectByName(mPandas, "Panda_inFinal");
        mPanda.transform.localPosition = pandaInFinal.transform.localPosition;
        mPanda.transform.localScale = pandaInFinal.transform.localScale;
        mElephant.SetActive(false);
        WJUtils.FindGameObjectByName(mOthers, "Chair").SetActive(false);
        WJUtils.FindGameObjectByName(mCenter, "layer_elephant_show").SetActive(true);
        ElephantBlink(WJUtils.FindGameObjectByName(WJUtils.FindGameObjectByName(mCenter, "layer_elephant_show"), "elephant_eyesclose"));

        mPandaManager.PandaGameEnd();
        mGameEndEffect.SetActive(true);
        mGameEnd.LightEffect();
        // Stars fall from the top anchor to 100 units above the bottom anchor.
        mGameEnd.StarDownEffect(mTop.transform.localPosition, 
            mBottom.transform.localPosition + new Vector3(0, 100, 0), 1, true);
    }

    /// <summary>
    /// The blink repeats itself forever. Each cycle picks a new random delay, then fades the
    /// closed-eye texture in and out over 0.1 seconds each way.
    /// </summary>
    protected void ElephantBlink(GameObject eyesClose) {
        int random = WJUtils.RandomInt(10);
        eyesClose.SetActive(true);
        eyesClose.GetComponent<UITexture>().color = new Color(1, 1, 1, 0);
        // The random int is used directly as the delay in seconds.
        DOTween.ToAlpha(() => eyesClose.GetComponent<UITexture>().color, x => eyesClose.GetComponent<UITexture>().color = x, 1, 0.1f).SetDelay(random).OnComplete(
            () => {
                DOTween.ToAlpha(() => eyesClose.GetComponent<UITexture>().color, x => eyesClose.GetComponent<UITexture>().color = x, 0, 0.1f).OnComplete(() => {
                    ElephantBlink(eyesClose);
                    eyesClose.SetActive(true);
                });
            });
    }

    /// <summary>
    /// Every completed step awards 10 coins, sent through the shared coin manager.
    /// </summary>
    protected void CreateGold(Vector3 startPos) {
        mGameEnd.CreateGold(mCoinManager, startPos, 10);
    }

    /// <summary>
    /// 淡入淡出效果
    /// </summary>
    /// <param name="count">点击的次数，也就是需要淡出的次数</param>
    /// <param name="goAppear">淡入的物体</param>
    /// <param name="goDisappear">淡出的物体</param>
    protected void CrossFade(int count, GameObject tool, int moveMaxTimes, GameObject goAppear = null, GameObject goDisappear = null)
    {
        // 当 两个物体均为空的时候，不带有淡入淡出效果
        // 如果淡入物体不为null，淡出物体不为null，则必须让淡入物体显示出来
        if (goAppear != null || goDisappear != null)
        {
            if (!goAppear.activeSelf)
            {
                goAppear.SetActive(true);
            }
        }
        // The division is integer arithmetic, done before the value turns into a float, so the
        // percentage drops its fraction. For example, count 3 of 7 gives 300 / 7 = 42, which makes
        // alpha 0.42. moveMaxTimes must be above zero, because integer division by zero throws.
        float percent = count * 100 / moveMaxTimes;
        // 如果距离已经超出了，则将其设置为1
        float alpha = (percent * 0.01f) <= 1 ? (percent * 0.01f) : 1;
        // The two layers always add up to alpha 1, so the hair fades from one texture to the other
        // without a visible gap.
        goAppear.GetComponent<UITexture>().color = new Color(1, 1, 1, alpha);
        goDisappear.GetComponent<UITexture>().color = new Color(1, 1, 1, 1 - alpha);

        // This fires only when count equals moveMaxTimes exactly. Counts past that still clamp
        // alpha to 1 but award no more coins.
        if (count == moveMaxTimes)
        {
            isFinish = true;
            CreateGold(mPanda.transform.localPosition);
            Common.PlaySoundEffect("Effect:particle_coreect_1");
            goDisappear.SetActive(false);
        }
    }

    public delegate void ToolsCallBack();

    // Dryer移动距离，时间
    [Header("Dryer移动距离，时间")]
    public float DryerMoveDelta;
    public int DryerMoveTimes;

    // Comb移动距离，时间
    [Header("Comb移动距离，时间")]
    public float CombMoveDelta;
    public int CombMoveTimes;

    // Water涂抹判定条件
    [Header("Water涂抹判定条件")]
    public float WaterTMid;
    public float WaterFactor;

    // Soap涂抹判定条件
    [Header("Soap涂抹判定条件")]
    public float SoapTMid;
    public float SoapFactor;

    // Wash涂抹判定条件
    [Header("Wash涂抹判定条件")]
    public float WashTMid;
    public float WashFactor;
}
