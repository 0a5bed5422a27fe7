using UnityEngine;
using DG.Tweening;

public class P001Scene: PBaseScene
{
    private GameObject mPanda;

    private P001PandaManager mPandaManager;

    private GameObject mOthers;

    private GameEndEffect mGameEnd;
    private GameObject mCar;

    private GameObject mWashCarTool;
    private GameObject mWashPandaTool;

    private GameObject mCleanPanda;

    private GameObject mPandaAndCar;
    private GameObject cleanPandaAndCar;

    private UIButton nextButton;

    private GameObject mFoamPanda;

    protected GameObject waterPipePanda;
    protected GameObject foamPipePanda;
    protected GameObject brushesPanda;
    protected GameObject airDryPipePanda;

    private GameObject pandaWater;

    private GameObject mCoinManager;

    private GameObject mCarStar;

    private GameObject fingerTip;
    private FingerTip mFingerTip;

    [Header("动画持续时间")]
    public float duration = 3f;


    protected override void SuperAwake()
    {
        base.SuperAwake();
        Initialize();
    }

    protected override void SuperStart()
    {
        base.SuperStart();
        GameStart();
    }

    protected override void OnFinishLoading()
    {
        base.OnFinishLoading();
    }

    protected override void SuperDestroy()
    {
        base.SuperDestroy();     
    }

    protected override PageNumber GetPageNum()
    {
        return PageNumber.P001;
    }

    protected void Initialize()
    {
        mPanda = WJUtils.FindGameObjectByName(mCenter, "panda");
        mPandaManager = mPanda.GetComponent<P001PandaManager>();

        mGameEnd = mGameEndEffect.GetComponent<GameEndEffect>();

        mOthers = WJUtils.FindGameObjectByName(mCenter, "Others");
        
        mCar = WJUtils.FindGameObjectByName(mOthers, "Car");

        cleanPandaAndCar = WJUtils.FindGameObjectByName(mCenter, "CleanPandaAndCar");
        mWashCarTool = WJUtils.FindGameObjectByName(mCenter, "WashCarTool");
        mWashPandaTool = WJUtils.FindGameObjectByName(mCenter, "WashPandaTool");

        mFoamPanda = WJUtils.FindGameObjectByName(mOthers, "Foam");
        mPandaAndCar = WJUtils.FindGameObjectByName(mOthers, "PandaAndCar");

        mCleanPanda = WJUtils.FindGameObjectByName(cleanPandaAndCar, "CleanPanda");
             

        // Every child of Others starts hidden, and each step turns on only the pieces it needs.
        // Lookups before this loop still find these children, since they are only hidden
        // afterwards.
        foreach (Transform child in mOthers.transform)
        {
            child.gameObject.SetActive(false);
        }

        pandaWater = WJUtils.FindGameObjectByName(mOthers, "PandaWater");

        waterPipePanda = WJUtils.FindGameObjectByName(mWashPandaTool, "WaterPipe");

        foamPipePanda = WJUtils.FindGameObjectByName(mWashPandaTool, "FoamPipe");
        brushesPanda = WJUtils.FindGameObjectByName(mWashPandaTool, "Brushes");
        airDryPipePanda = WJUtils.FindGameObjectByName(mWashPandaTool, "AirDryer");

        mCoinManager = WJUtils.FindGameObjectByName(mCenter, "CoinManager");

        // The button is found twice by the same name, first the holder and then the NGUI button
        // inside it.
        nextButton = WJUtils.FindGameObjectByName(WJUtils.FindGameObjectByName(mCenter, "NextButton"), "NextButton").GetComponent<UIButton>();
        nextButton.gameObject.SetActive(false);
     
        mPanda.SetActive(false);
        mCleanPanda.SetActive(false);

        mCarStar = WJUtils.FindGameObjectByName(mCar, "CarStar");

        fingerTip = WJUtils.InstantiatePrefab("UI/Prefab/FingerTip", mCenter);
        mFingerTip = fingerTip.GetComponent<FingerTip>();
        FingerTip.Generate(fingerTip, "HandClick", false, 3f, false);
    }

    protected void InitParticles()
    { 
    
    }

