using System;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

public class P007Scene : PBaseScene 
{
    //Panda;
    public GameObject mPanda;
    public P007PandaManager mPandaManager;
    //GameEndEffect;
    private GameEndEffect mGameEnd;

    //Others group
    private GameObject mOthers;
    private GameObject mTools;
    private GameObject mBambooEndPos;
    private GameObject mBamboo;
    private GameObject mBowlBottom;
    private GameObject mBlender;

    private Vector3 mBerryPlateOriginPos;
    private Vector3 mBlenderOriginPos;

    //Game Logic var
    //blackBoard
    private int pickBambooCount = 0;        //记录一共从水里叉出来的竹子个数
    /// <summary>
    /// Counts the blender strokes that hit the bowl. It drives the CrossFade alpha and is reset to
    /// 0 after the first stir.
    /// </summary>
    private int collisionCount = 0;
    /// <summary>
    /// isFinish is a single flag reused by every stage. Each stage sets it when its goal is met and
    /// clears it when it hands off to the next stage.
    /// </summary>
    private bool isFinish = false;
    private string blenderName;

    //vail
    private Texture2D mSaveBlotTexture;        //临时保存当前用户涂抹的结果图片
    private XMCanvas mBlotCanvas;
    private bool mIsSaved = false;
    private Texture mBlotTargetTexture;
    /// <summary>
    /// Makes sure the delayed release in OnDragVailMoving is scheduled only once per drag.
    /// OnDragVailGoBack sets it back to true.
    /// </summary>
    private bool IsNeedRun = true;

    //pfx
    private ParticleSystem bubbleGreenPs;
    private ParticleSystem bubblePurplePs;
    private ParticleSystem vailPs;
    private ParticleSystem bowlFullPs;
    private ParticleSystem clickBowlFullPs;
    private ParticleSystem eatBubblePs;

    //CoinManager;
    private GameObject mCoinManager;

    //FingerTip
    private GameObject fingerTip;
    private FingerTip mFingerTip;

    //CircleTip
    private GameObject circleTip;
    private CircleTip mCircleTip;

    //Layer Star
    private GameObject starLayer;

    //竹子list
    private List<string> bambooList;

    [Header("第一次搅拌")]
    public float firstMoveDelta;
    public int firstMoveTimes;

    [Header("第二次搅拌")]
    public float secondMoveDelta;
    public int secondMoveTimes;
    
    [Header("Duster判定条件")]
    public float DusterTMid;
    public float DusterFactor;

