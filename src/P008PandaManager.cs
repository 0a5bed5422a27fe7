using UnityEngine;
using DG.Tweening;
/// <summary>
/// Drives the panda's face and arm sprites for the broccoli scene; each public method is one step,
/// and the scene calls them in order: PandaGameStart, PandaDislike, PandaToyDrag, PandaPlayToy,
/// PandaEatBroccoli, PandaStrong.
/// </summary>
public class P008PandaManager : PBasePandaManager
{
    private GameObject mEyesBg;
    private Vector3 mEyesBgOriginPos;
    private GameObject mArms;
    private GameObject mEyeLidsUp;
    private GameObject mEyeLidsDown;
    private GameObject mEyeBrows;
    // Use this for initialization
    protected override void SuperAwake()
    {
        base.SuperAwake();
        Initialize();
    }
    protected override void SuperStart()
    {
        base.SuperStart();
    }
    protected override void SuperDestroy()
    {
        base.SuperDestroy();
    }
    /// <summary>
    /// Runs from SuperAwake after the base setup, so mEyes, mBody and mHead must already be
    /// assigned by the base class.
    /// </summary>
    protected void Initialize()
    {
        this.mEyesBg = WJUtils.FindGameObjectByName(mEyes, "EyesBg");
        // Kept so PandaStrong can snap the pupils back after the Dislike and ToyDrag moves have
        // shifted them.
        this.mEyesBgOriginPos = mEyesBg.transform.localPosition;

        this.mArms = WJUtils.FindGameObjectByName(this.mBody, "Arms");

        this.mEyeLidsDown = WJUtils.FindGameObjectByName(mEyes, "EyeLidsDown");
        this.mEyeLidsDown.SetActive(true);
        this.mEyeLidsUp = WJUtils.FindGameObjectByName(mEyes, "EyeLidsUp_01");
        this.mEyeBrows = WJUtils.FindGameObjectByName(this.mHead, "EyeBrows");

    }
    public void PandaGameStart()
    {
        GameObject mArmRight = WJUtils.FindGameObjectByName(this.mArms, "RightArm");
        mArmRight.SetActive(true);

        // The yoyo loop never ends on its own; PandaDislike kills it with DOKill before hiding
        // RightArm.
        mArmRight.transform.DOLocalRotate(mArmRight.transform.localEulerAngles + 
            new Vector3(0f,0f,10f), 1.5f, RotateMode.Fast).SetLoops(-1, LoopType.Yoyo);

       
    }
    /// <summary>
    /// The callback fires once, after both eye moves finish, roughly 0.2s plus 1s delay plus 0.3s,
    /// which is about 1.5s after the call.
    /// </summary>
    public void PandaDislike(CallBack callBack)
    {
        FadeOut(WJUtils.FindGameObjectByName(mEyes, "EyeLidsDown"), 1f, 0.5f, null);
        mEyesBg.transform.DOLocalMove(new Vector3(10.7f, -23.7f), 0.2f).OnComplete(() =>
        {
            mEyesBg.transform.DOLocalMove(new Vector3(-12.6f, -11.5f), 0.3f).SetDelay(1f).OnPlay(() =>
            {
                // Runs in OnPlay, so the brows change when the delayed second move starts, not
                // when it is queued.
                BodyPartChange(WJUtils.FindGameObjectByName(this.mEyeBrows, "HappyBrows"));
            }).OnComplete(() =>
            {
                BodyPartChange(WJUtils.FindGameObjectByName(this.mMouthes, "MouthDislike"));
                // Invoked before the arms swap to crossed, so the caller's broccoli exit starts on
                // the same frame as the pose change.
                callBack();
                mEyeLidsUp.SetActive(true);
                // A 180 degree turn lets the upper lids sprite serve as a frown.
                mEyeLidsUp.transform.localEulerAngles = new Vector3(0f, 0f, 180f);
                //播放声音
                Common.PlaySoundEffect("P008:baby_niania");
                // Kills the endless wiggle from PandaGameStart; otherwise it keeps running on a
                // hidden arm and jumps when RightArm is shown again.
                WJUtils.FindGameObjectByName(this.mArms, "RightArm").transform.DOKill();

                WJUtils.FindGameObjectByName(this.mArms, "ArmLeft_01").SetActive(false);
                WJUtils.FindGameObjectByName(this.mArms, "RightArm").SetActive(false);
                WJUtils.FindGameObjectByName(this.mBody, "ArmsCross").SetActive(true);
            });

        });
    }
    public void PandaToyDrag()
    {
        mEyesBg.transform.DOLocalMove(new Vector3(-15.2f, -31.2f), 0.2f);
        BodyPartChange(WJUtils.FindGameObjectByName(mMouthes, "MouthDaze"));
    }
    public void PandaPlayToy()
    {
        WJUtils.FindGameObjectByName(this.mBody, "ArmsCross").SetActive(false);
        mEyeLidsUp.SetActive(false);
        WJUtils.FindGameObjectByName(this.mArms, "RightArm").SetActive(true);
        WJUtils.FindGameObjectByName(this.mArms, "ArmLeft_02").SetActive(true);

        BodyPartChange(WJUtils.FindGameObjectByName(mMouthes, "MouthSmile")); 
    }
    public void PandaEatBroccoli()
    {
        WJUtils.FindGameObjectByName(this.mArms, "RightArm").SetActive(false);
        WJUtils.FindGameObjectByName(this.mArms, "ArmRight_02").SetActive(true);
        WJUtils.FindGameObjectByName(this.mArms, "Hands").SetActive(true);
        // The blink started here keeps running until PandaStrong calls StopPandaMouthBlink.
        PandaMouth(WJUtils.FindGameObjectByName(mMouthes, "MouthSmile"), WJUtils.FindGameObjectByName(mMouthes, "MouthSmileClose"), false);
    }
    public void PandaStrong()
    {
        // Must stop before MouthSmileClose is hidden, or the blink could switch it back on.
        StopPandaMouthBlink();
        BodyPartChange(WJUtils.FindGameObjectByName(this.mEyeBrows, "EyesBrows"));
        FadeIn(WJUtils.FindGameObjectByName(mEyes, "EyeLidsDown"), 0.2f, null);

        WJUtils.FindGameObjectByName(mMouthes, "MouthSmileClose").SetActive(false);
        WJUtils.FindGameObjectByName(this.mArms, "ArmRight_02").SetActive(false);
        // Hands sits under mArms, so it disappears with this call too; HandLeft_01 is still
        // switched off so it stays hidden if Arms is shown again.
        this.mArms.SetActive(false);

        WJUtils.FindGameObjectByName(WJUtils.FindGameObjectByName(this.mArms, "Hands"), "HandLeft_01").SetActive(false);

        // Resets the pupils moved by PandaDislike and PandaToyDrag.
        mEyesBg.transform.localPosition = mEyesBgOriginPos;

        mEyeLidsDown.SetActive(true);

        WJUtils.FindGameObjectByName(this.mBody, "ArmsStrong").SetActive(true);
    }
}