    /// <summary>
    /// 汽车驶入亲子早教馆门口
    /// 游戏开始
    /// </summary>
    protected void GameStart()
    {
        mPanda.SetActive(false);
        mCleanPanda.SetActive(false);

        // This local hides the field of the same name; GameBgChange later hides the car through
        // the field set in Initialize, which points to the same object.
        GameObject mPandaAndCar = WJUtils.FindGameObjectByName(mOthers, "PandaAndCar");
        mPandaAndCar.SetActive(true);
        // Starts off screen at twice the left anchor's x and drives to twice the right anchor's x
        // in 5 seconds, at a steady speed, before the background changes.
        mPandaAndCar.transform.localPosition = new Vector3(mLeft.transform.localPosition.x * 2, mPandaAndCar.transform.localPosition.y,0);
        mPandaAndCar.transform.DOLocalMoveX(mRight.transform.localPosition.x * 2, 5f).SetEase(Ease.Linear).OnComplete(() =>
        {
            ChangeScreen(GameBgChange);
        });

        Common.PlaySoundEffect("P001:carbeep");
    }

    protected void GameBgChange()
    {
        mPandaAndCar.SetActive(false);

        
        GameObject OutdoorBg = WJUtils.FindGameObjectByName(mCenter, "OutdoorBg");
        GameObject IndoorBg = WJUtils.FindGameObjectByName(mCenter, "IndoorBg");

        OutdoorBg.SetActive(false);
        IndoorBg.SetActive(true);

        //开始洗熊猫, 先初始化一遍泡
        mPanda.SetActive(true);
        mPandaManager.PandaWashBefore();

        mCar.SetActive(true);

        //开始洗车 先把管子降下来
        WashCarBefore();
    }

    private void ButtonEffect()
    {
        // The looping TweenScale is switched off during the elastic pop-in so that the two do not
        // fight over the scale. It is only turned back on, and reset, after the button reaches
        // full size.
        nextButton.GetComponent<TweenScale>().enabled = false;

        nextButton.gameObject.SetActive(true);
        nextButton.transform.localScale = Vector3.zero;

        nextButton.transform.DOScale(Vector3.one, 0.75f).SetEase(Ease.OutElastic).OnComplete(()=> {

            // The finger hint is moved onto the button and shown only after the pop-in ends.
            fingerTip.transform.position = nextButton.transform.position;
            mFingerTip.EnableTip = true;

            //这个buttonEffect不了解的话建议不要使用
            nextButton.GetComponent<TweenScale>().enabled = true;
            nextButton.GetComponent<TweenScale>().ResetToBeginning();
        });
    }

    protected void CreateGold(Vector3 startPos)
    {
        mGameEnd.CreateGold(mCoinManager, startPos, 10);
    }

    protected void WashCarBefore()
    {
        Common.PlaySoundEffect("P001:baby_huh");

        GameObject WaterPipe = WJUtils.FindGameObjectByName(mWashCarTool, "WaterPipe");
        PipeDown(WaterPipe, WashingCar);

        Common.PlaySoundEffect("P001:care_machine_drop_1",0.3f);
    }

    protected void WashingCar()
    {
        Common.PlaySoundEffect("P001:water", 0.5f, true);
        Common.PlaySoundEffect("P001:vo-girl-dont-be-scared-baby-lu", 0.5f);


        GameObject waterPipe = WJUtils.FindGameObjectByName(mWashCarTool, "WaterPipe");
        PipeBigToSmallLoop(waterPipe);


        ParticleSystem waterParticle = WJUtils.FindComponent<ParticleSystem>(waterPipe, "water");
        waterParticle.Play();

        GameObject carWet = WJUtils.FindGameObjectByName(mCar, "CarWet");
        FadeIn(carWet, 1f, 2, 0.5f);

        GameObject carWater = WJUtils.FindGameObjectByName(mCar, "CarWater");
        FadeIn(carWater, 1f, 2, 0.5f, ButtonEffect);


        // Clicks are cleared before each step adds its handler, so a click never runs the handler
        // of an earlier step. Every handler also hides the button, so each step can be clicked
        // only once.
        nextButton.onClick.Clear();

        nextButton.onClick.Add(new EventDelegate(() => {
            CarWashNextButtonClicked(waterPipe, waterParticle, carWater);
        }));
    }