    #region 生命周期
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
        return PageNumber.P007;
    }
    #endregion
    
    #region 初始化
    protected void Initialize()
    {
        mPanda = WJUtils.FindGameObjectByName(mCenter, "Panda");
        mPandaManager = mPanda.GetComponent<P007PandaManager>();
        
        mGameEnd = mGameEndEffect.GetComponent<GameEndEffect>();
        
        mOthers = WJUtils.FindGameObjectByName(mCenter, "Others");
        mTools = WJUtils.FindGameObjectByName(mCenter, "Tools");
        mBambooEndPos = WJUtils.FindGameObjectByName(mOthers, "bamboo_endPos");
        mBamboo = WJUtils.FindGameObjectByName(mOthers, "layer_bamboo");
        mBowlBottom = WJUtils.FindGameObjectByName(mOthers, "layer_bowl_bottom");
        mBlender = WJUtils.FindGameObjectByName(mOthers, "blender");

        mCoinManager = WJUtils.FindGameObjectByName(mCenter, "CoinManager");

        // Every group under Others starts hidden, and each stage turns on only what it needs.
        foreach (Transform group in mOthers.transform)
        {
            group.gameObject.SetActive(false);
        }

        foreach (Transform bowlChild in mBowlBottom.transform)
        {
            bowlChild.gameObject.SetActive(false);
        }

        mBlotCanvas = WJUtils.FindGameObjectByName(mPanda, "Dirty").GetComponent<XMCanvas>();

        fingerTip = WJUtils.InstantiatePrefab("UI/Prefab/FingerTip", mCenter);
        mFingerTip = fingerTip.GetComponent<FingerTip>();

        circleTip = WJUtils.InstantiatePrefab("UI/Prefab/CircleTip", mCenter);
        mCircleTip = circleTip.GetComponent<CircleTip>();
        foreach (Transform bambooEnd in mBambooEndPos.transform)
        {
            GameObject obj = WJUtils.InstantiatePrefab("UI/Prefab/CircleTip", bambooEnd.gameObject);
            obj.transform.localPosition = Vector3.zero;
            // The name "CircleTip" is what BowlMoveIn and OnBambooTouchEnd look up under each end
            // position.
            obj.name = "CircleTip";
        }
        
        //星星层
        starLayer = WJUtils.FindGameObjectByName(mOthers, "layer_star");

        //初始化竹子list
        bambooList = new List<string>();
        // Bamboo names are collected here because the hint picks its targets by name, not by
        // reference.
        foreach (Transform bamboo in mBamboo.transform)
        {
            bambooList.Add(bamboo.name);
        }
    }

    protected void InitParticles()
    {
        bubbleGreenPs = Common.ShowParticles("Particles/p007/bubble_green", WJUtils.FindGameObjectByName(mOthers, "blender"), -1);
        bubbleGreenPs.transform.localPosition = new Vector3(-2f, -155f, -0.258f);

        bubblePurplePs = Common.ShowParticles("Particles/p007/bubble_purple", WJUtils.FindGameObjectByName(mOthers, "blender"), -1);
        bubblePurplePs.transform.localPosition = new Vector3(-2f, -155f, -0.258f);

        vailPs = Common.ShowParticles("Particles/p007/star_vail", WJUtils.FindGameObjectByName(mTools, "vail"), -1);

        bowlFullPs = Common.ShowParticles("Particles/p007/star_food", WJUtils.FindGameObjectByName(mOthers, "layer_bowl_bottom"), -1);

        clickBowlFullPs = Common.ShowParticles("Particles/p007/star_click_food", mTools, -1);
        clickBowlFullPs.transform.localPosition = WJUtils.FindGameObjectByName(mTools, "bowl_full").transform.localPosition;

        eatBubblePs = Common.ShowParticles("Particles/p007/bubble_eat", mPanda, -1);
    }
    #endregion
    
    #region 游戏逻辑
    //游戏开始
    protected void GameStart()
    {
        starLayer.SetActive(true);

        foreach (Transform star in starLayer.transform)
        {
            //让星星一闪一闪的;
            float randomTime = (float)(WJUtils.RandomInt(7)) / 10;
            star.GetComponent<UIWidget>().color = new Color(1f, 1f, 1f, 0f);
            DOTween.ToAlpha(() => star.GetComponent<UIWidget>().color, x => star.GetComponent<UIWidget>().color = x, 1f, 0.7f)
                .SetDelay(randomTime).
                SetLoops(-1, LoopType.Yoyo);
        }

        Common.PlaySoundEffect("P007:baby_oohhoo");
        Common.PlaySoundEffect("P007:vo-girl-baby-lu-loves-bamboo");

        //开始向水中撒竹子;
        mBamboo.SetActive(true);
        mPandaManager.PandaHeadGameStart();

        WJUtils.FindGameObjectByName(mOthers, "Hands").SetActive(true);
        WJUtils.FindGameObjectByName(mOthers, "table_top_beige").SetActive(true);
        WJUtils.FindGameObjectByName(mOthers, "bamboo_salver").SetActive(true);

        foreach (Transform bamboo in mBamboo.transform)
        {
            bamboo.gameObject.AddComponent<UIButton>().onClick.Add(new EventDelegate(() =>
            {
                if (!bamboo.GetChild(0).GetComponent<ParticleSystem>().isPlaying)
                {
                    bamboo.GetChild(0).GetComponent<ParticleSystem>().Play();
                }
            }));
        }

        BowlMoveIn();
    }

    //碗开始移入屏幕;
    protected void BowlMoveIn()
    {
        GameObject bowl = WJUtils.FindGameObjectByName(mOthers, "bowl_bottomLeft");
        //碗的初始位置;
        Vector3 first_pos = bowl.transform.localPosition;
        // Starts the bowl at the left edge's x and keeps its y. The tween then brings it back to
        // its scene position after 3 s.
        bowl.transform.localPosition = new Vector3(mLeft.transform.localPosition.x, first_pos.y);

        bowl.transform.DOLocalMove(first_pos, 1f).SetDelay(3f).SetEase(Ease.OutBack).OnPlay(() =>
         {
             mPandaManager.PandaBowlMoveIn();
             // Completion polling starts when the bowl begins to move, before the bamboo become
             // draggable.
             InvokeRepeating("IsPickBambooCompelet", 0.1f, 0.1f);

             bowl.SetActive(true);

             Common.PlaySoundEffect("P007:bowl_move");
             Common.PlaySoundEffect("P007:vo-girl-put-it-in-bowl-please");
             Common.PlaySoundEffect("P007:baby_mama");
         }).OnComplete(() =>
         {
             Common.StopSoundEffect("P007:bowl_move");

             InvokeRepeating("RandomFingerTipBamboo", 0f, 3f);
             mFingerTip.EnableTip = true;

             foreach (Transform bamboo in mBamboo.transform)
             {
                 DragObject dragBamboo = bamboo.gameObject.AddComponent<DragObject>();
                 dragBamboo.TouchEffectPositionBy = Vector3.zero;
                 dragBamboo.TouchEffectScaleBy = Vector3.zero;
                 dragBamboo.EffectDuration = 0;
                 dragBamboo.OnTouchBegin += OnBambooTouchBegin;
                 dragBamboo.OnTouchEnd += OnBambooTouchEnd;
             }

             mBambooEndPos.SetActive(true);
             foreach (Transform bambooEnd in mBambooEndPos.transform)
             {
                 CircleTip bambooEndCircleTip = WJUtils.FindGameObjectByName(bambooEnd.gameObject, "CircleTip").GetComponent<CircleTip>();
                 bambooEndCircleTip.EnableTip = true;
             }
         });
    }

    //Finger Tip
    protected void RandomFingerTipBamboo()
    {
        // Once every bamboo is placed the list is empty and RandomInt is never reached. The repeat
        // is cancelled separately in IsPickBambooCompelet.
        if (bambooList.Count == 0)
        {
            return;
        }
        else
        {
            int randomIndex = WJUtils.RandomInt(bambooList.Count);
            FingerTip.Generate(fingerTip, null, true, WJUtils.FindGameObjectByName(mBamboo, bambooList[randomIndex]).transform.position,
                WJUtils.FindGameObjectByName(mBambooEndPos, bambooList[randomIndex]).transform.position, 3f);
        }
    }

    //Drag Bamboo 事件

    protected bool OnBambooTouchBegin(DragObject sender)
    {
        mFingerTip.EnableTip = false;
        if (!sender.transform.GetChild(0).GetComponent<ParticleSystem>().isPlaying)
        {
            sender.transform.GetChild(0).GetComponent<ParticleSystem>().Play();
        }
        Common.PlaySoundEffect("P007:click_bamboo");
        // Removes any idle wobble tween so it does not fight the drag or the placement tween.
        GameObject.Destroy(sender.gameObject.GetComponent<TweenRotation>());
        return false;
    }

    protected bool OnBambooTouchEnd(DragObject sender)
    {
        mFingerTip.EnableTip = true;

        // Takes the bamboo out of the hint pool so RandomFingerTipBamboo never points at one that
        // is already placed. Each bamboo name must match a child of bamboo_endPos.
        bambooList.Remove(sender.name);
        // With the collider off, a placed bamboo cannot be picked up again and counted twice.
        sender.GetComponent<BoxCollider>().enabled = false; //touchEnd禁止碰撞器

        Common.PlaySoundEffect("P007:release_bamboo");

        sender.transform.localEulerAngles = WJUtils.FindGameObjectByName(mBambooEndPos, sender.name).transform.localEulerAngles;
        sender.transform.localScale = WJUtils.FindGameObjectByName(mBambooEndPos, sender.name).transform.localScale;
        sender.transform.DOLocalMove(WJUtils.FindGameObjectByName(mBambooEndPos, sender.name).transform.localPosition, 0.5f)
                    .OnComplete(() =>
                    {
                        pickBambooCount++;
                        WJUtils.FindGameObjectByName(WJUtils.FindGameObjectByName(mBambooEndPos, sender.name), "CircleTip").GetComponent<CircleTip>().EnableTip = false;
                        //出金币
                        CreateGold(WJUtils.FindGameObjectByName(mBambooEndPos, sender.name).transform.localPosition);
                    });
        // Returning true here, unlike the other handlers, lets this drag end without going back,
        // so the tween can move the bamboo to its slot.
        return true;
    }

    //判断竹子是否拿起来完
    protected void IsPickBambooCompelet()
    {
        // This check is polled every 0.1 s from BowlMoveIn. pickBambooCount only rises when a
        // bamboo's move tween completes, so the scene moves on after the fifth bamboo lands, not
        // when it is released.
        if (pickBambooCount >= 5)
        {
            mFingerTip.EnableTip = false;
            CancelInvoke("RandomFingerTipBamboo");
            WJUtils.FindGameObjectByName(mOthers, "bamboo_salver").transform.DOLocalMoveX(mRight.transform.localPosition.x + 400f, 0.5f)
                .OnComplete(() =>
                {
                    ChangeScreen(() =>
                    {
                        StirBamboo();
                    });
                });
            // Cancels its own repeat so the tray tween and ChangeScreen start only once.
            CancelInvoke("IsPickBambooCompelet");
        }
    }

    //第一次拌匀
    protected void StirBamboo()
    {
        starLayer.SetActive(false);

        Common.PlaySoundEffect("P007:vo-girl-great-now-blend-it");
        WJUtils.FindGameObjectByName(mOthers, "bamboo_salver").SetActive(false);
        WJUtils.FindGameObjectByName(mOthers, "bowl_bottomLeft").SetActive(false);
        mBamboo.SetActive(false);
        mBowlBottom.SetActive(true);
        WJUtils.FindGameObjectByName(mBowlBottom, "bowl").SetActive(true);
        WJUtils.FindGameObjectByName(mBowlBottom, "bamboo_all").SetActive(true);
        
        mBlender.SetActive(true);
        Common.PlaySoundEffect("P007:shavercut_1");
        blenderName = "StirBamboo";

        // The blender's scene position is captured once here. StirBerry reuses it, so StirBerry
        // depends on StirBamboo having run first.
        mBlenderOriginPos = mBlender.transform.localPosition;
        mBlender.transform.localPosition = new Vector3(mBlenderOriginPos.x, mTop.transform.localPosition.y);
        
        mBlender.transform.DOLocalMove(mBlenderOriginPos, 1f).OnComplete(() => 
        {
            FingerTip.Generate(fingerTip, "HandMove", true, mBlender.transform.position, mBowlBottom.transform.position, 3f);
            mFingerTip.EnableTip = true;
            DragObject dragBlender = mBlender.AddComponent<DragObject>();
            // The blender is dragged in both stirs, so its collider is turned on again each time.
            mBlender.GetComponent<BoxCollider>().enabled = true;

            dragBlender.OnTouchBegin += delegate(DragObject self)
            {
                mFingerTip.EnableTip = false;
                bubbleGreenPs.Play();
                if (!Common.IsPlaySoundEffect("P007:machine_stir"))
                {
                    Common.PlaySoundEffect("P007:machine_stir");
                }
                return false;
            };

            dragBlender.OnMoving += OnStirBambooMoving;

            dragBlender.OnTouchEnd += delegate (DragObject self)
            {
                mFingerTip.EnableTip = true;
                // A finished stir hides the hint again and locks the blender. The move away waits
                // for OnGoBack.
                if (isFinish)
                {
                    mFingerTip.EnableTip = false;
                    dragBlender.GetComponent<BoxCollider>().enabled = false;
                }
                bubbleGreenPs.Stop();
                if (Common.IsPlaySoundEffect("P007:machine_stir"))
                {
                    Common.StopSoundEffect("P007:machine_stir");
                }
                return false;
            };

            dragBlender.OnGoBack += delegate (DragObject self)
            {
                if (isFinish)
                {
                    isFinish = false;
                    // Resets the shared state before the berry stage, which reads isFinish again.
                    collisionCount = 0;
                    dragBlender.GetComponent<BoxCollider>().enabled = false;
                    dragBlender.transform.DOLocalMoveX(mRight.transform.localPosition.x + 300f, 0.5f).OnComplete(() => 
                    {
                        dragBlender.gameObject.SetActive(false);
                        Invoke("BerryDrag", 0.5f);
                    });
                }
                return false;
            };
        });
        
    }

    //StirBamboo - Drag Blender OnMoving
    protected bool OnStirBambooMoving(DragObject sender, Vector2 delta)
    {
        GameObject blenderChild = WJUtils.FindGameObjectByName(sender.gameObject, "ColliderPos");
        Ray ray = UICamera.mainCamera.ScreenPointToRay(UICamera.mainCamera.WorldToScreenPoint(blenderChild.transform.position));
        RaycastHit hit;
        // The ray is cast from the blender's ColliderPos point and limited to the "Collider"
        // layer, so only the bowl's hit counts, not the blender under the finger.
        if (Physics.Raycast(ray, out hit, 1000, 1 << LayerMask.NameToLayer("Collider")))
        {
            // Small jitters below firstMoveDelta do not count as a stroke.
            if (hit.collider.name == "bowl" && delta.magnitude > firstMoveDelta)
            {
                // collisionCount++ passes the value before the increment, so the first hit gives
                // alpha 0 and the stage ends on the (firstMoveTimes + 1)th qualifying stroke.
                CrossFade(collisionCount++, mBlender, firstMoveTimes, WJUtils.FindGameObjectByName(mBowlBottom, "bowl_bamboo"), WJUtils.FindGameObjectByName(mBowlBottom, "bamboo_all"));
            }
        }

        if (isFinish)
        {
            // Releasing the press makes the blender return, which triggers the OnGoBack hand-off.
            sender.SetPressFalse();
        }
        return false;
    }

    //第二次Drag Berry;
    protected void BerryDrag()
    {
        Common.StopSoundEffect("P007:shavercut_1");
        mPandaManager.PandaSmileStirBamboo();

        GameObject mPlate = WJUtils.FindGameObjectByName(mOthers, "plate");
        mPlate.SetActive(true);

        Common.PlaySoundEffect("P007:baby_wow");
        Common.PlaySoundEffect("P007:vo-girl-add-few-raspberries");
        mBerryPlateOriginPos = mPlate.transform.localPosition;
        mPlate.transform.localPosition = new Vector3(mRight.transform.localPosition.x + 200f, mBerryPlateOriginPos.y);

         mPlate.transform.DOLocalMoveX(mBerryPlateOriginPos.x, 0.5f).OnComplete(() =>
         {
             // The target ring sits 50 units above the bowl centre, and the hint finger points at
             // it.
             circleTip.transform.localPosition = mBowlBottom.transform.localPosition + new Vector3(0f, 50f, 0f);
             mCircleTip.EnableTip = true;
             FingerTip.Generate(fingerTip, null, true, mPlate.transform.position, circleTip.transform.position, 3f);
             mFingerTip.EnableTip = true;

             DragObject dragPlate = mPlate.AddComponent<DragObject>();
             dragPlate.OnTouchBegin += delegate (DragObject self)
             {
                 Common.PlaySoundEffect("Common:button");
                 return false;
             };
             dragPlate.OnMoving += OnDragPlateMoving;
             dragPlate.OnTouchEnd += OnDragPlateEnd;
         });
    }

    //berry infunde;
    protected void BerryInfunde()
    {
        Common.PlaySoundEffect("P007:done_2");

        GameObject mPlate = WJUtils.FindGameObjectByName(mOthers, "plate");
        GameObject mBerry = WJUtils.FindGameObjectByName(WJUtils.FindGameObjectByName(mPlate, "plate"), "berry");

        // Re-parents the berry so it stays in the bowl after the plate slides off screen.
        mBerry.transform.SetParent(mOthers.transform);

        mBerry.transform.DOLocalMove(WJUtils.FindGameObjectByName(mOthers, "pos_berry").transform.localPosition, 0.5f).OnComplete(() =>
        {
            // Raises the berry's depth once it has landed so it draws over the bowl contents.
            mBerry.GetComponent<UITexture>().depth = 55;
            CreateGold(mBerry.transform.localPosition);
        });
        DOTween.To(() => mBerry.transform.localEulerAngles, x => mBerry.transform.localEulerAngles = x, new Vector3(0f, 0f, 360f), 1f);
    }

    //DragDlate Events
    protected bool OnDragPlateMoving(DragObject sender, Vector2 delta)
    {
        mFingerTip.EnableTip = false;
        Ray ray = UICamera.mainCamera.ScreenPointToRay(UICamera.mainCamera.WorldToScreenPoint(WJUtils.FindGameObjectByName(sender.gameObject, "plate").transform.position));
        RaycastHit hit;
        // This ray has no layer mask, unlike the blender checks.
        if (Physics.Raycast(ray, out hit))
        {
            // The !isFinish guard makes the berries drop in once, even though this runs every move
            // frame.
            if (hit.collider.name == "bowl" && !isFinish)
            {
                isFinish = true;
                mPandaManager.PandaBerryInfunde();
                sender.GetComponent<BoxCollider>().enabled = false;
                mCircleTip.EnableTip = false;
                BerryInfunde();
            }
        }

        return false;
    }

    protected bool OnDragPlateEnd(DragObject sender)
    {
        mFingerTip.EnableTip = true;
        if (isFinish)
        {
            isFinish = false;
            sender.GetComponent<BoxCollider>().enabled = false;
            mFingerTip.EnableTip = false;
            sender.transform.DOLocalMoveX(mRight.transform.localPosition.x + 300f, 0.8f)
                    .OnComplete(() =>
                    {
                        sender.gameObject.SetActive(false);
                        StirBerry();
                    });
            return true;
        }
        return isFinish;
    }

    //Stir Berry 
    protected void StirBerry()
    {
        Common.PlaySoundEffect("P007:shavercut_1");

        mBlender.SetActive(true);

        // Removes the first stir's DragObject so its handlers, such as OnStirBambooMoving, cannot
        // fire during this stage.
        if (mBlender.GetComponent<DragObject>() != null)
        {
            GameObject.Destroy(mBlender.GetComponent<DragObject>());
        }

        blenderName = "StirBerry";

        // mBlenderOriginPos was saved in StirBamboo. Here the blender is only reset to the top
        // edge before sliding in again.
        mBlender.transform.localPosition = new Vector3(mBlenderOriginPos.x, mTop.transform.localPosition.y);

        mBlender.transform.DOLocalMove(mBlenderOriginPos, 1f).OnComplete(() =>
        {
            FingerTip.Generate(fingerTip, "HandMove", true, mBlender.transform.position, mBowlBottom.transform.position, 3f);
            mFingerTip.EnableTip = true;
            DragObject dragBlender = mBlender.AddComponent<DragObject>();
            mBlender.GetComponent<BoxCollider>().enabled = true;
            dragBlender.OnTouchBegin += delegate (DragObject self)
             {
                 mFingerTip.EnableTip = false;
                 bubblePurplePs.Play();
                 if (!Common.IsPlaySoundEffect("P007:machine_stir"))
                 {
                     Common.PlaySoundEffect("P007:machine_stir");
                 }
                 return false;
             };
            dragBlender.OnMoving += OnStirBerryMoving;
            dragBlender.OnTouchEnd += delegate (DragObject self)
             {
                 bubblePurplePs.Stop();
                 if (Common.IsPlaySoundEffect("P007:machine_stir"))
                 {
                     Common.StopSoundEffect("P007:machine_stir");
                 }
                 if (isFinish)
                 {
                     dragBlender.GetComponent<BoxCollider>().enabled = false;
                 }
                 return false;
             };
            dragBlender.OnGoBack += delegate (DragObject self)
            {
                mFingerTip.EnableTip = true;
                if (isFinish)
                {
                    mFingerTip.EnableTip = false;
                    isFinish = false;
                    dragBlender.GetComponent<BoxCollider>().enabled = false;
                    dragBlender.transform.DOLocalMoveX(mRight.transform.localPosition.x + 300f, 0.5f)
                        .OnComplete(() =>
                        {
                            dragBlender.gameObject.SetActive(false);
                            Invoke("StirBerryAfter", 0.5f);
                        });
                }
                return false;
            };
        });
    }

    //Stir Berry - Drag Blender OnMoving
    protected bool OnStirBerryMoving(DragObject sender, Vector2 delta)
    {
        GameObject blenderChild = WJUtils.FindGameObjectByName(sender.gameObject, "ColliderPos");
        Ray ray = UICamera.mainCamera.ScreenPointToRay(UICamera.mainCamera.WorldToScreenPoint(blenderChild.transform.position));
        RaycastHit hit;
        if (Physics.Raycast(ray, out hit, 1000, 1 << LayerMask.NameToLayer("Collider")))
        {
            if (hit.collider.name == "bowl" && delta.magnitude > secondMoveDelta)
            {
                // Here the increment comes first, so the stage ends on the secondMoveTimes-th
                // qualifying stroke. This relies on collisionCount having been reset to 0 when the
                // first stir finished.
                collisionCount++;
                // Both calls share one count, so the berry layer and the bamboo layer fade out
                // together while bowl_berry fades in.
                CrossFade(collisionCount, mBlender, secondMoveTimes, WJUtils.FindGameObjectByName(mBowlBottom, "bowl_berry"), WJUtils.FindGameObjectByName(mOthers, "berry"));
                CrossFade(collisionCount, mBlender, secondMoveTimes, WJUtils.FindGameObjectByName(mBowlBottom, "bowl_berry"), WJUtils.FindGameObjectByName(mBowlBottom, "bowl_bamboo"));
            }
        }
        if (isFinish)
        {
            sender.SetPressFalse();
        }
        return false;
    }

    //stir berry after
    protected void StirBerryAfter()
    {
        bowlFullPs.Play();

        Common.StopSoundEffect("P007:shavercut_1");
        mPandaManager.PandaSalivaStirBerryAfter();
        WJUtils.FindGameObjectByName(mOthers, "Hands").SetActive(false);
        Common.PlaySoundEffect("P007:vo-girl-she-cant-wait-to-try-it");
        mPanda.transform.DOLocalMove(new Vector3(-309f, -200f), 0.8f).SetDelay(0.5f).SetEase(Ease.Linear).OnComplete(() =>
        {
            mPanda.transform.DOLocalMoveY(mPanda.transform.localPosition.y - 5f, 0.2f).SetLoops(-1, LoopType.Yoyo);
            mPanda.transform.DOLocalMoveX(mLeft.transform.localPosition.x - 200f, 2f).SetEase(Ease.Linear)
                .OnComplete(() =>
                {
                    // Kills the endless bob and the walk tweens before the scene change, so they
                    // do not keep moving the panda when EatSoupBefore sets its position.
                    mPanda.transform.DOKill();
                    ChangeScreen(() =>
                    {
                        EatSoupBefore();
                    });
                });
        });
    }

    //Eat Soup Before;
    protected void EatSoupBefore()
    {
        bowlFullPs.Stop();

        Common.PlaySoundEffect("P007:baby_ayideidei");
        mPanda.transform.localPosition = new Vector3(0, 103f);
        WJUtils.FindGameObjectByName(mOthers, "table_top_beige").SetActive(false);
        WJUtils.FindGameObjectByName(mOthers, "layer_bowl_bottom").SetActive(false);
        WJUtils.FindGameObjectByName(mOthers, "highseat_front_beige").SetActive(true);
        WJUtils.FindGameObjectByName(mOthers, "highseat_back_yellow").SetActive(true);
        GameObject bowlFull = WJUtils.FindGameObjectByName(mTools, "bowl_full");
        bowlFull.SetActive(true);

        mPandaManager.PandaEatSoupBefore();
        FingerTip.Generate(fingerTip, "HandClick", false, 3f);
        fingerTip.transform.localPosition = bowlFull.transform.localPosition;
        mFingerTip.EnableTip = true;
        UIButton button = bowlFull.AddComponent<UIButton>();
        button.onClick.Add(new EventDelegate(() =>
        {
            mFingerTip.EnableTip = false;
            clickBowlFullPs.Play();
            // Turns the collider off so a second tap cannot schedule EattingSoup twice or pay out
            // coins again.
            button.GetComponent<BoxCollider>().enabled = false;
            Invoke("EattingSoup", 1f);

            //出金币
            CreateGold(bowlFull.transform.localPosition);
        }));
    }

    //Eatting Soup;
    protected void EattingSoup()
    {
        WJUtils.FindGameObjectByName(mTools, "bowl_full").SetActive(false);
        Common.PlaySoundEffect("P007:baby_eat");
        mPandaManager.PandaEatSoup();
        eatBubblePs.Play();
        Invoke("EatSoupAfter", 4f);
    }

    //Eat Soup After
    protected void EatSoupAfter()
    {
        eatBubblePs.Stop();

        Common.StopSoundEffect("P007:baby_eat");
        Common.PlaySoundEffect("P007:bowl_putdown");
        mPandaManager.PandaEatSoupAfter();
        WJUtils.FindGameObjectByName(mTools, "bowl_empty").SetActive(true);
        Invoke("WipeBlot", 1.3f);
    }

    //wipe blot;
    protected void WipeBlot()
    {
        mPandaManager.PandaWipeBlot();
        GameObject bowl_empty = WJUtils.FindGameObjectByName(mTools, "bowl_empty");
        bowl_empty.transform.DOLocalMoveX(mLeft.transform.localPosition.x - 100f, 0.5f).OnComplete(() =>
        {
            bowl_empty.SetActive(false);
        });

        GameObject vail = WJUtils.FindGameObjectByName(mTools, "vail");
        Common.PlaySoundEffect("P007:vo-girl-looks-like-it-was-delicious");
        vail.SetActive(true);
        Vector3 targetPos = vail.transform.localPosition;
        vail.transform.localPosition = new Vector3(mRight.transform.localPosition.x + 100f, targetPos.y);

        mBlotCanvas.SetDefaultCanvasMaterial();
        Texture oldTex = mBlotCanvas.CanvasMaterial.GetTexture("_MainTex");
        // This blank texture is sized to match the current _MainTex so SaveResultToTexture can
        // store the wipe progress between drags.
        mSaveBlotTexture = new Texture2D(oldTex.width, oldTex.height, TextureFormat.ARGB32, false,false); //初始化空image,后续用SaveResultToTexture截屏user paint保存到mSaveBlotTexture
        mBlotTargetTexture = mBlotCanvas.CanvasMaterial.GetTexture("_TargetTex");

        vail.transform.DOLocalMove(targetPos, 0.5f).OnComplete(() =>
        {
            FingerTip.Generate(fingerTip, "HandMove", true, vail.transform.position, mPanda.transform.position, 3f);
            mFingerTip.EnableTip = true;

            DragObject dragVail = vail.AddComponent<DragObject>();
            dragVail.OnTouchBegin += OnDragVailBegin;
            dragVail.OnMoving += OnDragVailMoving;
            dragVail.OnTouchEnd += OnDragVailEnd;
            dragVail.OnGoBack += OnDragVailGoBack;
        });
    }

    //vail drag 事件
    protected bool OnDragVailBegin(DragObject sender)
    {
        Common.PlaySoundEffect("Common:button");
        mFingerTip.EnableTip = false;
        // A new drag starts from the saved wipe result rather than the default dirty face.
        if (mIsSaved)
        {
            mBlotCanvas.CanvasMaterial.SetTexture("_MainTex", mSaveBlotTexture);
        }
        return false;
    }

    protected bool OnDragVailMoving(DragObject sender, Vector2 delta)
    {
        GameObject collColider = WJUtils.FindGameObjectByName(WJUtils.FindGameObjectByName(sender.gameObject, sender.gameObject.name), "ColliderPos");
        Ray ray = UICamera.mainCamera.ScreenPointToRay(UICamera.mainCamera.WorldToScreenPoint(collColider.transform.position));

        if (mBlotCanvas.DrawPoint(ray, Color.red, Vector2.one * 1.8f))
        {
            if (!Common.IsPlaySoundEffect("P007:vail_rub"))
            {
                Common.PlaySoundEffect("P007:vail_rub");
            }

            if (!vailPs.isPlaying)
            {
                vailPs.Play();
            }
        }
        // Reaching DusterTMid while still dragging completes the wipe, and the face swaps to the
        // target texture.
        if (mBlotCanvas.IsFinishDraw(DusterTMid) && !isFinish)
        {
            vailPs.Stop();
            isFinish = true;
            CreateGold(mCenter.transform.localPosition);
            mBlotCanvas.CanvasMaterial.SetTexture("_MainTex", mBlotTargetTexture);
            Common.PlaySoundEffect("Effect:particle_coreect_1");
        }

        if (isFinish && IsNeedRun)
        {
            IsNeedRun = false;
            // After completion the drag is released after 3 s, through DelaySetPressFalse, instead
            // of at once.
            Schedule.scheduleOnce(this.gameObject, (x) =>
            {
                DelaySetPressFalse(sender);
            }, 3f);
        }

        return false;
    }

    protected void DelaySetPressFalse(DragObject sender)
    {
        Debug.Log("DelaySetPressFalse  ============ ");
        sender.SetPressFalse();
        sender.GetComponent<BoxCollider>().enabled = false;
    }

    protected bool OnDragVailEnd(DragObject sender)
    {
        if (Common.IsPlaySoundEffect("P007:vail_rub"))
        {
            Common.StopSoundEffect("P007:vail_rub");
        }
        // Saves what has been wiped so far. OnDragVailBegin restores it on the next drag.
        mBlotCanvas.SaveResultToTexture(ref mSaveBlotTexture);
        mIsSaved = true;
        vailPs.Stop();
        mFingerTip.EnableTip = true;
        if (isFinish)
        {
            // Cancels the pending delayed release because the drag has already ended.
            Schedule.stopAllSchedule(this.gameObject);
            sender.GetComponent<BoxCollider>().enabled = false;
            mFingerTip.EnableTip = false;
            mIsSaved = false;
        }
        // On release a looser threshold, DusterTMid times DusterFactor, can also count as
        // finished.
        if (mBlotCanvas.IsFinishDraw(DusterTMid * DusterFactor) && !isFinish)
        {
            sender.GetComponent<BoxCollider>().enabled = false;
            CreateGold(mBlotCanvas.transform.localPosition);
            mBlotCanvas.CanvasMaterial.SetTexture("_MainTex", mBlotTargetTexture);
            isFinish = true;
            mFingerTip.EnableTip = false;
        }
        return false;
    }

    protected bool OnDragVailGoBack(DragObject sender)
    {
        if (isFinish)
        {
            mIsSaved = false;
            sender.transform.DOLocalMove(new Vector3(mRight.transform.localPosition.x + 100f, sender.transform.localPosition.y), 0.5f)
                .OnComplete(() =>
                {
                    Invoke("GameEnd", 1f);
                    sender.gameObject.SetActive(false);
                });
        }
        // These are reset on every return. mIsSaved is kept for an unfinished wipe, so the next
        // drag restores the saved wipe.
        isFinish = false;
        IsNeedRun = true;
        return false;
    }

    //游戏结束
    protected void GameEnd()
    {
        Debug.Log("GameEnd");
        Common.PlaySoundEffect("P007:baby_ha");
        Common.PlaySoundEffect("P007:vo-girl-good-job-you-really-know-how-to-take-care-of-baby");
        mPandaManager.PandaGameEnd();
        mGameEndEffect.SetActive(true);
        mGameEnd.InitToiletButton();
        mGameEnd.StarDownEffect(mTop.transform.localPosition, mBottom.transform.localPosition + new Vector3(0f, 100f, 0f), 1.0f);
    }

    #endregion

    #region  公用
    public delegate void ToolsCallBack();

    /// <summary>
    /// Cross-fades goAppear in and goDisappear out in step with the stirring count. The shown
    /// callers always pass both objects.
    /// </summary>
    protected void CrossFade(int count, GameObject tool, int moveMaxTimes, GameObject goAppear = null, GameObject goDisappear = null)
    {
        if (goAppear != null || goDisappear != null)
        {
            if (!goAppear.activeSelf)
            {
                if (goAppear != null)
                {
                    goAppear.SetActive(true);
                }
            }
        }

        // The integer division runs before the double conversion, so the ratio moves in whole
        // percent. For example, count 3 with moveMaxTimes 7 gives 300 / 7 = 42, which becomes
        // 0.42. moveMaxTimes must not be zero.
        double temp = count * 100 / moveMaxTimes;
        // Clamps the alpha at 1 so extra strokes past moveMaxTimes never push goDisappear below
        // zero.
        double temp2 = temp * 0.01 <= 1 ? temp * 0.01 : 1;
        goAppear.GetComponent<UITexture>().color = new Color(1f, 1f, 1f, (float)temp2);
        goDisappear.GetComponent<UITexture>().color = new Color(1f, 1f, 1f, (float)(1 - temp2));

        Debug.LogFormat("count = {0}", count);
        // Completion fires only when count equals moveMaxTimes exactly. The coins and sound play
        // once per stage: the berry stir fades two layers with one count, and its second call
        // finds the stage already finished.
        if (count == moveMaxTimes)
        {
            if (!isFinish)
            {
                Common.PlaySoundEffect("Effect:particle_coreect_1");
                CreateGold(mBowlBottom.transform.localPosition);
            }
            isFinish = true;
            goDisappear.SetActive(false);
        }
    }

    //出金币方法
    protected void CreateGold(Vector3 startPos)
    {
        // Each reward spawns 10 coins from startPos.
        mGameEnd.CreateGold(mCoinManager, startPos, 10, null);
    }
    #endregion
}
