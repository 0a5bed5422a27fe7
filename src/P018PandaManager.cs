using DG.Tweening;
using UnityEngine;

/// <summary>
/// Panda for the milk scene. Each public method sets the face and arms for one stage, and P018Scene
/// calls them in order: start, drink, after drinking, sleep, end.
/// </summary>
public class P018PandaManager: PBasePandaManager
{
    private GameObject mArms;       // 手
    private GameObject mHands;      // 手
    private GameObject mEyeBrows;   // 眼眉
    

    public P018PandaManager()
    {

    }

    override protected void SuperAwake()
    {
        base.SuperAwake();
        Initialize();
    }

    override protected void SuperStart()
    {
        base.SuperStart();
    }

    override protected void SuperDestroy()
    {
        base.SuperDestroy();
    }

    #region Private method ---
    // 初始化成员
    protected void Initialize()
    {
        // mArms and mEyeBrows must be found here, before any stage method runs, because every
        // later lookup of arms or brows searches under them.
        mArms = WJUtils.FindGameObjectByName(mBody, "Arms");
        mEyeBrows = WJUtils.FindGameObjectByName(mEyes, "EyeBrows");
    }
    #endregion

    public void PandaGameStart()
    {
        // Eyelids and closed mouth are switched on first, so the panda starts with a crying face
        // before the brows change.
        WJUtils.FindGameObjectByName(mEyes, "EyeLidsDown").SetActive(true);
        WJUtils.FindGameObjectByName(mMouthes, "MouthClose").SetActive(true);
        BodyPartChange(WJUtils.FindGameObjectByName(mEyeBrows, "EyeBrows_01"));
    }

    public void PandaDrinkMilk()
    {
        BodyPartChange(WJUtils.FindGameObjectByName(mEyeBrows, "EyeBrows_02"));
        BodyPartChange(WJUtils.FindGameObjectByName(mMouthes, "MouthDrink"));

        GameObject mEyeLidsUp = WJUtils.FindGameObjectByName(mEyes, "EyeLidsUp_01");
        GameObject mArms1 = WJUtils.FindGameObjectByName(mArms, "Arms_01");
        GameObject mLeftArm = WJUtils.FindGameObjectByName(mArms1, "LeftArm");
        GameObject mRightArm = WJUtils.FindGameObjectByName(mArms1, "RightArm");

        // The Panel under each arm is looked up again through a separate search, so the result
        // matches mLeftArm and mRightArm. Both panels must be active before the arms rotate.
        GameObject mLeftPanel = WJUtils.FindGameObjectByName(WJUtils.FindGameObjectByName(mArms1, "LeftArm"), "Panel");
        GameObject mRightPanel = WJUtils.FindGameObjectByName(WJUtils.FindGameObjectByName(mArms1, "RightArm"), "Panel");
        mLeftPanel.SetActive(true);
        mRightPanel.SetActive(true);

        // The rotation adds -16 degrees to the current angle. Calling this a second time would
        // turn the arms another 16 degrees.
        mLeftArm.transform.DOLocalRotate(mLeftArm.transform.localEulerAngles + new Vector3(0f, 0f, -16), 0.2f);
        mRightArm.transform.DOLocalRotate(mRightArm.transform.localEulerAngles + new Vector3(0f, 0f, -16), 0.2f);

        GameObject mEyesBg = WJUtils.FindGameObjectByName(mEyes, "EyesBg");
        mEyesBg.transform.DOLocalMoveY(mEyesBg.transform.localPosition.y - 10f, 0.1f);

        FadeIn(mEyeLidsUp, 0.2f);
    }

    public void PandaDrinkMilkAfter()
    {
        GameObject mMouthDrink = WJUtils.FindGameObjectByName(mMouthes, "MouthDrink");
        // Only FaceSwell inside MouthDrink fades out. The mouth itself stays until PandaSleep
        // swaps it.
        FadeOut(WJUtils.FindGameObjectByName(mMouthDrink, "FaceSwell"), 1f, 0.2f);
    }

    public void PandaSleep()
    {
        BodyPartChange(WJUtils.FindGameObjectByName(mMouthes, "MouthSleep"));
        // Arms_01 and Arms_02 are exclusive poses. Hiding one and showing the other keeps both
        // from drawing at once.
        WJUtils.FindGameObjectByName(mArms, "Arms_01").SetActive(false);
        WJUtils.FindGameObjectByName(mArms, "Arms_02").SetActive(true);
        WJUtils.FindGameObjectByName(mEyes, "EyeLidsUp_01").SetActive(false);
        WJUtils.FindGameObjectByName(mEyes, "EyeLidsDown").SetActive(false);
        FadeIn(WJUtils.FindGameObjectByName(mEyes, "EyesClose"), 0.2f);
    }

    public void PandaGameEnd()
    {
        BodyPartChange(WJUtils.FindGameObjectByName(mMouthes, "MouthSmile"));
    }
}