    private void CarWashNextButtonClicked(GameObject waterPipe, ParticleSystem waterParticle, GameObject carWater)
    {
        Common.PlaySoundEffect("P001:button");
        Common.StopSoundEffect("P001:water");
        mFingerTip.EnableTip = false;

        // Coins fly out from the button's local position, ten for each click.
        CreateGold(nextButton.transform.localPosition);

        waterParticle.Stop();

        waterParticle.gameObject.SetActive(false);

        ParticleSystem waterButtonPs = WJUtils.FindComponent<ParticleSystem>(mOthers, "water_button");

        waterButtonPs.gameObject.SetActive(true);
        waterButtonPs.transform.localPosition = nextButton.transform.localPosition;

        waterButtonPs.Play();


        // The panda's turn is queued only after the car pipe has fully risen, 0.2 seconds later,
        // so the two pipes never move at the same time.
        PipeUp(waterPipe, () =>
        {
            waterButtonPs.Stop();
            waterButtonPs.gameObject.SetActive(false);

            // The name passed to Invoke must match the method name exactly; renaming the method
            // breaks the chain without any error at compile time.
            DelayWashPandaBefore(0.2f);

            waterPipe.SetActive(false);

            FadeOut(carWater, 1f, 0.5f);
        }, () =>
        {
            Common.PlaySoundEffect("P001:care_machine_drop_1");
        });

        nextButton.gameObject.SetActive(false);
    }

    protected void DelayWashPandaBefore(float delay)
    {
        Invoke("WashPandaBefore", delay);
    }

    /// <summary>
    /// 冲水管放下去
    /// </summary>
    protected void WashPandaBefore()
    {
        Common.PlaySoundEffect("P001:care_machine_drop_4");
        PipeDown(waterPipePanda, WashingPanda);

        Common.PlaySoundEffect("P001:vo-girl-your-turn");
    }

    /// <summary>
    /// 正在冲水
    /// </summary>
    protected void WashingPanda()
    {
        ParticleSystem waterParticle = WJUtils.FindComponent<ParticleSystem>(waterPipePanda, "water");
        waterParticle.Play();
        PipeBigToSmallLoop(waterPipePanda);

        Common.PlaySoundEffect("P001:water", 0.5f, true);
        Common.PlaySoundEffect("P001:baby_yiyiyaya", 0.5f);

        Invoke("DelayPandaWashing", 0.5f);

        FadeIn(pandaWater, 1f, 2, 0.5f);

        // Panda steps without a button move on after a fixed time; duration is shared by rinsing,
        // foaming and air-drying, while brushing waits duration plus 1.
        Invoke("FoamCarBefore", duration);
    }

    private void DelayPandaWashing()
    {
        mPandaManager.PandaWashing();
    }

    /// <summary>
    /// 冲水结束
    /// </summary>
    protected void FoamCarBefore()
    {
        mPandaManager.PandaWashAfter();

        GameObject foamPipe = WJUtils.FindGameObjectByName(mWashCarTool, "FoamPipe");

        Common.PlaySoundEffect("P001:care_machine_drop_4");
        PipeDown(foamPipe, FoamCar);
    }

    protected void FoamCar()
    {
        GameObject foamPipe = WJUtils.FindGameObjectByName(mWashCarTool, "FoamPipe");
        PipeBigToSmallLoop(foamPipe);

        Common.StopSoundEffect("P001:water");
        WJUtils.FindComponent<ParticleSystem>(waterPipePanda, "water").Stop();

        ParticleSystem formParticle = WJUtils.FindComponent<ParticleSystem>(foamPipe, "bubble_pink");
        formParticle.Play();

        // A null onComplete is safe here because PipeUp checks it. The panda's water overlay fades
        // out as the pipe begins to rise, with a 0.3 second delay.
        PipeUp(waterPipePanda, null, () => {
            Common.PlaySoundEffect("P001:care_machine_drop_2");

            FadeOut(pandaWater, 1f, 0);

            Common.PlaySoundEffect("P001:carwash_bubbles");
            Common.PlaySoundEffect("P001:baby_oohhoo");
        }, 0.3f);

        GameObject carFoam = WJUtils.FindGameObjectByName(mCar, "CarFoam");
        // The Next button appears only when the car foam has fully faded in.
        FadeIn(carFoam, 1f, 2, ButtonEffect);

        nextButton.onClick.Clear();

        nextButton.onClick.Add(new EventDelegate(() =>
        {
            FoamCarNextButtonClicked(foamPipe, formParticle);
            nextButton.gameObject.SetActive(false);
        }));
    }

