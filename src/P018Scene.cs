using UnityEngine;
using DG.Tweening;
using System;

/// <summary>
/// Milk-feeding scene. The steps run in a fixed order through tweens and Invoke: bottle slides in,
/// it is dragged to the panda, the panda drinks, then sleeps with sheep for 15 s, then the game
/// ends.
/// </summary>
public class P018Scene : PBaseScene
{
    private GameObject mPanda;
    private P018PandaManager mPandaManager;
    private GameEndEffect mGameEnd;

    private GameObject mOthers;                 //场景中其他物体
    private GameObject mSheepManager;
    private GameObject mCoinManager;

    private ParticleSystem sleepPs;             //睡眠符号特效
    private GameObject fingerTip;
    private FingerTip mFingerTip;

    private GameObject circleTip;
    private CircleTip mCircleTip;

    public P018Scene()
    {
    }

    override protected PageNumber GetPageNum()
    {
        return PageNumber.P018;
    }

    override protected void SuperAwake()
    {
        // The ad position has to be set before base.SuperAwake, since it is assigned ahead of that
        // call.
        mAdPos = Common.AdsPosition.Bottom;
        base.SuperAwake();
        Initialize();
        InitParticles();
    }

    override protected void SuperStart()
    {
        base.SuperStart();

        GameStart();
    }

    override protected void SuperDestroy()
    {
        base.SuperDestroy();
    }

    override protected void OnFinishLoading()
    {
        base.OnFinishLoading();
    }

    #region Private method ---
    protected void Initialize()
    {
        // Find GameObject
        mPanda = WJUtils.FindGameObjectByName(mCenter, "Panda");
        mPandaManager = mPanda.GetComponent<P018PandaManager>();
        mGameEnd = mGameEndEffect.GetComponent<GameEndEffect>();
        mOthers = WJUtils.FindGameObjectByName(mCenter, "Others");
        mSheepManager = WJUtils.FindGameObjectByName(mOthers, "SheepManager");
        mCoinManager = WJUtils.FindGameObjectByName(mCenter, "CoinManager");

        // Every child of Others starts hidden. Each stage then switches on only the objects it
        // needs.
        foreach (Transform mTransform in mOthers.transform)
        {
            mTransform.gameObject.SetActive(false);
        }

        fingerTip = WJUtils.InstantiatePrefab("UI/Prefab/FingerTip", mCenter);
        fingerTip.name = "FingerTip";
        mFingerTip = fingerTip.GetComponent<FingerTip>();

        circleTip = WJUtils.InstantiatePrefab("UI/Prefab/CircleTip", mCenter);
        mCircleTip = circleTip.GetComponent<CircleTip>();
    }

    //初始化粒子
    protected void InitParticles()
    {
        // The zzz particles are created under Others, so they are also the last child when Others
        // is hidden. They only start when Sleeping calls Play.
        sleepPs = Common.ShowParticles("Particles/p018/zzz", mOthers);
        sleepPs.transform.localPosition = new Vector3(184f, 175f, 0);
    }
    #endregion

