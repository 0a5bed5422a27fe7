using DG.Tweening;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Drives the P011 sequence: drag soda to panda, drink, tap head to burp, pop every bubble, then
/// end.
/// </summary>
public class P011Scene : PBaseScene
{
    #region add variable
    /// <summary> The panda. </summary>
    private GameObject mPanda;
    /// <summary> The panda manager. </summary>
    private P011PandaManager mPandaManager;
    /// <summary> The others. </summary>
    private GameObject mOthers;

    /// <summary>
    /// Counts popped bubbles; the game ends when it reaches the number of bubble children.
    /// </summary>
    private int mBubbleClickCount;

    private GameEndEffect mGameEnd;
    private GameObject mBubble;

    private GameObject mCoinManager;

    private ParticleSystem bubblePurplePs;
    private ParticleSystem bubbleClickPs;

    private GameObject fingerTip;
    private FingerTip mFingerTip;

    private GameObject circleTip;
    private CircleTip mCircleTip;

    #region snow FALLING
    public float mRectXmin;
    public float mRectXmax;
    public float mRectYmin;
    public float mRectYmax;
    public float snowSpeed;
    #endregion

    /// <summary>
    /// Names of bubbles not yet popped, used to pick where the hint finger points.
    /// </summary>
    private List<string> bubbleNameList;
    #endregion

    #region super function
    protected override PageNumber GetPageNum()
    {
        return PageNumber.P011;
    }

