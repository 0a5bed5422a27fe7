using DG.Tweening;
using System.Collections.Generic;
using UnityEngine;


/// <summary>
/// Scene flow: the ice cream slides in, is dragged to the panda, is licked over four taps, then the
/// panda freezes and every snowflake must be tapped before the end effect plays.
/// </summary>
public class P009Scene : PBaseScene
{
    private GameObject mPanda;
    private P009PandaManager mPandaManager;
    private GameEndEffect mGameEnd;
    private GameObject mOthers;
    private GameObject mSnowClodPanle;
    private GameObject mIceCream;
    private GameObject mSnow;
    private int mSnowFlakeClickCount;

    private ParticleSystem icecreamPs;   
    private ParticleSystem icecreamClick01Ps;    
    private ParticleSystem icecreamClick02Ps;    
    private ParticleSystem icecreamClick03Ps;    
    private ParticleSystem starSnowPs;    
    private ParticleSystem starBodyPs;    
    private ParticleSystem waterMouthPs;

    private GameObject fingerTip;
    private FingerTip mFingerTip;
    private GameObject circleTip;
    private CircleTip mCircleTip;
    private GameObject mTips;

    public float mRectXmin = 0;
    public float mRectXmax = 0;
    public float mRectYmin = 0;
    public float mRectYmax = 0;

    public float snowSpeed = 0;

    private List<string> snowFlakeNameList;

    [Header("吃完冰淇淋跳转到下个步骤的时间")]
    public float eatCreamInterval;
    [Header("结冰所需时间")]
    public float freezeTime;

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

    protected override PageNumber GetPageNum()
    {
        return PageNumber.P009;
    }

    protected void Initialize()
    {
        mGameEnd = mGameEndEffect.GetComponent<GameEndEffect>();
        mPanda = WJUtils.FindGameObjectByName(mCenter, "Panda");
        mPandaManager = mPanda.GetComponent<P009PandaManager>();
        mOthers = WJUtils.FindGameObjectByName(mCenter, "Others");
        mSnowClodPanle = WJUtils.FindGameObjectByName(mCenter, "SnowClod");

        // Looked up before the loop below hides every child of Others, so the reference stays
        // valid while the object is inactive.
        mIceCream = WJUtils.FindGameObjectByName(mOthers, "icecream");
        foreach (Transform item in mOthers.transform)
        {
            item.gameObject.SetActive(false);
        }
        foreach (Transform item in mSnowClodPanle.transform)
        {
            item.gameObject.SetActive(false);
        }
        mSnow = WJUtils.FindGameObjectByName(mSnowClodPanle, "Snow");

        fingerTip = WJUtils.InstantiatePrefab("UI/Prefab/FingerTip", mCenter);
        mFingerTip = fingerTip.GetComponent<FingerTip>();

        circleTip = WJUtils.InstantiatePrefab("UI/Prefab/CircleTip", mCenter);
        mCircleTip = circleTip.GetComponent<CircleTip>();

        mTips = WJUtils.FindGameObjectByName(mCenter, "Tips");
        mTips.SetActive(false);

        // Names of snowflakes not yet tapped; the finger tip only picks from this list, and each
        // tap removes its name.
        snowFlakeNameList = new List<string>();
        foreach (Transform item in mSnow.transform)
        {
            snowFlakeNameList.Add(item.name);
        }
    }

    protected void InitParticles()
    {
        icecreamPs = Common.ShowParticles("Particles/p009/star_icecream", mIceCream, -1, false);
        icecreamPs.transform.localPosition = new Vector3(-1.8f, 19.3f, -0.258f);

        icecreamClick01Ps = Common.ShowParticles("Particles/p009/star_click_1", mOthers, -1, false);
        icecreamClick02Ps = Common.ShowParticles("Particles/p009/star_click_2", mOthers, -1, false);
        icecreamClick03Ps = Common.ShowParticles("Particles/p009/star_click_3", mOthers, -1, false);
        starSnowPs = Common.ShowParticles("Particles/p009/star_snow", mOthers, -1, false); 
        starBodyPs = Common.ShowParticles("Particles/p009/star_body", mOthers, -1, false);
        waterMouthPs = Common.ShowParticles("Particles/p009/water_mouse", mPanda, -1, false);
        waterMouthPs.transform.localEulerAngles = new Vector3(90, 0, 0);
        waterMouthPs.transform.localPosition = new Vector3(-28.4f, -130.9f, 0);
    }