    private void FoamCarNextButtonClicked(GameObject foamPipe, ParticleSystem formParticle)
    {
        mFingerTip.EnableTip = false;

        CreateGold(nextButton.transform.localPosition);

        ParticleSystem pinkButtonPs = WJUtils.FindComponent<ParticleSystem>(mOthers, "bubble_pink_button");

        pinkButtonPs.gameObject.SetActive(true);
        pinkButtonPs.transform.localPosition = nextButton.transform.localPosition;

        pinkButtonPs.Play();
        Common.PlaySoundEffect("P001:button");

        Common.StopSoundEffect("P001:carwash_bubbles");
        formParticle.Stop();

        formParticle.gameObject.SetActive(false);
        PipeUp(foamPipe, () =>
        {
            pinkButtonPs.Stop();
            pinkButtonPs.gameObject.SetActive(false);

            DelayFoamPandaBefore(0.2f);

            foamPipe.SetActive(false);


        }, () => {
            Common.PlaySoundEffect("P001:care_machine_drop_2");
            Common.PlaySoundEffect("P001:baby_huh");
        });
    }

    private void DelayFoamPandaBefore(float delay)
    {
        Invoke("FoamPandaBefore", delay);
    }

    protected void FoamPandaBefore()
    {
        PipeDown(foamPipePanda, FoamingPanda);

        Common.PlaySoundEffect("P001:care_machine_drop_2");
    }

    protected void FoamingPanda()
    {
        mPandaManager.PandaHappy();

        ParticleSystem formParticle = WJUtils.FindComponent<ParticleSystem>(foamPipePanda, "bubble_pink");
        formParticle.Play();

        Common.PlaySoundEffect("P001:carwash_bubbles", 0.3f, true);
        PipeBigToSmallLoop(foamPipePanda);

        Common.PlaySoundEffect("P001:click_baby", 0.3f);

        FadeIn(mFoamPanda, 1f, 2, 0.3f);

        Invoke("BrushCar", duration);
    }

    protected void BrushCar()
    {
        mPandaManager.PandaFoam();

        Common.StopSoundEffect("P001:carwash_bubbles");
        Common.PlaySoundEffect("P001:care_machine_drop_2");

        WJUtils.FindComponent<ParticleSystem>(foamPipePanda, "bubble_pink").Stop();

        // This pipe is left in place and hidden by PipeUp, unlike the car pipes, which are also
        // hidden by the caller.
        PipeUp(foamPipePanda, null, null, 0.5f);

        GameObject brushes = WJUtils.FindGameObjectByName(mWashCarTool, "Brushes");

        nextButton.onClick.Clear();

        Common.PlaySoundEffect("P001:care_machine_drop_2");
        BrushesDown(brushes);

        Common.PlaySoundEffect("P001:baby_yiyiyaya");
        GameObject carFoamImg = WJUtils.FindGameObjectByName(mCar, "CarFoam");
        GameObject carDirty = WJUtils.FindGameObjectByName(mCar, "CarDirty");
        // Foam and dirt fade together over 1.5 seconds, and the button appears once the foam has
        // gone.
        FadeOut(carFoamImg, 1f, 1, 1.5f, ButtonEffect);
        FadeOut(carDirty, 1f, 1, 1.5f);

        mPandaManager.PandaFormed();

        nextButton.onClick.Add(new EventDelegate(() =>
        {
            CarBrushNextButtonClicked(brushes);
            nextButton.gameObject.SetActive(false);
        }));
    }