    protected override void SuperAwake()
    {
        mAdPos = Common.AdsPosition.Bottom;
        base.SuperAwake();

        Initalize();
        // Must follow Initalize because it parents particles under the panda head and Others found
        // there.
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

    protected override void OnFinishLoading()
    {
        base.OnFinishLoading();
    }
    #endregion

    /// <summary>
    /// Initalize this instance.
    /// </summary>
    protected void Initalize()
    {
        mPanda = WJUtils.FindGameObjectByName(mCenter, "Panda");
        mPandaManager = mPanda.GetComponent<P011PandaManager>();

        mOthers = WJUtils.FindGameObjectByName(mCenter, "Others");

        mGameEnd = mGameEndEffect.GetComponent<GameEndEffect>();

        mCoinManager = WJUtils.FindGameObjectByName(mCenter, "CoinManager");

        WJUtils.FindGameObjectByName(mCenter, "pillow").SetActive(true);

        foreach (Transform child in mOthers.transform)
        {
            // Everything under Others starts hidden; each step shows only the objects it needs.
            child.gameObject.SetActive(false);
        }

        mBubble = WJUtils.FindGameObjectByName(mOthers, "Bubble");
        bubbleNameList = new List<string>();
        foreach (Transform child in mBubble.transform)
        {
            bubbleNameList.Add(child.name);
        }

        mPandaManager.OnPandaDrinked += DrinkSodaAfter;
        // Both handlers are attached in Awake, before GameStart can trigger the panda events.
        mPandaManager.OnPandaTouchMouthAfter += Bubble;

        fingerTip = WJUtils.InstantiatePrefab("UI/Prefab/FingerTip", mCenter);
        mFingerTip = fingerTip.GetComponent<FingerTip>();

        circleTip = WJUtils.InstantiatePrefab("UI/Prefab/CircleTip", mCenter);
        mCircleTip = circleTip.GetComponent<CircleTip>();
    }

    /// <summary>
    /// Inits the particles.
    /// </summary>
    protected void InitParticles()
    {
        bubblePurplePs = Common.ShowParticles("Particles/p011/bubble_purple", WJUtils.FindGameObjectByName(mPanda, "Head"));
        // Renamed so P011PandaManager can find this system under Head by the name
        // "BubblePurplePs".
        bubblePurplePs.gameObject.name = "BubblePurplePs";

        bubbleClickPs = Common.ShowParticles("Particles/p011/bubble_alpha", mOthers);
    }

    /// <summary>
    /// Games the start.
    /// </summary>
    protected void GameStart()
    {
        Common.PlaySoundEffect("P011:baby_hulululu");
        Common.PlaySoundEffect("P011:baby_ayideidei");

        mPandaManager.PandaGameStart();

        GameObject mSoda = WJUtils.FindGameObjectByName(mOthers, "soda");
        Vector3 mSodaTarPos = mSoda.transform.localPosition;

        mSoda.SetActive(true);

        Common.PlaySoundEffect("P011:vo-girl-soda");

        // Starts the soda at the right edge's X but at its final Y, so it slides in horizontally
        // to where the scene placed it.
        mSoda.transform.localPosition = new Vector3(mRight.transform.localPosition.x, mSodaTarPos.y);//右邊的X位置，但是Ｙ是目標的Ｙ位置
        mSoda.transform.DOLocalMove(mSodaTarPos, 0.5f, false).OnComplete(delegate ()
        {
            GameObject mSodaShadow = WJUtils.FindGameObjectByName(mOthers, "soda_shadow");
            mSodaShadow.SetActive(true);

            circleTip.transform.localPosition = mSodaShadow.transform.localPosition;
            mCircleTip.EnableTip = true;

            FingerTip.Generate(fingerTip, null, true, mSoda.transform.position, circleTip.transform.position);
            mFingerTip.EnableTip = true;

            DragObject dragSoda = mSoda.AddComponent<DragObject>();
            dragSoda.TouchEffectPositionBy = Vector3.zero;
            dragSoda.OnTouchBegin += delegate (DragObject a)
            {
                mFingerTip.EnableTip = false;
                Common.PlaySoundEffect("Common:button");
                // Returning false here and true on release are consumed by DragObject, whose
                // meaning is not shown.
                return false;
            };
            dragSoda.OnTouchEnd += delegate (DragObject a)
            {
                mCircleTip.EnableTip = false;
                // Disabling the collider stops a second drag while the soda snaps onto its shadow.
                dragSoda.GetComponent<BoxCollider>().enabled = false;

                GameObject mSodaShadow2 = WJUtils.FindGameObjectByName(mOthers, "soda_shadow");

                mSoda.transform.DOLocalRotate(mSodaShadow2.transform.localEulerAngles, 0.5f).SetEase(Ease.Linear);
                mSoda.transform.DOScale(mSodaShadow2.transform.localScale, 0.5f).SetEase(Ease.Linear);
                mSoda.transform.DOLocalMove(mSodaShadow2.transform.localPosition, 0.5f, false).SetEase(Ease.OutBack).OnComplete(delegate ()
                {
                    Common.StopSoundEffect("P011:baby_hulululu");
                    CreateGold(mSoda.transform.localPosition);

                    dragSoda.enabled = false;
                    mSodaShadow.SetActive(false);
                    DrinkSoda();
                });

                return true;
            };
        });
    }

    /// <summary>
    /// Drinks the soda.
    /// </summary>
    protected void DrinkSoda()
    {
        mPandaManager.PandaDrink();        
        Common.PlaySoundEffect("P011:baby_drink");
    }

    /// <summary>
    /// Drinks the soda after.
    /// </summary>
    protected void DrinkSodaAfter()
    {
        Common.StopSoundEffect("P011:baby_drink");
        Common.PlaySoundEffect("P011:babybaby_gargle");

        GameObject mSoda = WJUtils.FindGameObjectByName(mOthers, "soda");

        // Drops the soda 200 units below the bottom anchor after a 0.5 s pause, then hides it.
        mSoda.transform.DOLocalMoveY(mBottom.transform.localPosition.y - 200, 1.0f).SetDelay(0.5f).OnComplete(delegate ()
        {
            mSoda.gameObject.SetActive(false);
            TouchMouth();
        });
    }

    /// <summary>
    /// Touchs the mouth.
    /// </summary>
    protected void TouchMouth()
    {
        Common.PlaySoundEffect("P011:vo-girl-help-lu-burp");

        GameObject mHead = WJUtils.FindGameObjectByName(mPanda, "Head");
        // The head gets a collider sized to its widget so that a tap on it can be detected; it has
        // none before this step.
        mHead.AddComponent<BoxCollider>().size = new Vector3(mHead.GetComponent<UIWidget>().width, mHead.GetComponent<UIWidget>().height, 0);

        fingerTip.transform.position = mHead.transform.position;
        FingerTip.Generate(fingerTip, "HandClick");
        mFingerTip.EnableTip = true;

        NGUIEventDelegate mHeadDel = mHead.AddComponent<NGUIEventDelegate>();
        mHeadDel.OnSingleClick += delegate (NGUIEventDelegate a)
        {
            mFingerTip.EnableTip = false;

            Common.PlaySoundEffect("P011:baby_burp");

            CreateGold(mCenter.transform.localPosition);

            // Removing the delegate makes the burp fire only once.
            Destroy(mHead.GetComponent<NGUIEventDelegate>());

            mPandaManager.PandaTouchMouth();
        };
    }

    /// <summary>
    /// Bubble this instance.
    /// </summary>
    protected void Bubble()
    {
        Common.PlaySoundEffect("P011:vo-girl-pop-bubbles");

        mBubble.SetActive(true);

        FingerTip.Generate(fingerTip, "HandClick");
        mFingerTip.EnableTip = true;

        // Moves the hint finger to a random unpopped bubble at once and then every 4.5 s; nothing
        // shown here cancels it.
        InvokeRepeating("RandomFingerTipBubble", 0f, 4.5f);

        foreach (Transform item in mBubble.transform)
        {
            BubbleMove(item.gameObject);

            UIButton button = NGUITools.AddChild(item.gameObject).AddComponent<UIButton>();
            button.name = "Button";

            // A 64 by 64 child button makes each bubble tappable while the bubble itself drifts.
            button.gameObject.AddComponent<BoxCollider>().size = new Vector3(64, 64, 0);
            button.gameObject.AddComponent<UIWidget>().depth = 10;

            button.onClick.Add(new EventDelegate(delegate ()
            {
                bubbleNameList.Remove(item.name);
                Common.PlaySoundEffect("P011:button");
                bubbleClickPs.transform.localPosition = item.localPosition;
                bubbleClickPs.Play();
                mBubbleClickCount++;

                item.gameObject.SetActive(false);

                this.CreateGold(item.transform.localPosition);

                // Compares with childCount, which stays the same because popped bubbles are only
                // hidden; with 6 bubbles the sixth pop ends the game.
                if (mBubbleClickCount >= mBubble.transform.childCount)
                {
                    Invoke("GameEnd", 1f);
                }
            }));

        }
    }

    protected void RandomFingerTipBubble()
    {
        if(bubbleNameList.Count != 0)
        {
            int r = WJUtils.RandomInt(bubbleNameList.Count);
            // Parents the finger to the bubble so it follows that bubble as it moves.
            fingerTip.transform.parent = WJUtils.FindGameObjectByName(mBubble, bubbleNameList[r]).transform;
            fingerTip.transform.localPosition = Vector3.zero;
        }
    }

    /// <summary>
    /// Games the end.
    /// </summary>
    protected void GameEnd()
    {
        Common.PlaySoundEffect("P011:baby_mama");
        Common.PlaySoundEffect("P011:vo-girl-this-food-is-not-for-babies");

        mPandaManager.PandaGameEnd();
        mGameEndEffect.SetActive(true);
        mGameEnd.InitToiletButton();
        mGameEnd.StarDownEffect(mTop.transform.localPosition, mBottom.transform.localPosition + new Vector3(0, 100, 0), 1, false, delegate ()
        {
            Common.PlaySoundEffect("P011:baby_hulululu_");
        });
    }

    /// <summary>
    /// Creates the gold.
    /// </summary>
    /// <param name="startPos">Start Position</param>
    protected void CreateGold(Vector3 startPos)
    {
        mGameEnd.CreateGold(mCoinManager, startPos, 10);
    }

    /// <summary>
    /// Gets the random position.
    /// </summary>
    /// <returns>The random position.</returns>
    protected Vector2 GetRandomPos()
    {
        Vector2 pos;

        float xPos = Random.Range(mRectXmin, mRectXmax);

        float yPos = Random.Range(mRectYmin, mRectYmax);
        pos = new Vector2(xPos, yPos);

        return pos;
    }

    /// <summary>
    /// Gets the random angle.
    /// </summary>
    /// <returns>The random angle.</returns>
    protected Vector3 GetRandomAngle()
    {
        Vector3 angle;
        // The int overload excludes the max, so angles range from 0 to 360 inclusive.
        int angleInt = Random.Range(0, 361);
        angle = new Vector3(0, 0, angleInt);


        return angle;
    }

    /// <summary>
    /// Bubbles the move.
    /// </summary>
    /// <param name="bubble">Bubble.</param>
    protected void BubbleMove(GameObject bubble)
    {
        Vector2 randomPos = GetRandomPos();
        Debug.Log("randomPos =============== " + randomPos);

        Vector2 human = bubble.transform.localPosition;
        // Duration is distance over speed, so motion speed is constant; e.g. 300 units at
        // snowSpeed 150 takes 2 s. A snowSpeed of 0 gives an infinite duration.
        float sDuration = ((randomPos - human).magnitude / snowSpeed);

        // Four of five moves, when RandomInt(5) returns 0 to 3, also rotate the inner "Bubble"
        // image.
        if (WJUtils.RandomInt(5) < 4)
        {
            Vector3 randomAngle = GetRandomAngle() * -1;
            GameObject mBubble = WJUtils.FindGameObjectByName(bubble, "Bubble");
            mBubble.transform.DOLocalRotate(randomAngle, sDuration, RotateMode.Fast);
        }

        bubble.transform.DOLocalMove(randomPos, sDuration, false).OnComplete(delegate ()
        {
            // Loops forever: each finished move starts another toward a new random point in the
            // rect.
            BubbleMove(bubble);
        });
    }
}