    protected void GameStart()
    {
        Common.PlaySoundEffect("P009:baby_hulululu");

        Common.PlaySoundEffect("P009:baby_ayideidei");
        Common.PlaySoundEffect("P009:vo-girl-looks-tasty");
        waterMouthPs.Play();
        mPandaManager.PandaGameStart();
        WJUtils.FindGameObjectByName(mOthers, "pillow").SetActive(true);

        mIceCream.SetActive(true);
        Vector3 pos = mIceCream.transform.localPosition;
        // Starts the ice cream at the right edge's x and slides it back to its layout position; z
        // becomes 0 here.
        mIceCream.transform.localPosition = new Vector3(mRight.transform.localPosition.x, pos.y);
        mIceCream.transform.DOLocalMove(pos, 0.5f).OnComplete(() =>
        {
            circleTip.transform.localPosition = WJUtils.FindGameObjectByName(mOthers, "icecream_pos_hand").transform.localPosition;
            mCircleTip.EnableTip = true;
            FingerTip.Generate(fingerTip, null, true, mIceCream.transform.position, circleTip.transform.position, 3, false);
            mFingerTip.EnableTip = true;

            icecreamPs.Play();
            DragObject dragIceCream = mIceCream.AddComponent<DragObject>();
            dragIceCream.TouchEffectScaleBy = Vector3.zero;
            dragIceCream.OnTouchBegin += (DragObject obj) =>
            {
                Common.PlaySoundEffect("Common:button");
                mFingerTip.EnableTip = false;
                // The drop is accepted wherever it lands: the ice cream is always tweened to
                // icecream_pos_hand afterwards.
                return false;
            };

            dragIceCream.OnTouchEnd += (DragObject obj) =>
            {
                // Disabled so the drag cannot start again during the move; EatIceCream turns it
                // back on for the tap phase.
                dragIceCream.GetComponent<BoxCollider>().enabled = false;
                waterMouthPs.Stop();
                mCircleTip.EnableTip = false;
                mIceCream.transform.DOLocalMove(WJUtils.FindGameObjectByName(mOthers, "icecream_pos_hand").transform.localPosition, 0.7f).SetEase(Ease.OutBack).OnComplete(() =>
                {
                    Invoke("EatIceCream", 0.5f);
                    Common.PlaySoundEffect("Effect:particle_coreect_1");
                    CreateGold(WJUtils.FindGameObjectByName(mOthers, "icecream_pos_hand").transform.localPosition);
                    // The drag component is removed so the later taps act as clicks rather than
                    // drags.
                    Destroy(mIceCream.GetComponent<DragObject>());
                });
                return true;
            };
        });
    }

    protected void EatIceCream()
    {
        mIceCream.GetComponent<BoxCollider>().enabled = true;
        mTips.SetActive(true);
        GameObject mArrowTip = WJUtils.FindGameObjectByName(mTips, "ArrowTip");
        Vector3 scale = mArrowTip.transform.localScale;
        mArrowTip.transform.localScale = Vector3.zero;
        mArrowTip.transform.DOScale(scale, 0.5f).OnComplete(() =>
        {
            // Runs after the scale-in so the yoyo loop starts from the arrow's resting position;
            // it bounces 10 units each way forever until the fourth tap hides it.
            mArrowTip.transform.DOLocalMove(mArrowTip.transform.localPosition + new Vector3(10, 10, 0), 1).SetLoops(-1, LoopType.Yoyo); ;
        });

        mPandaManager.PandaEatIceCream();
        mIceCream.transform.SetParent(mOthers.transform);
        fingerTip.transform.localPosition = mIceCream.transform.localPosition;
        FingerTip.Generate(fingerTip, "HandClick", false, 3, false);
        mFingerTip.EnableTip = true;
        // Captured by the click lambda, so the count lives across taps and restarts only if
        // EatIceCream runs again.
        int clickCount = 0;
        NGUIEventDelegate icecream = mIceCream.AddComponent<NGUIEventDelegate>();
        icecream.OnSingleClick += (NGUIEventDelegate obj) =>
        {
            // Turning the tip off and on restarts its hint animation on each tap.
            mFingerTip.EnableTip = false;
            mFingerTip.EnableTip = true;
            if (icecreamPs.isPlaying)
            {
                icecreamPs.Stop();
            }
            Common.PlaySoundEffect("Common:button");
            clickCount++;

            if (clickCount <= 2)
            {
                Common.PlaySoundEffect("P009:baby_tongue_xiuyo_1");
                if (clickCount == 1)
                {
                    icecreamClick01Ps.Play();
                }
                if (clickCount == 2)
                {
                    icecreamClick02Ps.Play();
                }
            }
            else if (clickCount == 3)
            {
                icecreamClick03Ps.Play();
                Common.PlaySoundEffect("P009:baby_tongue_xiuyo_2");
            }
            else if (clickCount == 4)
            {
                Common.PlaySoundEffect("P009:baby_tongue_xiuyo_3");
                mArrowTip.transform.DOScale(Vector3.zero, 1).SetEase(Ease.InBounce).OnComplete(() =>
                  {
                      mArrowTip.SetActive(false);
                      Invoke("SnowCold", eatCreamInterval);
                  });

                mFingerTip.EnableTip = false;
                icecreamClick02Ps.Play();
                mIceCream.SetActive(false);
            }
            // The texture index runs one ahead of the tap count, so taps 1 to 4 load icecream_2 to
            // icecream_5; the load after the fourth tap goes onto an already hidden object.
            string tempPath = "UI/SceneTexture/p009_eat_icecream/icecream_" + (clickCount + 1);
            WJUtils.FindGameObjectByName(mIceCream, "icecream").GetComponent<UITexture>().mainTexture = Resources.Load(tempPath) as Texture;
        };
    }

