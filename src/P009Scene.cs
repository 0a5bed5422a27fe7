using UnityEngine;
using DG.Tweening;

/// <summary>
/// Ice cream scene: the panda is zoomed in, the ice cream is dragged to it, then it freezes and the
/// game ends.
/// </summary>
public class P009Scene : PBaseScene
{
    private GameObject mOthers;
    private GameObject mTools;

    private GameObject mPanda;
    private P009PandaManager mPandaManager;

    private GameObject mIceCream;
    private Vector3 mIceCreamOriginPos;
    private GameObject mIceCreamShadow;

    private GameObject mIceCreamFreeze;

    private GameEndEffect mGameEnd;

    private GameObject mCoinManager;
    private GameObject mSmokeFreeze_1;
    private GameObject obj_mSmokeFreeze_1;
    private ParticleSystem mSmokeFreeze_1Ps;
    private GameObject mSmokeFreeze_2;
    private GameObject obj_mSmokeFreeze_2;
    private ParticleSystem mSmokeFreeze_2Ps;
    private GameObject mSmoke;
    private GameObject obj_mSmoke;
    private ParticleSystem mSmokePs;

    private GameObject mTips;

    private GameObject circleTip;
    private CircleTip mCircleTip;

    private GameObject fingerTip;
    private FingerTip mFingerTip;

    [Header("镜头前移时间")]
    public float moveTowardInterval;

    [Header("镜头移回时间")]
    public float moveBackwardInterval;

    [Header("冰淇淋飞到熊猫手里时间")]
    public float iceCreamFlyInterval;

    [Header("冰淇淋冻住开始时间")]
    public float snowFreezeStart;

    [Header("冰淇淋冻住时间")]
    public float freezeTime;

    // Use this for initialization
    protected override void SuperAwake()
    {
        mAdPos = Common.AdsPosition.Bottom;
        base.SuperAwake();
        Initialize();
        InitParticles();
    }

    protected override void SuperStart()
    {
        base.SuperStart();
        // Smoke plays every 5s from the first frame; CancelInvoke in SuperDestroy stops it and any
        // pending named Invoke.
        InvokeRepeating("RandomSmoke", 0f, 5f);
        GameStart();
    }