    #region Game method 游戏方法 ---
    //游戏开始
    protected void GameStart()
    {
        Common.PlaySoundEffect("P018:baby_cry");
        Common.PlaySoundEffect("P018:vo-girl-warm-milk");
        mPandaManager.PandaGameStart();
        WJUtils.FindGameObjectByName(mOthers, "Bed").SetActive(true);

        GameObject mMilkBottle = WJUtils.FindGameObjectByName(mOthers, "MilkBottle");
        circleTip.transform.localPosition = WJUtils.FindGameObjectByName(mOthers, "MilkBottlePos").transform.localPosition;
        mCircleTip.EnableTip = true;

        mMilkBottle.SetActive(true);

        Vector3 Position = mMilkBottle.transform.localPosition;
        // The bottle starts at mRight's x with its own y, then tweens back to the position set in
        // the scene. This makes it slide in from the right.
        mMilkBottle.transform.localPosition = new Vector3(mRight.transform.localPosition.x, Position.y);
        mMilkBottle.transform.DOLocalMove(Position, 0.5f).OnComplete(() =>
        {

            // The drag component is only added once the slide-in finishes, so the bottle cannot be
            // grabbed while it is still moving.
            FingerTip.Generate(fingerTip, null, true, mMilkBottle.transform.position, circleTip.transform.position, 3, false);
            mFingerTip.EnableTip = true;

            DragObject dragMilkBottle = mMilkBottle.AddComponent<DragObject>();
            dragMilkBottle.TouchEffectPositionBy = Vector3.zero;
            dragMilkBottle.OnTouchBegin += new DragObject.EventTouchBegin((DragObject a) =>
            {
                mFingerTip.EnableTip = false;
                Common.PlaySoundEffect("Common:button");
                // Returning false from touch begin hands the result to DragObject. Touch end
                // returns true instead.
                return false;
            });
            dragMilkBottle.OnTouchEnd += new DragObject.EventTouchEnd((DragObject a) =>
            {
                mCircleTip.EnableTip = false;
                // Turning off the collider after the first release stops a second drag, so
                // DrinkMile is only scheduled once.
                dragMilkBottle.GetComponent<BoxCollider>().enabled = false;
                dragMilkBottle.transform.localScale -= new Vector3(0.1f, 0.1f);

                Common.PlaySoundEffect("P018:rubbish_throw_04");

                mMilkBottle.transform.DOLocalMove(WJUtils.FindGameObjectByName(mOthers, "MilkBottlePos").transform.localPosition, 1.0f).SetEase(Ease.OutBack).OnComplete(() =>
                {

                    // The method name is passed as a string, so it must match the DrinkMile method
                    // name exactly.
                    Invoke("DrinkMile", 0.5f);

                    CreateGold(mMilkBottle.transform.localPosition);

                });

                // The spin tweens the bottle's child that has the same name, not the bottle root.
                // The tween reads and writes that child each frame, and it spins to 360 degrees
                // over 1 s.
                DOTween.To(() => { return WJUtils.FindGameObjectByName(mMilkBottle, mMilkBottle.name).transform.localEulerAngles; }, x => { WJUtils.FindGameObjectByName(mMilkBottle, mMilkBottle.name).transform.localEulerAngles = x; }, new Vector3(0, 0, 360), 1f);
                return true;
            });

        });
    }

    //小熊喝奶
    protected void DrinkMile()
    {
        Common.PlaySoundEffect("P018:baby_drink");
        mPandaManager.PandaDrinkMilk();
        WJUtils.FindGameObjectByName(mOthers, "MilkBottle").SetActive(false);
        GameObject mMilkBottleHand = WJUtils.FindGameObjectByName(mOthers, "MilkBottleHand");
        mMilkBottleHand.SetActive(true);
        UISlider mSlider = mMilkBottleHand.GetComponent<UISlider>();
        // The slider waits 2 s, then drains to 0.5 over 2 s. The burp and sleep follow about 4 s
        // after drinking starts.
        DOTween.To(() => { return mSlider.value; }, x => { mSlider.value = x; }, 0.5f, 2f).SetDelay(2f).OnComplete(() =>
        {
            Common.StopSoundEffect("P018:baby_drink");
            CreateGold(mMilkBottleHand.transform.localPosition);
            mPandaManager.PandaDrinkMilkAfter();
            Common.PlaySoundEffect("P018:baby_burp3");
            Invoke("Sleeping", 0.5f);
        });
    }

    //小熊睡觉
    protected void Sleeping()
    {
        mSheepManager.SetActive(true);
        sleepPs.Play();
        Common.PlaySoundEffect("P018:vo-girl-goodnight-baby-lu");
        Common.PlaySoundEffect("P018:baby_snore");
        mPandaManager.PandaSleep();
        WJUtils.FindGameObjectByName(mOthers, "MilkBottleHand").SetActive(false);
        WJUtils.FindGameObjectByName(mOthers, "MilkBottleEmpty").SetActive(true);

        //小羊特效
        InvokeRepeating("CreateSheep", 0.2f, 1.0f);
        // Sheep spawn once a second from 0.2 s, and the finger tip is re-parented every 0.1 s.
        // Both keep running until GameEnd cancels them 15 s later.
        FingerTip.Generate(fingerTip, "HandClick", false, 3f);
        mFingerTip.EnableTip = true;
        InvokeRepeating("FingerTipRandom", 0, 0.1f);

        Invoke("GameEnd", 15f);

        WJUtils.FindGameObjectByName(mOthers, "SheepBoth").SetActive(true);
    }