    private void CarBrushNextButtonClicked(GameObject brushes)
    {

        mFingerTip.EnableTip = false;

        ParticleSystem starButtonPs = WJUtils.FindComponent<ParticleSystem>(mOthers, "star_button");

        starButtonPs.gameObject.SetActive(true);
        starButtonPs.transform.localPosition = nextButton.transform.localPosition;

        starButtonPs.Play();

        CreateGold(nextButton.transform.localPosition);

        Common.PlaySoundEffect("P001:button");
        // The looped carwash sound is stopped here and again in BrushedPanda, since BrushesDown
        // starts it each time it is called.
        Common.StopSoundEffect("P001:carwash");
        BrushesUp(brushes, () =>
        {
            starButtonPs.Stop();
            starButtonPs.gameObject.SetActive(false);
        }, () => {
            Common.PlaySoundEffect("P001:care_machine_drop_2");
            // The panda's brushes come down as the car brushes start to rise, so the two sets
            // cross.
            BrushingPanda();
        });
    }

    protected void BrushingPanda()
    {
        Common.PlaySoundEffect("P001:care_machine_drop_3");
        BrushesDown(brushesPanda);

        // The panda brushing has no button; BrushedPanda runs from AirDryCarBefore after duration
        // + 1 seconds.
        Invoke("AirDryCarBefore", duration + 1);

        mPandaManager.PandaBrushig();

        FadeOut(mFoamPanda, 1f, 1, 2);

    }

    protected void BrushedPanda()
    {
        mPandaManager.PandaBrushed();
        Common.PlaySoundEffect("P001:baby_stun");

        Common.StopSoundEffect("P001:carwash");
        Common.PlaySoundEffect("P001:care_machine_drop_3");
        BrushesUp(brushesPanda, null, null, 0.5f);
    }

    protected void AirDryCarBefore()
    {
        BrushedPanda();

        GameObject airDryer = WJUtils.FindGameObjectByName(mWashCarTool, "AirDryer");

        Common.PlaySoundEffect("P001:care_machine_drop_4");
        PipeDown(airDryer, AirDryCar);
    }

    protected void AirDryCar()
    {
        GameObject airDryerCar = WJUtils.FindGameObjectByName(mWashCarTool, "AirDryer");
        PipeBigToSmallLoop(airDryerCar);

        ParticleSystem airParticle = WJUtils.FindComponent<ParticleSystem>(airDryerCar, "wind");
        airParticle.Play();

        Common.PlaySoundEffect("P001:air", 0.2f, true);

        GameObject carWet = WJUtils.FindGameObjectByName(mCar, "CarWet");
        GameObject carClean = WJUtils.FindGameObjectByName(mCar, "CarClean");
        FadeOut(carWet, 1, 1, 1);
        
        nextButton.onClick.Clear();
        FadeIn(carClean, 1f, 2, ButtonEffect);

        nextButton.onClick.Add(new EventDelegate(() => {
            AirDryerNextButtonClicked(airDryerCar, airParticle);
            nextButton.gameObject.SetActive(false);
        }));

    }

    private void AirDryerNextButtonClicked(GameObject airDryerCar,ParticleSystem airParticle)
    {

        mFingerTip.EnableTip = false;

        CreateGold(nextButton.transform.localPosition);

        airParticle.Stop();
        airParticle.gameObject.SetActive(false);

        ParticleSystem windButtonPs = WJUtils.FindComponent<ParticleSystem>(mOthers, "wind_button");

        windButtonPs.gameObject.SetActive(true);
        windButtonPs.transform.localPosition = nextButton.transform.localPosition;

        windButtonPs.Play();

        Common.PlaySoundEffect("P001:button");
        Common.StopSoundEffect("P001:air");

        PipeUp(airDryerCar, () =>
        {
            windButtonPs.Stop();
            windButtonPs.gameObject.SetActive(false);

            AirDryPandaBefore();

            airDryerCar.SetActive(false);
        }, () =>
        {
            Common.PlaySoundEffect("P001:care_machine_drop_2");
            // The panda gets ready for air-drying as the car dryer begins to rise.
            mPandaManager.PandaAirDryBefore();
            Common.PlaySoundEffect("P001:baby_huh");
        });
    }