    protected override void SuperDestroy()
    {
        base.SuperDestroy();
        CancelInvoke();
    }
    protected override PageNumber GetPageNum()
    {
        return PageNumber.P009;
    }
    protected void Initialize()
    {
        mPanda = WJUtils.FindGameObjectByName(this.mCenter, PConst.PandaConsts.kPanda);
        this.mPandaManager = mPanda.GetComponent<P009PandaManager>();

        this.mGameEnd = mGameEndEffect.GetComponent<GameEndEffect>();

        mOthers = WJUtils.FindGameObjectByName(mCenter, PConst.P009SceneConsts.kOthers);
        mTools = WJUtils.FindGameObjectByName(mCenter, PConst.P009SceneConsts.kTools);

        mIceCream = WJUtils.FindGameObjectByName(mTools, PConst.P009SceneConsts.kIceCream);
        this.mIceCreamFreeze = WJUtils.FindGameObjectByName(mTools, PConst.P009SceneConsts.kIceCreamFreeze);
        mIceCreamShadow = WJUtils.FindGameObjectByName(mTools, PConst.P009SceneConsts.kIceCreamShadow);

        mCoinManager = WJUtils.FindGameObjectByName(mCenter, PConst.P009SceneConsts.kCoinManager);

        this.obj_mSmokeFreeze_1 = WJUtils.FindGameObjectByName(this.mCenter, PConst.P009SceneConsts.kSmokeFreeze_1);
        this.mSmokeFreeze_1Ps = this.obj_mSmokeFreeze_1.GetComponent<ParticleSystem>();
        this.obj_mSmokeFreeze_2 = WJUtils.FindGameObjectByName(this.mCenter, PConst.P009SceneConsts.kSmokeFreeze_2);
        this.mSmokeFreeze_2Ps = this.obj_mSmokeFreeze_2.GetComponent<ParticleSystem>();
        this.obj_mSmoke = WJUtils.FindGameObjectByName(this.mCenter, PConst.P009SceneConsts.kSmoke);
        this.mSmokePs = this.obj_mSmoke.GetComponent<ParticleSystem>();

        this.mTips = WJUtils.FindGameObjectByName(mCenter, PConst.P009SceneConsts.kTips);
        this.mTips.SetActive(false);

        GameObject mArrowTip = WJUtils.FindGameObjectByName(mTips, PConst.P009SceneConsts.kArrowTip);
        // The arrow starts at zero scale so it can grow in later.
        mArrowTip.transform.localScale = Vector3.zero;

        mIceCreamOriginPos = mIceCream.transform.localPosition;

        foreach (Transform tf in mOthers.transform)
        {
            tf.gameObject.SetActive(false);
        }

        foreach (Transform tf in mTools.transform)
        {
            tf.gameObject.SetActive(false);
        }

        // Unlike the other tips, this one is a child of mRight.
        this.fingerTip = WJUtils.InstantiatePrefab(PConst.kFingerTip, this.mRight);
        this.mFingerTip = this.fingerTip.GetComponent<FingerTip>();

        this.circleTip = WJUtils.InstantiatePrefab(PConst.kCircleTip, this.mCenter);
        this.mCircleTip = this.circleTip.GetComponent<CircleTip>();
    }
    protected void InitParticles()
    {
        Common.ShowParticles(PConst.P009ParticlesPaths.kP009IceCreameDrop, this.mTools);

        Common.ShowParticles(PConst.P009ParticlesPaths.kSingleFlowerFairies, this.mCenter, loop: true);

    }
    protected void GameStart()
    {
        // The panda is doubled in size and moved 1000 units down to fake a camera push-in;
        // CharacterMoveDown undoes only the move.
        this.mPanda.transform.localScale *= 2f;
        this.mPanda.transform.DOLocalMove(mPanda.transform.localPosition +
            new Vector3(0f, -1000f), moveTowardInterval).SetEase(Ease.OutCubic).OnComplete(()=> {
                CameraController.StopCameraMovement();
            });
        // Starts 1s before the move ends; if moveTowardInterval is under 1, the delay is negative.
        Invoke("StartPandaGame", moveTowardInterval - 1f);

    }
    /// <summary>
    /// 开始熊猫部分
    /// </summary>
    protected void StartPandaGame()
    {
        mIceCream.SetActive(true);

        Common.PlaySoundEffect(PConst.P009SoundConsts.kP009PandaBabaaa);
        this.mPandaManager.PandaGameStart();

        //移动冰淇淋
        mIceCream.transform.localPosition = new Vector3(this.mRight.transform.localPosition.x, mIceCreamOriginPos.y);
        mIceCream.transform.DOLocalMove(mIceCreamOriginPos, 0.5f).OnComplete(()=> {
            this.mCircleTip.EnableTip = true;
            // Saved before the drag so the touch scale can be undone on release.
            Vector3 icScale = mIceCream.transform.localScale;
            FingerTip.Generate(fingerTip, null, true, mIceCream.transform.position, mIceCreamShadow.transform.position, 3);
            this.mFingerTip.EnableTip = true;
            DragObject iceCreamDrag = mIceCream.AddComponent<DragObject>();
            iceCreamDrag.TouchEffectScaleBy = Vector3.zero;

            iceCreamDrag.OnTouchBegin += (a)=> {
                Common.PlaySoundEffect(PConst.CommonSoundConsts.KSoundButtonClick);
                mFingerTip.EnableTip = false;
                return false;
            };
            iceCreamDrag.OnTouchEnd += (a)=> {
                this.mCircleTip.EnableTip = false;
                iceCreamDrag.transform.localScale = icScale;
                // The collider is turned off so a second release cannot run the flight and the
                // panda calls twice.
                iceCreamDrag.GetComponent<BoxCollider>().enabled = false;
                iceCreamDrag.transform.DOLocalMove(mIceCreamShadow.transform.localPosition, iceCreamFlyInterval).SetEase(Ease.OutCubic).OnComplete(()=> {
                    mPandaManager.PandaEatIceCream();
                    Common.PlaySoundEffect(PConst.P009SoundConsts.kP009PandaMMMM);
                    Common.PlaySoundEffect(PConst.P009SoundConsts.kP009VoGirlIcecreamIsFetchingYouCanSeeItInTheDistanceCatchIt);
                });
                return true;
            };
        });
    }
    protected void WaitFreeze()
    {
        
        mTools.SetActive(false);
        mOthers.SetActive(false);
    }
    protected void CharacterMoveDown()
    {
        // Subtracting the minus 1000 vector adds 1000, which undoes the GameStart move.
        this.mPanda.transform.DOLocalMove(mPanda.transform.localPosition -
            new Vector3(0f, -1000f), moveBackwardInterval).OnComplete(() => {
                this.mCircleTip.EnableTip = true;
                Invoke("FinishGame", 1f);
            });
    }
    protected void IceCreamEffect()
    {
        this.obj_mSmokeFreeze_1.SetActive(true);
        this.obj_mSmokeFreeze_2.SetActive(true);
        this.mSmokeFreeze_1Ps.Play();
        this.mSmokeFreeze_2Ps.Play();

        Common.PlaySoundEffect(PConst.P009SoundConsts.kP009BabyNoo);
        this.mPandaManager.PandaSnowClod();
        Common.PlaySoundEffect(PConst.P009SoundConsts.kP009BabyNoo1);
    }
    protected void FinishGame()
    {
        // Eating and running sound loops stop first so they don't play over the ending.
        Common.StopSoundEffect(PConst.P009SoundConsts.kP009PandaSoundEating);
        Common.StopSoundEffect(PConst.P009SoundConsts.kP009PandaSoundQuickRunningLoop);
        Common.PlaySoundEffect(PConst.P009SoundConsts.kP009BabyDizzy);
        this.mPandaManager.PandaGameEnd();

        this.mGameEndEffect.SetActive(true);
        this.mGameEnd.LightEffect();
        this.mGameEnd.InitToiletButton();
        this.mGameEnd.StarDownEffect(mTop.transform.localPosition,
            mBottom.transform.localPosition + new Vector3(0f, 100f));
    }

    protected void RandomSmoke()
    {
        this.obj_mSmoke.SetActive(true);
        this.mSmokePs.Play();
    }
    protected void CreateGold(Vector3 startPos)
    {
        // The star count per call comes from PConst.kStarScore.
        this.mGameEnd.CreateGold(mCoinManager, startPos, PConst.kStarScore);
    }
}