    //生成小羊
    protected void CreateSheep()
    {
        GameObject mSheepBoth = WJUtils.FindGameObjectByName(mOthers, "SheepBoth");

        string Path = "UI/Prefab/SheepParent";
        int index = WJUtils.RandomInt(4);
        GameObject sheepParent = WJUtils.InstantiatePrefab(Path, mSheepManager);
        // A random child of SheepBoth gives the spawn height; the x is overwritten further down.
        // This assumes SheepBoth has at least 4 children.
        sheepParent.transform.localPosition = mSheepBoth.transform.GetChild(index).localPosition;
        Debug.Log(" sheepParent.transform.localPosition ======= " + sheepParent.transform.localPosition);
        sheepParent.transform.localScale = Vector2.one;
        UIButton tempBtn = WJUtils.FindGameObjectByName(sheepParent, "Sheep").AddComponent<UIButton>();
        tempBtn.onClick.Add(new EventDelegate(() =>
        {
            mFingerTip.EnableTip = false;
            // Turning the tip off and on again restarts it on the next sheep.
            mFingerTip.EnableTip = true;
            // Before a sheep is destroyed, the shared fingerTip is moved back to mCenter if it
            // sits under that sheep. Otherwise Destroy would take the fingerTip with it.
            if (WJUtils.FindComponent<FingerTip>(sheepParent, "FingerTip"))
            {
                fingerTip.transform.parent = mCenter.transform;
            }
            ParticleSystem click_sheep = Common.ShowParticles("Particles/p018/click_sheep", mOthers);
            click_sheep.transform.localPosition = sheepParent.transform.localPosition;
            click_sheep.Play();
            Common.PlaySoundEffect("P018:click_sheep");
            CreateGold(sheepParent.transform.localPosition);
            UnityEngine.Object.Destroy(sheepParent);
        })
        );

        // Each sheep crosses from 100 units past mRight to 100 units past mLeft in 3 s, moving at
        // a linear speed.
        sheepParent.transform.localPosition = new Vector3(mRight.transform.localPosition.x + 100f, sheepParent.transform.localPosition.y);
        sheepParent.transform.DOLocalMoveX(mLeft.transform.localPosition.x - 100, 3f).SetEase(Ease.Linear).OnComplete(() =>
        {
            if (WJUtils.FindComponent<FingerTip>(sheepParent, "FingerTip"))
            {
                fingerTip.transform.parent = mCenter.transform;
            }
            UnityEngine.Object.Destroy(sheepParent);
        });
    }

    protected void GameEnd()
    {
        // FingerTipRandom is cancelled before fingerTip is hidden, so it cannot re-parent the tip
        // afterwards. CreateSheep stops here too.
        CancelInvoke("FingerTipRandom");
        mFingerTip.EnableTip = false;
        fingerTip.SetActive(false);

        Common.PlaySoundEffect("P018:baby_hannnnn");
        Common.PlaySoundEffect("P018:vo-girl-good-job-lu-is-sleeping");

        mPandaManager.PandaGameEnd();
        WJUtils.FindGameObjectByName(mOthers, "SheepBoth").SetActive(false);
        CancelInvoke("CreateSheep");

        mGameEndEffect.SetActive(true);
        mGameEnd.LightEffect();
        mGameEnd.StoneEffect(mTop.transform.localPosition, WJUtils.FindGameObjectByName(mOthers, "pos_diamond").transform.localPosition);
    }

    //生成金币
    protected void CreateGold(Vector3 startPos)
    {
        mGameEnd.CreateGold(mCoinManager, startPos, 10);
    }

    //手指指引随机
    protected void FingerTipRandom()
    {
        // The tip is only moved while it is idle and at least one sheep exists. It then follows
        // the newest sheep, which is the last child.
        if (mFingerTip.IsTipRunning || mSheepManager.transform.childCount == 0) return;
        fingerTip.transform.parent = mSheepManager.transform.GetChild(mSheepManager.transform.childCount - 1);
        fingerTip.transform.localPosition = Vector3.zero;
    }
    #endregion
}
