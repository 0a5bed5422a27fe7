using UnityEngine;
using DG.Tweening;

/// <summary>
/// Panda poses for the ice cream scene; it reads freezeTime from the scene found in Initialize.
/// </summary>
public class P009PandaManager : PBasePandaManager
{
    private GameObject mHair;
    private GameObject mArm;

    private bool isRadomDelay;

    private GameObject mEyeLidsDown;

    private P009Scene mScene;
    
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
    protected void Initialize()
    {
        // Depends on a root object named PBase carrying P009Scene; the freeze length comes from
        // it.
        mScene = (P009Scene)UnityEngine.GameObject.Find("PBase").GetComponent<P009Scene>();

        mHair = WJUtils.FindGameObjectByName(mHead, "Hair");
        // Every hair variant starts hidden; PandaGameStart and PandaSnowClod turn on the one they
        // need.
        foreach (Transform tf in mHair.transform) {
            tf.gameObject.SetActive(false);
        }

        mArm = WJUtils.FindGameObjectByName(mBody, "Arms");

        this.mEyeLidsDown = WJUtils.FindGameObjectByName(this.mEyes, "EyeLidsDown");
    }
    public void PandaGameStart()
    {
        this.mEyeLidsDown.SetActive(true);
        BodyPartChange(WJUtils.FindGameObjectByName(this.mMouthes, "MouthSaliva"));

        WJUtils.FindGameObjectByName(this.mHair, "Hair_03").SetActive(true);

        WJUtils.FindGameObjectByName(this.mBody, "ArmsStretch").SetActive(true);
    }

    public void PandaEatIceCream()
    {
        WJUtils.FindGameObjectByName(this.mArm, "LeftArm").SetActive(true);
        WJUtils.FindGameObjectByName(this.mArm, "RightArm").SetActive(true);
        WJUtils.FindGameObjectByName(this.mBody, "Hands").SetActive(true);
        WJUtils.FindGameObjectByName(this.mBody, "ArmsStretch").SetActive(false);
        WJUtils.FindGameObjectByName(this.mMouthes, "MouthSaliva").SetActive(false);
        PandaMouth(WJUtils.FindGameObjectByName(mMouthes, "MouthSmile"), WJUtils.FindGameObjectByName(mMouthes, "MouthSmileClose"), false);
    }
    public void PandaSnowClod()
    {
        StopPandaMouthBlink();

        WJUtils.FindGameObjectByName(this.mArm, "LeftArm").SetActive(false);
        WJUtils.FindGameObjectByName(this.mArm, "RightArm").SetActive(false);
        WJUtils.FindGameObjectByName(this.mBody, "Hands").SetActive(false);

        WJUtils.FindGameObjectByName(this.mArm, "LeftArm_cold").SetActive(true);
        WJUtils.FindGameObjectByName(this.mArm, "RightArm_cold").SetActive(true);

        WJUtils.FindGameObjectByName(this.mMouthes, "MouthSmile").SetActive(false);
        WJUtils.FindGameObjectByName(this.mMouthes, "MouthSmileClose").SetActive(false);

        GameObject freezeHair = WJUtils.FindGameObjectByName(this.mHair, "Hair_cold");
        freezeHair.SetActive(true);
        // Full alpha is reset here because PandaGameEnd fades this sprite to zero.
        freezeHair.GetComponent<UITexture>().color = new Color(1f, 1f, 1f, 1f);
        // The slider fill starts at 0 and tweens to 1 over the scene's freezeTime, so the frost
        // creeps in rather than showing at once.
        freezeHair.GetComponent<UISlider>().value = 0f;
        DOTween.To(() => {
            return freezeHair.GetComponent<UISlider>().value;
        }, x => {
            freezeHair.GetComponent<UISlider>().value = x;
        }, 1f, mScene.freezeTime);

        WJUtils.FindGameObjectByName(mMouthes, "MouthHurt").SetActive(true);
        WJUtils.FindGameObjectByName(mEyes, "EyesCloseRight").SetActive(true);
    }
    public void PandaGameEnd()
    {
        GameObject freezeHair = WJUtils.FindGameObjectByName(this.mHair, "Hair_cold");
        // The fade is 0.5s and the sprite is only hidden after it finishes, so the arm and face
        // swaps below happen during the fade.
        DOTween.ToAlpha(()=> {
            return freezeHair.GetComponent<UIWidget>().color;
        }, x=> {
            freezeHair.GetComponent<UIWidget>().color = x;
        }, 0f, 0.5f).OnComplete(()=> {
            freezeHair.SetActive(false);
        });

        WJUtils.FindGameObjectByName(this.mArm, "LeftArm_cold").SetActive(false);
        WJUtils.FindGameObjectByName(this.mArm, "RightArm_cold").SetActive(false);
        WJUtils.FindGameObjectByName(this.mArm, "LeftArm").SetActive(false);
        WJUtils.FindGameObjectByName(this.mArm, "RightArm").SetActive(true);
        WJUtils.FindGameObjectByName(this.mArm, "ArmLeft_01").SetActive(true);

        WJUtils.FindGameObjectByName(this.mEyes, "EyeBrows").SetActive(true);
        WJUtils.FindGameObjectByName(this.mEyes, "HappyBrows").SetActive(false);
        WJUtils.FindGameObjectByName(this.mEyes, "EyesCloseRight").SetActive(false);
        WJUtils.FindGameObjectByName(this.mMouthes, "MouthHurt").SetActive(false);

        // Passing true here, unlike the earlier calls, is a different blink mode for the dizzy
        // ending.
        PandaMouth(WJUtils.FindGameObjectByName(this.mMouthes, "MouthOpen"), WJUtils.FindGameObjectByName(this.mMouthes, "MouthDaze"), true);
    }
}
