using UnityEngine;
using DG.Tweening;

public class P007PandaManager : PBasePandaManager
{
    private GameObject mEyesBg;
    private Vector3 mEyesBgOriginPos;
    private GameObject mEyesSm;

    private GameObject mArms;
    private GameObject mEyeBrows;

    private ParticleSystem waterMouthPs;
    private Tween mHandGripTween;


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
        KillHandGrip();
        base.SuperDestroy();
    }

    protected void Initialize()
    {
        mEyesBg = WJUtils.FindGameObjectByName(mEyes, "EyesBg");
        //stated that the first sprite was show,other was hide
        foreach (Transform mt in mEyesBg.transform)
        {
            mt.gameObject.SetActive(false);
        }

        WJUtils.FindGameObjectByName(mEyesBg, "EyesBg_lookRight").SetActive(true);
        // Read only after the children are set up; this is the eyes' resting position.
        mEyesBgOriginPos = mEyesBg.transform.localPosition;

        mEyesSm = WJUtils.FindGameObjectByName(mEyes, "EyesSm");

        mArms = WJUtils.FindGameObjectByName(mBody, "Arms");
        mEyeBrows = WJUtils.FindGameObjectByName(mEyes, "EyesBrows");

        waterMouthPs = WJUtils.FindGameObjectByName(mHead, "water_mouse").GetComponent<ParticleSystem>();
    }

    public void PandaHeadGameStart()
    {
        // Capture the resting position before offsetting, so the tween returns the panda exactly
        // to where the scene placed it.
        Vector3 pandaOriginPos = transform.localPosition;
        // Start 400 units below and rise back over 0.5 s.
        transform.localPosition = pandaOriginPos - new Vector3(0, 400, 0);
        transform.DOLocalMoveY(pandaOriginPos.y, 0.5f);

        PandaBlinkClose();

        // Clear every mouth first so only the daze pair set up below is visible.
        foreach (Transform child in mMouthes.transform)
        {
            child.gameObject.SetActive(false);
        }
        PandaMouth(WJUtils.FindGameObjectByName(mMouthes, "MouthDaze"), WJUtils.FindGameObjectByName(mMouthes, "MouthDazeClose"), true);
    }

    public void PandaBowlMoveIn()
    {
        BodyPartChange(WJUtils.FindGameObjectByName(mEyesBg, "EyesBg"));
    }

    public void PandaSmileStirBamboo()
    {
        WJUtils.FindGameObjectByName(mMouthes, "MouthDaze").SetActive(false);
        WJUtils.FindGameObjectByName(mMouthes, "MouthDazeClose").SetActive(false);
        foreach (Transform child in mMouthes.transform)
        {
            child.gameObject.SetActive(false);
        }
        PandaMouth(WJUtils.FindGameObjectByName(mMouthes, "MouthSmile"), WJUtils.FindGameObjectByName(mMouthes, "MouthSmileClose"), false);
    }

    public void PandaBerryInfunde()
    {
        // Stop the mouth blink before setting sprites by hand, otherwise it could toggle them
        // again.
        StopPandaMouthBlink();
        WJUtils.FindGameObjectByName(mMouthes, "MouthSmile").SetActive(false);
        WJUtils.FindGameObjectByName(mMouthes, "MouthSmileClose").SetActive(true);
        // Force full opacity in case an earlier fade or blink left the closed mouth transparent.
        WJUtils.FindGameObjectByName(mMouthes, "MouthSmileClose").GetComponent<UITexture>().color = new Color(1f, 1f, 1f, 1f);
        FadeIn(WJUtils.FindGameObjectByName(mEyes, "EyeLidsDown"), 0.2f, null);
    }

    public void PandaSalivaStirBerryAfter()
    {
        BodyPartChange(WJUtils.FindGameObjectByName(mMouthes, "MouthSaliva"));

        FadeOut(WJUtils.FindGameObjectByName(mEyes, "EyeLidsDown"), 1f, 0.2f, null);

        mEyesBg.SetActive(false);
        mEyesSm.SetActive(true);
        // The small eyes use a fixed offset rather than any stored position.
        mEyesSm.transform.localPosition = new Vector3(3, -24, 0);
    }


    public void PandaEatSoupBefore()
    {
        mEyesSm.SetActive(false);
        mEyesBg.SetActive(true);
        // The large eyes must be re-enabled before switching their sprite, since the previous step
        // hid them.
        BodyPartChange(WJUtils.FindGameObjectByName(mEyesBg, "EyesBg_lookDown"));

        BodyPartChange(WJUtils.FindGameObjectByName(mEyeBrows, "HappyBrows"));

        GameObject handOpen = WJUtils.FindGameObjectByName(mBody, "Arm_01");
        GameObject handGrip = WJUtils.FindGameObjectByName(mBody, "Arm_02");
        // The drool particles run until PandaEatSoup stops them.
        waterMouthPs.Play();
        handOpen.SetActive(true);
        handGrip.SetActive(true);
        KillHandGrip();
        HandGrip(handOpen, handGrip);
    }

    public void PandaEatSoup()
    {
        waterMouthPs.Stop();
        BodyPartChange(WJUtils.FindGameObjectByName(mEyeBrows, "EyeBrows"));
        // The grip loop is stopped and both hand sprites are hidden.
        KillHandGrip();
        WJUtils.FindGameObjectByName(mBody, "Arm_01").SetActive(false);
        WJUtils.FindGameObjectByName(mBody, "Arm_02").SetActive(false);
        WJUtils.FindGameObjectByName(this.gameObject, "EatSoup").SetActive(true);
    }


    public void PandaEatSoupAfter()
    {
        BodyPartChange(WJUtils.FindGameObjectByName(mEyesBg, "EyesBg"));
        WJUtils.FindGameObjectByName(this.gameObject, "EatSoup").SetActive(false);
        mArms.SetActive(true);
        WJUtils.FindGameObjectByName(this.gameObject, "Dirty").SetActive(true);
        WJUtils.FindGameObjectByName(mArms, "LeftArm").SetActive(true);
        WJUtils.FindGameObjectByName(mArms, "RightArm").SetActive(true);

        WJUtils.FindGameObjectByName(mEyes, "EyesClose_01").SetActive(true);
        WJUtils.FindGameObjectByName(mMouthes, "MouthSaliva").SetActive(false);
        StopPandaMouthBlink();
        PandaMouth(WJUtils.FindGameObjectByName(mMouthes, "MouthSmile"), WJUtils.FindGameObjectByName(mMouthes, "MouthSmileClose"), false);

        // Invoke finds the method by its string name, so renaming PandaEatSoupAfterDelay breaks
        // this call with no compile error.
        Invoke("PandaEatSoupAfterDelay", 1f);
    }

    protected void PandaEatSoupAfterDelay()
    {
        // Stopped again because PandaEatSoupAfter restarted the mouth blink one second earlier.
        StopPandaMouthBlink();
        WJUtils.FindGameObjectByName(mEyes, "EyesClose_01").SetActive(false);
        BodyPartChange(WJUtils.FindGameObjectByName(mMouthes, "MouthHaha"));
    }

    public void PandaWipeBlot()
    {
        BodyPartChange(WJUtils.FindGameObjectByName(mEyeBrows, "UnHappyBrows"));
        WJUtils.FindGameObjectByName(mEyes, "EyesClose_01").SetActive(true);
        BodyPartChange(WJUtils.FindGameObjectByName(mMouthes, "MouthUnhappy"));
    }

    public void PandaGameEnd()
    {
        BodyPartChange(WJUtils.FindGameObjectByName(mEyeBrows, "EyeBrows"));
        WJUtils.FindGameObjectByName(mEyes, "EyesClose_01").SetActive(false);
        WJUtils.FindGameObjectByName(mMouthes, "MouthUnhappy").SetActive(false);
        PandaMouth(WJUtils.FindGameObjectByName(mMouthes, "MouthSmile"), WJUtils.FindGameObjectByName(mMouthes, "MouthSmileClose"), true);

        // The right arm fades out while the thumbs-up arm fades in over the same timing, so the
        // two swap in place.
        FadeOut(WJUtils.FindGameObjectByName(mArms, "RightArm"), 1f, 0.1f, 0.2f, null);
        FadeIn(WJUtils.FindGameObjectByName(mArms, "Arm_good"), 0.1f, 0.2f, null);
    }

    private void KillHandGrip()
    {
        if (mHandGripTween != null)
        {
            mHandGripTween.Kill();
            mHandGripTween = null;
        }
    }

    protected void HandGrip(GameObject handOpen, GameObject handGrip)
    {
        // Random.Range with int arguments returns an int, so the wait is a whole number of seconds
        // from 0 to 9, never 10.
        float t = Random.Range(0, 10);
        // The open hand is reset to fully opaque on every pass, so each cycle starts from the same
        // state whatever alpha the last fade left.
        handOpen.GetComponent<UITexture>().color = new Color(1f, 1f, 1f, 1f);

        // Fading the open hand to alpha 0 over 0.1 s lets the gripping hand, active underneath,
        // show through. On completion the method calls itself, so the open-grip flicker repeats at
        // random intervals with no end condition here.
        mHandGripTween = DOTween.ToAlpha(() => handOpen.GetComponent<UITexture>().color,
                        x => handOpen.GetComponent<UITexture>().color = x, 0f, 0.1f)
                        .SetDelay(t)
                        .OnComplete(delegate ()
                         {
                             HandGrip(handOpen, handGrip);
                         }
                        );
    }

}
