using UnityEngine;
using DG.Tweening;


public class P006PandaManager : PBasePandaManager
{

    private GameObject arms;
    private GameObject hairs;
    private GameObject mouth;
    private GameObject eyesBg;
    private GameObject mEyeBrows;
    private GameObject mEyeLidsDown;

    private ParticleSystem mudPs;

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

    protected void Initialize()
    {
        arms = WJUtils.FindGameObjectByName(mBody, "Arms");
        hairs = WJUtils.FindGameObjectByName(mHead, "Hair");
        mouth = WJUtils.FindGameObjectByName(mHead, "Mouth");
        eyesBg = WJUtils.FindGameObjectByName(mEyes, "EyesBg");
        mEyeBrows = WJUtils.FindGameObjectByName(mHead, "EyeBrows");
        mEyeLidsDown = WJUtils.FindGameObjectByName(mEyes, "EyeLidsDown");

        // The particle system is created once here, stopped, and reused by PandaPlayMud and
        // PandaWoodenMudAfter.
        mudPs = Common.ShowParticles("Particles/p006/mud", gameObject, -1f, false);
        mudPs.transform.localPosition = new Vector3(0, -143);
    }

    public void PandaWoodenMud()
    {
        Common.PlaySoundEffect("P005:baby_oohhoo");
        // The brow change and the delayed mud play only start once the 0.5 s eye drop finishes, so
        // the mud starts about 2 s after this call.
        eyesBg.transform.DOLocalMoveY(eyesBg.transform.localPosition.y - 20, 0.5f).OnComplete(() =>
        {
            BodyPartChange(WJUtils.FindGameObjectByName(mEyeBrows, "HappyBrows"));
            // Invoke looks the method up by name, so renaming PandaPlayMud breaks this call
            // without a compile error.
            Invoke("PandaPlayMud", 1.5f);
        });
    }

    protected void PandaPlayMud()
    {
        mudPs.Play();
        Common.PlaySoundEffect("P006:playwater");

        BodyPartChange(WJUtils.FindGameObjectByName(mouth, "MouthSmile"));
        // The normal arms are swapped for the _01 pose; PandaWoodenMudAfter swaps them back in the
        // opposite order.
        WJUtils.FindGameObjectByName(arms, "LeftArm").SetActive(false);
        WJUtils.FindGameObjectByName(arms, "RightArm").SetActive(false);
        WJUtils.FindGameObjectByName(arms, "LeftArm_01").SetActive(true);
        WJUtils.FindGameObjectByName(arms, "RightArm_01").SetActive(true);
        WJUtils.FindGameObjectByName(mEyes, "EyesClose_01").SetActive(true);
    }

    public void PandaWoodenMudAfter()
    {
        mudPs.Stop();
        // Undoes the 20-unit drop made in PandaWoodenMud; calling this without that drop first, or
        // twice, leaves the eye background 20 units off.
        eyesBg.transform.localPosition += new Vector3(0, 20, 0);
        WJUtils.FindGameObjectByName(gameObject, "Dirty").SetActive(false);
        WJUtils.FindGameObjectByName(arms, "LeftArm").SetActive(true);
        WJUtils.FindGameObjectByName(arms, "RightArm").SetActive(true);
        WJUtils.FindGameObjectByName(arms, "LeftArm_01").SetActive(false);
        WJUtils.FindGameObjectByName(arms, "RightArm_01").SetActive(false);
        BodyPartChange(WJUtils.FindGameObjectByName(hairs, "Hair_06"));
        WJUtils.FindGameObjectByName(gameObject, "MudPanda_01").SetActive(true);
    }

    public void PandaWipeMudAfter()
    {
        // The closed eyes shown during mud play stay on until this step hides them.
        WJUtils.FindGameObjectByName(mEyes, "EyesClose_01").SetActive(false);
        mEyeLidsDown.SetActive(true);
    }

    public void PandaWashBefore()
    {
        mEyeLidsDown.SetActive(false);
        PandaBlinkClose();
    }

    public void PandaWipeBody()
    {
        BodyPartChange(WJUtils.FindGameObjectByName(mMouthes, "MouthDaze"));
        WJUtils.FindGameObjectByName(mEyes, "EyesClose_01").SetActive(true);
    }

    public void PandaCombHair()
    {
        WJUtils.FindGameObjectByName(mEyes, "EyesClose_01").SetActive(false);
    }

    public void PandaGameEnd()
    {
        arms.SetActive(false);
        mEyeLidsDown.SetActive(true);
        BodyPartChange(WJUtils.FindGameObjectByName(mMouthes, "MouthSmile"));
        WJUtils.FindGameObjectByName(mBody, "ArmStretch").SetActive(true);
        // ArmStretch is looked up a second time; its rotation tween only runs once the object is
        // active, so it is enabled after SetActive.
        TweenRotation tr = WJUtils.FindGameObjectByName(mBody, "ArmStretch").GetComponent<TweenRotation>();
        tr.enabled = true;
    }

}