    protected void AirDryPandaBefore()
    {
        // The car stars start twinkling as the car leaves the dryer and keep looping until the
        // scene ends.
        mCarStar.SetActive(true);
        foreach (Transform star in mCarStar.transform)
        {
            // Gives each star a delay of 0.0 to 0.6 seconds (for example 4 becomes 0.4), assuming
            // RandomInt(7) returns 0 to 6, so the stars twinkle out of step. The alpha starts at 0
            // and then loops forever between 0 and 1.
            float delay = WJUtils.RandomInt(7) / 10f;
            star.GetComponent<UIWidget>().color = new Color(1,1,1,0);
            DOTween.ToAlpha(() => star.GetComponent<UIWidget>().color, x => star.GetComponent<UIWidget>().color = x, 1, 0.7f).SetDelay(delay).SetLoops(-1,LoopType.Yoyo);
        }
        
        Common.PlaySoundEffect("P001:care_machine_drop_4");
        PipeDown(airDryPipePanda, AirDryingPanda);
    }

    protected void AirDryingPanda()
    {
        PipeBigToSmallLoop(airDryPipePanda);
        ParticleSystem airParticle = WJUtils.FindComponent<ParticleSystem>(airDryPipePanda, "wind");
        airParticle.Play();

        Common.PlaySoundEffect("P001:air", 0.2f, true);
        mPandaManager.PandaAirDrying();

        Invoke("AirDriedPanda", duration);
    }

    protected void AirDriedPanda()
    {
        Common.StopSoundEffect("P001:air");
        mPandaManager.PandaAirDryAfter();

        Common.PlaySoundEffect("P001:care_machine_drop_1");


        WJUtils.FindComponent<ParticleSystem>(airDryPipePanda, "wind").Stop();
        // The first child of the dryer is destroyed before the pipe rises, so it is not carried up
        // with the pipe.
        Destroy(airDryPipePanda.transform.GetChild(0).gameObject);
        PipeUp(airDryPipePanda, () => {
            // The panda and the car are moved under CleanPandaAndCar so that one tween drives them
            // off together. GameEnd later puts the panda back under mCenter before it hides this
            // group.
            mPanda.transform.SetParent(cleanPandaAndCar.transform);
            mCar.transform.SetParent(cleanPandaAndCar.transform);

            Vector3 rightPos = mRight.transform.localPosition;
            Common.PlaySoundEffect("P001:vo-girl-so-cute2");

            // The group moves to twice the right anchor's x to leave the screen, and the carbeep2
            // sound plays once the 1 second delay ends.
            cleanPandaAndCar.transform.DOLocalMove(new Vector3(rightPos.x * 2, rightPos.y, 0), 2f).SetDelay(1).OnComplete(() => {
                ChangeScreen(GameEnd);
            }).OnPlay(()=> {
            Common.PlaySoundEffect("P001:carbeep2");
            });
        airDryPipePanda.SetActive(false);
        }, null, 0.5f);

        

        
    }

    protected void GameEnd()
    {
        mFingerTip.gameObject.SetActive(false);
        Common.PlaySoundEffect("P001:baby_tongue");
        Common.PlaySoundEffect("P001:vo-girl-mmm-smells-fresh");
        
        cleanPandaAndCar.SetActive(false);
        WJUtils.FindGameObjectByName(mCenter, "IndoorBg").SetActive(false);

        mPanda.transform.SetParent(this.mCenter.transform);
        

        mPandaManager.PandaGameEnd();

        GameObject pandaEnd = WJUtils.FindGameObjectByName(mOthers, "PandaEnd");
        Vector3 targetPos = pandaEnd.transform.localPosition;
        // The panda enters from the left anchor on the PandaEnd height and walks to PandaEnd's x;
        // the stars drop 2 seconds after it arrives.
        mPanda.transform.localPosition = new Vector3(mLeft.transform.localPosition.x, targetPos.y);

        mPanda.transform.DOLocalMoveX(targetPos.x, 1.5f).OnComplete(()=> {
            Invoke("DropStar", 2f);
        });
    }