    protected void SnowCold()
    {
        icecreamClick01Ps.Stop();
        icecreamClick02Ps.Stop();
        icecreamClick03Ps.Stop();
        starBodyPs.Play();
        mPandaManager.PandaSnowClod();
        GameObject layerCold = WJUtils.FindGameObjectByName(mSnowClodPanle, "layer_cold");
        FadeIn(layerCold, 1, freezeTime, null);
        Common.PlaySoundEffect("P009:ice_broken");
        // Also hands over from the body particles to the drifting snow particles after 1.5 s.
        Invoke("SotpIceBrokenVoice", 1.5f);
        Common.PlaySoundEffect("P009:baby_tongue");
        mSnow.transform.localPosition = mTop.transform.localPosition;
        // The delay lets layer_cold finish fading in (freezeTime) plus 0.3 s before the snow drops
        // from the top into the centre.
        mSnow.transform.DOLocalMove(mCenter.transform.localPosition, 0.5f).SetDelay(freezeTime + 0.3f).OnPlay(() =>
        {
            mSnow.SetActive(true);
            Common.PlaySoundEffect("P009:vo-girl-it-was-too-cold");
        }).OnComplete(() =>
        {
            // Every 4.5 s the hint finger moves onto a random snowflake still on screen, skipping
            // while its animation is running.
            InvokeRepeating("RandomFingerTipSnowFlake", 0, 4.5f);
            FingerTip.Generate(fingerTip, "HandClick", false, 3, false);
            mFingerTip.EnableTip = true;
            Common.PlaySoundEffect("P009:baby_feelcold");
            Common.PlaySoundEffect("P009:complete_organ");
            foreach (Transform item in mSnow.transform)
            {
                SnowFlakeAddButton(item);
            }
        });
    }

    private void SnowFlakeAddButton(Transform item)
    {
        Debug.Log("item  =============== " + item);
        SnowFlakeMove(item.gameObject);
        // The button sits on a new child so its collider can match the snow sprite's size without
        // touching the flake's own components.
        UIButton btn = NGUITools.AddChild(item.gameObject).AddComponent<UIButton>();
        btn.gameObject.name = "Button";
        UISprite snow = WJUtils.FindGameObjectByName(item.gameObject, "snow").GetComponent<UISprite>();
        btn.gameObject.AddComponent<BoxCollider>().size = new Vector3(snow.width, snow.height);
        btn.onClick.Add(new EventDelegate(() =>
        {
            snowFlakeNameList.Remove(item.name);
            ParticleSystem starBigSnow = Common.ShowParticles("Particles/p009/star_click_bigsnow", mOthers, -1, false);
            starBigSnow.transform.localPosition = item.localPosition;
            starBigSnow.Play();
            Common.PlaySoundEffect("P009:click_ding");
            mSnowFlakeClickCount++;
            item.gameObject.SetActive(false);
            CreateGold(item.localPosition);
            // Ends the game once the number of taps reaches the child count of Snow; each flake is
            // hidden on its first tap, so every flake must be tapped once.
            if (mSnowFlakeClickCount >= mSnow.transform.childCount)
            {
                mPandaManager.PandaGameEnd();
                FadeOut(starSnowPs.gameObject, 1, 0.5f, () =>
                {
                    starSnowPs.Stop();
                });
                FadeOut(WJUtils.FindGameObjectByName(mSnowClodPanle, "layer_cold"),1,0.5f,null);
                // Waits for the 0.5 s fade-outs before showing the end effect.
                Invoke("GameEnd", 0.5f);
            }
        }));
    }

