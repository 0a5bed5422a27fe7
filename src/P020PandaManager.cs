#region

using UnityEngine;
using DG.Tweening;

#endregion

/// <summary>
/// Drives the panda's face, hair and arms through the guitar scene by turning named child objects
/// on and off.
/// </summary>
public class P020PandaManager : PBasePandaManager
{
    private GameObject mArms;
    private GameObject mHairs;
    private GameObject mEyeBrows;
    private GameObject eyeLidsDown;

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
        mArms = WJUtils.FindGameObjectByName(mBody, "Arms");
        mHairs = WJUtils.FindGameObjectByName(mHead, "Hair");
        mEyeBrows = WJUtils.FindGameObjectByName(mEyes, "EyeBrows");
        eyeLidsDown = WJUtils.FindGameObjectByName(mEyes, "EyeLidsDown");

        // All arm, hair and eyebrow variants start hidden so that each step shows exactly one of
        // them.
        foreach (Transform t in mArms.transform)
        {
            t.gameObject.SetActive(false);
        }
        foreach (Transform t in mHairs.transform)
        {
            t.gameObject.SetActive(false);
        }
        foreach (Transform t in mEyeBrows.transform)
        {
            t.gameObject.SetActive(false);
        }

    }

    /// <summary>
    /// Turns on the _01 variants; this must follow Initialize, which hides them.
    /// </summary>
    public void PandaGameStart()
    {
        WJUtils.FindGameObjectByName(mHairs, "Hair_01").SetActive(true);
        WJUtils.FindGameObjectByName(mArms, "Arms_01").SetActive(true);
        WJUtils.FindGameObjectByName(mEyeBrows, "EyeBrows_01").SetActive(true);
        WJUtils.FindGameObjectByName(mEyes, "EyeLidsDown").SetActive(true);
    }

    public void PandaGuitarShowIn()
    {
        BodyPartChange(WJUtils.FindGameObjectByName(mMouthes, "MouthDaze"));
    }

    public void PandaGuitarPlayBefore()
    {
        PandaBlinkClose();
        BodyPartChange(WJUtils.FindGameObjectByName(mMouthes, "MouthSmile"));
        BodyPartChange(WJUtils.FindGameObjectByName(mEyeBrows, "EyeBrows_02"));

        WJUtils.FindGameObjectByName(mArms, "Arms_01").SetActive(false);
        WJUtils.FindGameObjectByName(mArms, "Arms_02").SetActive(true);

        // After 2 seconds the playing pose starts; it is called by name, so renaming
        // PandaGuitarPlaying breaks it without any compile error.
        Invoke("PandaGuitarPlaying", 2f);
    }

    public void PandaGuitarPlaying()
    {
        Common.PlaySoundEffect("P020:babybaby_sing");
        Common.PlaySoundEffect("P020:guitarrock");
        Common.PlaySoundEffect("P020:drumbeat");

        WJUtils.FindGameObjectByName(mHairs, "Hair_01").SetActive(false);
        WJUtils.FindGameObjectByName(mHairs, "Hair_02").SetActive(true);

        // Lowers the lower eyelids by 20 units; PandaGameEnd raises them by the same 20, so the
        // two calls must stay paired.
        eyeLidsDown.transform.DOLocalMoveY(eyeLidsDown.transform.localPosition.y - 20f, 0.2f);
        BodyPartChange(WJUtils.FindGameObjectByName(mEyeBrows, "EyeBrows_03"));

        PandaMouth(WJUtils.FindGameObjectByName(mMouthes, "MouthHurt"), WJUtils.FindGameObjectByName(mMouthes, "MouthOpen"), false);
    }

    public void PandaGameEnd()
    {
        WJUtils.FindGameObjectByName(mEyes, "EyesRed").SetActive(true);
        // The mouth alternation started while playing is stopped before the end mouth is set, so
        // it cannot override it.
        StopPandaMouthBlink();
        BodyPartChange(WJUtils.FindGameObjectByName(mMouthes, "MouthSaliva"));
        WJUtils.FindGameObjectByName(mArms, "Arms_02").SetActive(false);
        WJUtils.FindGameObjectByName(mArms, "Arms_03").SetActive(true);
        WJUtils.FindGameObjectByName(mEyes, "EyeLidsUp_01").SetActive(true);
        WJUtils.FindGameObjectByName(mEyes, "EyeLidsUp_02").SetActive(true);
        WJUtils.FindGameObjectByName(mHead, "HeadStar").SetActive(true);
        BodyPartChange(WJUtils.FindGameObjectByName(mEyeBrows, "EyeBrows_02"));
        eyeLidsDown.transform.DOLocalMoveY(eyeLidsDown.transform.localPosition.y + 20f, 0.2f);
    }
}