    protected void DropStar()
    {
        Common.PlaySoundEffect("P001:baby_wow");
        Common.PlaySoundEffect("P001:vo-girl-good-job-lu-is-clean-now");

        mPandaManager.PandaGood();

        // The PandaEnd marker is hidden, but its position is still read on the next line to place
        // the panda.
        WJUtils.FindGameObjectByName(mOthers, "PandaEnd").SetActive(false);

        mPanda.transform.localScale = Vector3.one * 0.95f;
        mPanda.transform.localPosition  = WJUtils.FindGameObjectByName(mOthers, "PandaEnd").transform.localPosition;
        mPanda.SetActive(true);
        
        mGameEndEffect.SetActive(true);

        mGameEndEffect.GetComponent<GameEndEffect>().LightEffect();
        // Stars fall 200 units from the top anchor.
        mGameEndEffect.GetComponent<GameEndEffect>().StarDownEffect(mTop.transform.localPosition, mTop.transform.localPosition + new Vector3(0, -200), 1f, true);
    }

    /// <summary>
    /// 水管下放
    /// </summary>
    protected void PipeDown(GameObject pipe, CallBack callBack)
    {
        pipe.SetActive(true);

        Vector3 pipePos = pipe.transform.localPosition;
        pipe.transform.localPosition = pipePos + new Vector3(0, 200);
        pipe.transform.DOLocalMoveY(pipePos.y, 0.5f).OnComplete(() =>
        {
            callBack();
        });
    }

    /// <summary>
    /// 水管收回
    /// </summary>
    protected void PipeUp(GameObject pipe, CallBack onComplete = null, CallBack onPlay = null, float delay = 0.5f)
    {
        // Moves relative to the current height, so the pipe ends 200 units above wherever it was.
        // onPlay fires when the delay ends and the tween starts moving; onComplete runs before the
        // pipe is hidden, so the callback still sees it active.
        pipe.transform.DOLocalMoveY(pipe.transform.localPosition.y + 200, 0.5f).SetEase(Ease.InBack).SetDelay(delay).OnPlay(()=> { if (onPlay != null) onPlay(); }).OnComplete(() =>
        {
            if (onComplete != null)
                onComplete();

            pipe.SetActive(false);
        });
    }

    /// <summary>
    /// 水不断变小
    /// </summary>
    protected void PipeBigToSmallLoop(GameObject pipe)
    {
        // Shrinks by 0.05 from the current scale and yoyos forever, e.g. a scale of 1 pulses
        // between 1 and 0.95 each second. The tween is never killed, and a second call on the same
        // pipe would start from whatever scale it had reached.
        pipe.transform.DOScale(pipe.transform.localScale - new Vector3(0.05f, 0.05f), 1f).SetLoops(-1,LoopType.Yoyo);
    }

    protected void BrushesDown(GameObject brushes)
    {
        brushes.SetActive(true);
        Vector3 pipePos = brushes.transform.localPosition;
        // Brushes fall from 800 units above, four times the pipe offset, and take 1 second instead
        // of 0.5. As with PipeDown, the resting position must be current when this runs.
        brushes.transform.localPosition = pipePos + new Vector3(0, 800);
        brushes.transform.DOLocalMoveY(pipePos.y, 1f).OnComplete(()=> {
            // The looped carwash sound starts only after the brushes land and keeps playing until
            // a StopSoundEffect for it.
            Common.PlaySoundEffect("P001:carwash", 0.5f, true);
            // Each brush fades to full alpha after half a second and is only made active when its
            // tween starts playing, so it stays hidden while the frame falls.
            foreach (Transform brush in brushes.transform)
            {
                DOTween.To(() => brush.GetComponent<UIWidget>().alpha, x => brush.GetComponent<UIWidget>().alpha = x, 1, 0.1f).SetDelay(0.5f).OnPlay(()=> { 
                    brush.gameObject.SetActive(true);
                });
            }
          
        });
    }

    protected void BrushesUp(GameObject brushes, CallBack onComplete = null, CallBack onPlay =null, float delay = 0.5f)
    {
        // Brushes are hidden at once, before the delay, so the frame rises empty.
        foreach (Transform brush in brushes.transform)
        {
            brush.gameObject.SetActive(false);
        }
      
        brushes.transform.DOLocalMoveY(brushes.transform.localPosition.y + 800, 1f).SetDelay(delay).OnPlay(() => {
            if (onPlay != null)
                onPlay();
        }).OnComplete(()=> {
            if (onComplete != null)
                onComplete();
            brushes.SetActive(false);
        });
    }


    public delegate void CallBack();
}