    protected void RandomFingerTipSnowFlake()
    {
        if (snowFlakeNameList.Count == 0 || mFingerTip.IsTipRunning)
        {
            return;
        }
        int randomNum = WJUtils.RandomInt(snowFlakeNameList.Count);
        // Reparents the finger onto the chosen flake so the hint follows it while it drifts.
        fingerTip.transform.parent = WJUtils.FindGameObjectByName(mSnow, snowFlakeNameList[randomNum]).transform;
        fingerTip.transform.localPosition = Vector3.zero;
    }

    protected void SotpIceBrokenVoice()
    {
        starBodyPs.Stop();
        starSnowPs.transform.localPosition = mRight.transform.localPosition;
        starSnowPs.Play();
        Common.StopSoundEffect("P009:ice_broken");
    }

    protected void GameEnd()
    {
        Common.StopSoundEffect("P009:baby_feelcold");
        Common.PlaySoundEffect("P009:baby_mama2");
        Common.PlaySoundEffect("P009:baby_hulululu_2");
        Common.PlaySoundEffect("P009:vo-girl-hmm-lu-is-still-hungry");
        mGameEndEffect.SetActive(true);
        mGameEnd.LightEffect();
        mGameEnd.InitToiletButton();
        mGameEnd.StarDownEffect(mTop.transform.localPosition, mBottom.transform.localPosition + new Vector3(0, 100, 0));
    }

    protected void CreateGold(Vector3 startPos)
    {
        mGameEnd.CreateGold(WJUtils.FindGameObjectByName(mCenter, "CoinManager"), startPos, 10);
    }

    protected Vector2 GetRandomPos()
    {
        Vector2 randomPos;
        float randomX = Random.Range(mRectXmin, mRectXmax);
        float randomY = Random.Range(mRectYmin, mRectYmax);
        randomPos = new Vector2(randomX, randomY);
        return randomPos;
    }

    protected Vector3 GetRandomAngle()
    {
        Vector3 randomAngle;
        // The int overload excludes the upper bound, so this gives whole degrees from 0 to 360.
        float num = Random.Range(0, 361);
        randomAngle = new Vector3(0, 0, num);
        return randomAngle;
    }

    protected void SnowFlakeMove(GameObject snowFlake)
    {
        Vector2 randomPos = GetRandomPos();
        Debug.Log("snowFlake =============== " + snowFlake.name);
        Vector2 originalPos = snowFlake.transform.localPosition;
        // This is a duration, not a speed: distance over snowSpeed. For example, 200 units at
        // snowSpeed 100 gives 2 s. A snowSpeed of 0 gives an infinite or NaN duration.
        float tempSpeed = (randomPos - originalPos).magnitude / snowSpeed;
        // Four values out of five (0 to 3) also spin the sprite, so a flake turns on about 80% of
        // its legs.
        int randomNum = WJUtils.RandomInt(5);
        Debug.Log("randomNum =============== " + randomNum);
        if (randomNum < 4)
        {
            Vector3 subAngle = GetRandomAngle() * -1;
            GameObject img = WJUtils.FindGameObjectByName(snowFlake, "snow");
            DOTween.To(
                () => img.transform.localEulerAngles,
                x => img.transform.localEulerAngles = x,
                img.transform.localEulerAngles + subAngle, tempSpeed);
        }
        // Each leg ends by picking a new random target, so the flake keeps drifting inside the
        // rect for as long as the scene runs.
        snowFlake.transform.DOLocalMove(randomPos, tempSpeed).OnComplete(() =>
        {
            SnowFlakeMove(snowFlake);
        });
    }
}
