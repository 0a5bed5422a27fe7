using UnityEngine;
using DG.Tweening;

/// <summary>
/// Broccoli scene flow: the broccoli comes in and is refused, the toy is dragged to the panda, the
/// broccoli is dragged, it is tapped four times, then the end effect.
/// </summary>
public class P008Scene : PBaseScene
{
    private GameObject mPanda;
    private P008PandaManager mPandaManager;
    private GameEndEffect mGameEnd;

    private GameObject mOthers;
    private GameObject mTools;

    private GameObject mBroccoli;
    private Vector3 mBroccoliOriginPos;

    private GameObject mCoinManager;
    private ParticleSystem clickBroccoliPs;

    private GameObject fingerTip;
    private FingerTip mFingerTip;

    private GameObject mTips;

    private GameObject circleTip;
    private CircleTip mCircleTip;

    [Header("玩具飞到手里时间")]
    public float toyFlyInterval;

    [Header("西兰花飞到手里时间")]
    public float broccoliFlyInterval;

    // Use this for initialization
    protected override void SuperAwake()
    {
        // Set before base.SuperAwake so the base class reads the bottom ad position during its own
        // setup.
        mAdPos = Common.AdsPosition.Bottom;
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
    protected override PBaseScene.PageNumber GetPageNum()
    {
        return PageNumber.P008;
    }
    protected void Initialize()
    {
        mPanda = WJUtils.FindGameObjectByName(this.mCenter, "Panda");
        this.mPandaManager = mPanda.GetComponent<P008PandaManager>();

        this.mGameEnd = mGameEndEffect.GetComponent<GameEndEffect>();

        mOthers = WJUtils.FindGameObjectByName(mCenter, "Others");
        mTools = WJUtils.FindGameObjectByName(mCenter, "Tools");

        mBroccoli = WJUtils.FindGameObjectByName(mTools, "broccoli");
        // The spin stays off until BroccoliDrag, so the first pass shows a still broccoli.
        WJUtils.FindGameObjectByName(mBroccoli, "broccoli").GetComponent<TweenRotation>().enabled = false;

        mCoinManager = WJUtils.FindGameObjectByName(mCenter, "CoinManager");

        mTips = WJUtils.FindGameObjectByName(mCenter, "Tips");
        mTips.SetActive(false);

        // Taken before the loops below hide the tools; each entrance starts at the right edge and
        // tweens back to this point.
        mBroccoliOriginPos = mBroccoli.transform.localPosition;

        foreach (Transform tf in mOthers.transform)
        {
            tf.gameObject.SetActive(false);
        }
        foreach (Transform tf in mTools.transform)
        {
            tf.gameObject.SetActive(false);
        }

        this.fingerTip = WJUtils.InstantiatePrefab("UI/Prefab/FingerTip", mCenter);
        this.mFingerTip = this.fingerTip.GetComponent<FingerTip>();

        this.circleTip = WJUtils.InstantiatePrefab("UI/Prefab/CircleTip", this.mCenter);
        this.mCircleTip = this.circleTip.GetComponent<CircleTip>();
    }
    protected void InitParticles()
    {
        // The -1 and false values keep the particle system on stage without playing; each broccoli
        // tap calls Play.
        this.clickBroccoliPs = Common.ShowParticles("Particles/p008/star_click_broccoli", this.mOthers, -1f, false);
        this.clickBroccoliPs.transform.localPosition = WJUtils.FindGameObjectByName(this.mOthers, "broccoli_hand").transform.localPosition;
    }
    protected void GameStart()
    {
        Common.PlaySoundEffect("P008:baby_hulululu");
        Common.PlaySoundEffect("P008:baby_yiyiyaya");
        this.mBroccoli.SetActive(true);
        this.mPandaManager.PandaGameStart();
        WJUtils.FindGameObjectByName(mOthers, "pillow").SetActive(true);
        // Only x is moved to the right anchor, so the broccoli slides in flat along its resting
        // height.
        mBroccoli.transform.localPosition = new Vector3(mRight.transform.localPosition.x, mBroccoliOriginPos.y);
        mBroccoli.transform.DOLocalMove(mBroccoliOriginPos, 0.5f).OnComplete(() =>
        {
            this.mPandaManager.PandaDislike(() =>
            {
                mBroccoli.transform.DOLocalMove(new Vector3(mBroccoliOriginPos.x,
                    mBottom.transform.localPosition.y - 200f), 0.5f).SetDelay(1f).OnComplete(() =>
                    {
                        // Runs by name with a 1s delay; renaming ToyMoveIn breaks the string
                        // lookup and Unity only reports it at run time.
                        Invoke("ToyMoveIn", 1f);
                        mBroccoli.SetActive(false);
                    });
            });

        });
    }
    protected void ToyMoveIn()
    {
        GameObject mToy = WJUtils.FindGameObjectByName(mTools, "toy");
        GameObject mToyShadow = WJUtils.FindGameObjectByName(mTools, "toy_shadow");

        this.mPandaManager.PandaToyDrag();
        Common.PlaySoundEffect("P008:baby_hannnnn");
        Common.PlaySoundEffect("P008:vo-girl-shes-not-eating-without-toy");
        mToy.SetActive(true);
        mToyShadow.SetActive(true);
        this.circleTip.transform.localPosition = mToyShadow.transform.localPosition;
        this.mCircleTip.EnableTip = true;
        // Read after SetActive but before the move to the left edge; reading it later would take
        // the edge as the target.
        Vector3 mToyOriginPos = mToy.transform.localPosition;        
        mToy.transform.localPosition = new Vector3(mLeft.transform.localPosition.x, mToyOriginPos.y);
        mToy.transform.DOLocalMove(mToyOriginPos, 0.5f).OnComplete(() =>
        {
            // Saved before the drag so OnTouchEnd can undo the touch scale effect.
            Vector3 toyOriginScale = mToy.transform.localScale;
            FingerTip.Generate(fingerTip, null, true, mToy.transform.position, mToyShadow.transform.position, 3f);
            this.mFingerTip.EnableTip = true;
            DragObject mToyDrag = mToy.AddComponent<DragObject>();

            mToyDrag.OnTouchBegin += (a) =>
            {
                Common.PlaySoundEffect("Common:button");
                this.mFingerTip.EnableTip = false;
                // Returning false on touch begin and true on touch end seem to tell DragObject
                // whether the event was handled; the two handlers differ on purpose.
                return false;
            };
            mToyDrag.OnTouchEnd += (a) =>
            {
                this.mCircleTip.EnableTip = false;
                Common.PlaySoundEffect("P008:button_1");
                mToy.transform.localScale = toyOriginScale;
                // Turning off the collider stops a second drag from firing OnTouchEnd again, which
                // would award gold and queue BroccoliDrag twice.
                mToy.GetComponent<BoxCollider>().enabled = false;
                mToy.transform.DOLocalMove(mToyShadow.transform.localPosition, toyFlyInterval).SetEase(Ease.OutCubic).OnComplete(() =>
                {
                    CreateGold(mToyShadow.transform.localPosition);
                    Invoke("BroccoliDrag", 1f);
                });

                GameObject toy = WJUtils.FindGameObjectByName(mToy, "toy");

                // A DOTween.To on the Euler vector allows a full 360 degree spin; DOLocalRotate in
                // fast mode would take the short way round and not spin.
                DOTween.To(() => {
                    return toy.transform.localEulerAngles;
                }, x => {
                    toy.transform.localEulerAngles = x;
                }, new Vector3(0f, 0f, 360f) + mToyShadow.transform.localEulerAngles, toyFlyInterval).SetEase(Ease.OutCubic);

                return true;
            };
        });
    }
    protected void BroccoliDrag()
    {
        Common.PlaySoundEffect("P008:vo-girl-great-now-you-can-feed-her");
        WJUtils.FindGameObjectByName(mTools, "toy").SetActive(false);
        WJUtils.FindGameObjectByName(mTools, "toy_shadow").SetActive(false);
        this.mPandaManager.PandaPlayToy();
        Common.PlaySoundEffect("P008:toy_sound");
        mBroccoli.SetActive(true);
        GameObject mBroccoliShadow = WJUtils.FindGameObjectByName(mTools, "broccoli_shadow");
        mBroccoliShadow.SetActive(true);
        this.circleTip.transform.localPosition = mBroccoliShadow.transform.localPosition;
        this.mCircleTip.EnableTip = true;
        mBroccoli.transform.localPosition = new Vector3(mRight.transform.localPosition.x, mBroccoliOriginPos.y);
        mBroccoli.transform.DOLocalMove(mBroccoliOriginPos, 0.5f).OnComplete(() =>
        {
            FingerTip.Generate(fingerTip, null, true, mBroccoli.transform.position, mBroccoliShadow.transform.position, 3f);
            this.mFingerTip.EnableTip = true;
            GameObject broccoli = WJUtils.FindGameObjectByName(mBroccoli, "broccoli");
            broccoli.GetComponent<TweenRotation>().enabled = true;
            DragObject mBroccoliDrag = mBroccoli.AddComponent<DragObject>();

            // A zero scale-by turns off the press scale effect, so this handler does not restore
            // scale the way the toy one does.
            mBroccoliDrag.TouchEffectScaleBy = Vector3.zero;
            mBroccoliDrag.OnTouchBegin += (a) =>
            {
                // Stops any running entrance tween so it cannot pull the broccoli away from the
                // finger.
                mBroccoli.transform.DOKill();
                Common.PlaySoundEffect("Common:button");
                this.mFingerTip.EnableTip = false;
                return false;
            };
            mBroccoliDrag.OnTouchEnd += (a) =>
            {
                this.mCircleTip.EnableTip = false;
                mBroccoli.GetComponent<BoxCollider>().enabled = false;
                // Sets the broccoli's size, angle and texture size to those of the shadow so it
                // lands as the same pose.
                broccoli.transform.localScale = mBroccoliShadow.transform.localScale;
                broccoli.transform.localEulerAngles = mBroccoliShadow.transform.localEulerAngles;
                broccoli.GetComponent<UITexture>().width = mBroccoliShadow.GetComponent<UITexture>().width;
                broccoli.GetComponent<UITexture>().height = mBroccoliShadow.GetComponent<UITexture>().height;
                mBroccoli.transform.DOLocalMove(mBroccoliShadow.transform.localPosition, broccoliFlyInterval).SetEase(Ease.OutCubic).OnComplete(() =>
                {
                    CreateGold(mBroccoliShadow.transform.localPosition);
                    // The method name string must match EatBrocooli exactly as spelled.
                    Invoke("EatBrocooli", 1f);
                });

                return true;
            };
        });
    }
    protected void EatBrocooli()
    {
        mTips.SetActive(true);
        GameObject mArrowTip = WJUtils.FindGameObjectByName(mTips, "ArrowTip");
        Vector3 arrowScale = mArrowTip.transform.localScale;
        // The arrow grows from zero up to its editor scale, which was saved first.
        mArrowTip.transform.localScale = Vector3.zero;
        mArrowTip.transform.DOScale(arrowScale, 0.5f).OnComplete(() => {
            mArrowTip.transform.DOLocalMove(mArrowTip.transform.localPosition + new Vector3(10f, 10f), 1f).SetLoops(-1, LoopType.Yoyo);
        });

        Common.PlaySoundEffect("P008:vo-girl-click-it");

        GameObject mBroccoliHand = WJUtils.FindGameObjectByName(this.mOthers, "broccoli_hand");
        this.mPandaManager.PandaEatBroccoli();
        mBroccoliHand.SetActive(true);
        mBroccoli.SetActive(false);
        WJUtils.FindGameObjectByName(mTools, "broccoli_shadow").SetActive(false);

        FingerTip.Generate(this.fingerTip, "HandClick", false, 3f);
        this.fingerTip.transform.localPosition = mBroccoliHand.transform.localPosition;
        this.mFingerTip.EnableTip = true;
        NGUIEventDelegate mBroccoliHandDelegate = mBroccoliHand.AddComponent<NGUIEventDelegate>();
        // Captured by the click lambda, so the count is kept for this one broccoli across clicks.
        int clickCount = 0;        
        mBroccoliHandDelegate.OnSingleClick += (a) =>
        {
            this.mFingerTip.EnableTip = false;
            // Off then on restarts the finger hint animation after each tap.
            this.mFingerTip.EnableTip = true;
            this.clickBroccoliPs.Play();
            clickCount++;
            
            Debug.Log("clickCount == " + clickCount);
            // The fourth tap finishes. Taps 1 to 3 load frames broccoli_2 to broccoli_4, so
            // broccoli_5 is never loaded.
            if (clickCount >= 4)
            {
                Common.PlaySoundEffect("P008:baby_chew_2");
                this.mFingerTip.EnableTip = false;
                mBroccoliHand.SetActive(false);
                mArrowTip.transform.DOScale(Vector3.zero, 1f).SetEase(Ease.OutBack).OnComplete(() =>
                {
                    mArrowTip.SetActive(false);
                    Invoke("GameEnd", 1f);
                });
            }
            else
            {
                // Even and odd taps alternate the chew sounds; the last tap always plays chew_2.
                if (clickCount % 2 == 0)
                {
                    Common.PlaySoundEffect("P008:baby_chew_2");
                }
                else
                {
                    Common.PlaySoundEffect("P008:baby_chew_1");
                }
                // Frame name is one more than the tap count, for example tap 2 loads broccoli_3.
                string broccoliHand = "UI/SceneTexture/p008_eat_broccoli/broccoli_" + (clickCount + 1);
                mBroccoliHand.GetComponent<UITexture>().mainTexture = Resources.Load(broccoliHand) as Texture;
                CreateGold(mBroccoliHand.transform.localPosition);
            }
        };
    }
    protected void GameEnd()
    {
        // toy_sound starts in BroccoliDrag and is stopped only here.
        Common.StopSoundEffect("P008:toy_sound");
        Common.PlaySoundEffect("P008:baby_ha");
        Common.PlaySoundEffect("P008:vo-girl-good-job-lu-is-strong-and-happy");
        this.mPandaManager.PandaStrong();
        this.mGameEndEffect.SetActive(true);
        this.mGameEnd.LightEffect();
        this.mGameEnd.InitToiletButton();
        // Stars fall from the top anchor to 100 units above the bottom anchor.
        this.mGameEnd.StarDownEffect(this.mTop.transform.localPosition,
            this.mBottom.transform.localPosition + new Vector3(0f, 100f));
    }
    protected void CreateGold(Vector3 startPos)
    {
        // Each call gives a fixed 10 stars; it runs after the toy, after the broccoli drop, and on
        // taps 1 to 3.
        this.mGameEnd.CreateGold(mCoinManager, startPos, 10);
    }
}
