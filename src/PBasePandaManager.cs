using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class PBasePandaManager : MonoBehaviour
{
    public PBaseScene mPBase;
    protected GameObject mHead;
    protected GameObject mBody;
    protected GameObject mEyes;
    protected GameObject mEyesClose;
    protected GameObject mMouthes;
    protected GameObject mDressUp;
    protected bool isDelayRandaom;
    protected GameObject mMouthOpen;
    protected GameObject mMouthClose;
    protected string mFilePath = "UI/SceneTexture";

    protected Dictionary<E_DressUpType, GameObject> mBindLocations;
    protected Dictionary<E_DressUpType, string> mCurrentDresses;

    public delegate void CallBack();

    public enum E_DressUpType
    {
        Brow = 1, 
        Tshirt = 2, 
        Jumpsuit = 3, 
        Brief = 4, 
        Overall = 5, 
        Skirt = 6, 
        Bellyband = 7, 
        Jacket = 8, 
        Glasses = 9, 
        Headwear = 10, 
        Bracelet = 11, 
        Count
    }

    void Awake()
    {
        SuperAwake();
    }

    void Start()
    {
        SuperStart();
    }

    void OnDestroy()
    {
        SuperDestroy();
    }

    protected virtual void SuperAwake()
    {
        Init();
        // Without a DressUp child, no dress state is built, and PutonDress and LoadDress must not
        // be called.
        if (mDressUp != null)
        {
            mCurrentDresses = new Dictionary<E_DressUpType, string>();
            // Every type from 1 up to but not including Count is seeded from saved progress, so
            // mCurrentDresses has an entry for each real type.
            for (int i = 1; i < (int)E_DressUpType.Count; ++i)
            {
                E_DressUpType dressUpType = (E_DressUpType)i;
                mCurrentDresses.Add(dressUpType, Singleton<GameProgressDate>.Instance.GetDress(dressUpType.ToString()));
            }
            // Bind locations must exist before InitDresses, because LoadDress looks each dress
            // type up in mBindLocations.
            InitBindLocations();
            InitDresses();
        }
    }

    protected virtual void SuperStart()
    {
    }

    protected virtual void SuperDestroy()
    {
        // Invoke calls are tied to this component by name. Cancelling them here keeps them from
        // firing during teardown.
        CancelInvoke("PandaMouthBlink");
        DOTween.Kill(mEyesClose);
        DOTween.Kill(this);
    }

    protected void Init()
    {
        mHead = WJUtils.FindGameObjectByName(this.gameObject, "Head");
        mBody = WJUtils.FindGameObjectByName(this.gameObject, "Body");
        mPBase = GameObject.Find("PBase").GetComponent<PBaseScene>();
        mEyes = WJUtils.FindGameObjectByName(mHead, "Eyes");
        mEyesClose = WJUtils.FindGameObjectByName(mEyes, "EyesClose");
        mMouthes = WJUtils.FindGameObjectByName(mHead, "Mouth");
        mDressUp = WJUtils.FindGameObjectByName(this.gameObject, "DressUp");
    }

    protected void InitBindLocations()
    {
        mBindLocations = new Dictionary<E_DressUpType, GameObject>();
        // The loop starts at 2, so Brow gets no bind location. LoadDress indexes mBindLocations
        // directly, so it only works for Tshirt through Bracelet.
        for (int i = 2; i < (int)E_DressUpType.Count; ++i)
        {
            E_DressUpType dressUpType = (E_DressUpType)i;
            string dressUpName = dressUpType.ToString();
            var obj = WJUtils.FindGameObjectByName(mDressUp, dressUpName);
            mBindLocations.Add(dressUpType, obj);
        }
    }

    protected void InitDresses()
    {
        // Each child of DressUp must be named exactly like an E_DressUpType member, or Enum.Parse
        // throws.
        foreach (Transform tf in mDressUp.transform)
        {
            PutonDress(ConversionDressTypeToEnum(tf.gameObject.name), Singleton<GameProgressDate>.Instance.GetDress(tf.gameObject.name));
        }
    }

    /// <summary>
    /// This keeps three things in step: the in-memory choice, the visible sprite and the saved
    /// progress. An empty key means nothing is worn.
    /// </summary>
    public virtual void PutonDress(E_DressUpType dressType, string dressKey)
    {
        mCurrentDresses[dressType] = dressKey;
        LoadDress(dressType, dressKey);
        Singleton<GameProgressDate>.Instance.SetDress(dressType.ToString(), dressKey);
    }

    public virtual void TakeOffDress(E_DressUpType dressType)
    {
        PutonDress(dressType, string.Empty);
    }

    public static E_DressUpType ConversionDressTypeToEnum(string type)
    {
        return (E_DressUpType)System.Enum.Parse(typeof(E_DressUpType), type);
    }

    protected void LoadDress(E_DressUpType dressUpType, string dressKey)
    {
        // An empty key stands for the type's blank slot, for example Tshirt becomes "Tshirt_00".
        // That template's PointName still picks which node is shown.
        if (dressKey == string.Empty)
        {
            dressKey = dressUpType.ToString() + "_00";
        }
        GameObject dress = WJUtils.FindGameObjectByName(mBindLocations[dressUpType], ScrollItemTemplate.Tem(dressKey).PointName);
        // Every child under the bind location is hidden, and only the one named by PointName is
        // turned back on. Exactly one outfit node stays visible.
        foreach (Transform tf in mBindLocations[dressUpType].transform)
        {
            tf.gameObject.SetActive(false);
            if (dress.name == tf.name)
            {
                Debug.Log("<color=red>dress.name ================= </color>" + dress.name);
                tf.gameObject.SetActive(true);
            }
        }

        if (dressKey == dressUpType.ToString() + "_00")
        {
            // The blank slot clears the texture and sets alpha to 0, so the node is active but
            // invisible.
            dress.GetComponent<UITexture>().mainTexture = null;
            dress.GetComponent<UITexture>().alpha = 0;
        }
        else
        {
            string Icon = ScrollItemTemplate.Tem(dressKey).Icon;
			string filepath = ScrollItemTemplate.Tem(dressKey).filePath;
            // This builds paths like "UI/SceneTexture/<filePath>/<Icon>", which are loaded from a
            // Resources folder.
            string iconPath = mFilePath + "/" + filepath + "/" + Icon;
            dress.GetComponent<UITexture>().mainTexture = Resources.Load(iconPath) as Texture;
            // Alpha is reset to 0 first so each new dress fades in over 0.5 s, even if the last
            // one was fully shown.
            dress.GetComponent<UITexture>().alpha = 0.0f;
            DOTween.To(() => dress.GetComponent<UITexture>().alpha, x => dress.GetComponent<UITexture>().alpha = x, 1.0f, 0.5f);
        }
    }
    //==========
    // 熊貓眨眼
    //==========
    protected void PandaBlinkClose()
    {
        // The int overload excludes the max, so the wait before each blink is a whole 1 to 9
        // seconds.
        int time = UnityEngine.Random.Range(1, 10);
        mEyesClose.SetActive(true);
        mEyesClose.GetComponent<UITexture>().color = new Color(1, 1, 1, 0);

        DOTween.ToAlpha(() => mEyesClose.GetComponent<UITexture>().color , x => mEyesClose.GetComponent<UITexture>().color = x, 1.0f, 0.2f).SetDelay(time).SetTarget(mEyesClose).OnComplete(() => {
            // Chaining back into PandaBlinkClose on completion makes the blink repeat on its own
            // with a new random delay each time.
            DOTween.ToAlpha(() => mEyesClose.GetComponent<UITexture>().color, x => mEyesClose.GetComponent<UITexture>().color = x, 0.0f, 0.2f).SetTarget(mEyesClose).OnComplete(PandaBlinkClose);
        });
    }

    protected void StopBlinkClose()
    {
        DOTween.Kill(mEyesClose, false);
        mEyesClose.SetActive(false);
    }
    //===========
    // 換肢體
    //===========
    public void BodyPartChange(GameObject bodyPart)
    {
        // The loop also meets bodyPart itself and hides it in the else branch. It is shown again
        // just after the loop.
        foreach (Transform childPart in bodyPart.transform.parent)
        {
            // Only visible siblings that have a UITexture fade out over 0.5 s before being
            // deactivated. All the others disappear at once.
            if (childPart.gameObject.activeSelf && childPart.GetComponent<UITexture>() != null &&  childPart.gameObject != bodyPart)
            {
                childPart.GetComponent<UITexture>().color = new Color(1f, 1f, 1f, 1f);
                DOTween.ToAlpha(() => childPart.gameObject.GetComponent<UITexture>().color, x => childPart.gameObject.GetComponent<UITexture>().color = x, 0f, 0.5f).SetTarget(childPart.gameObject).OnComplete(() => { childPart.gameObject.SetActive(false); });
            }
            else
            {
                childPart.gameObject.SetActive(false);
            }
        }

        DOTween.Kill(bodyPart);
        bodyPart.SetActive(true);
        if (bodyPart.GetComponent<UITexture>() != null)
        {
            bodyPart.GetComponent<UITexture>().color = new Color(1f, 1f, 1f, 0f);
            DOTween.ToAlpha(() => bodyPart.GetComponent<UITexture>().color, x => bodyPart.GetComponent<UITexture>().color = x, 1f, 0.5f);  
        }
    }
    //==========
    // 淡入淡出
    //==========
    public void FadeIn(GameObject go, float duration, CallBack callBack = null)
    {
        go.SetActive(true);
        UITexture uiTexture = go.GetComponent<UITexture>();

        // A UITexture is added when missing, so any GameObject can be faded.
        if (go.GetComponent<UITexture>() == null)
        {
            uiTexture = go.AddComponent<UITexture>();
        }

        uiTexture.color = new Color(1, 1, 1, 0);
        // 檢查callback是否存在
        // 存在:執行淡入淡出後執行callback
        // 不存在:執行淡入淡出
        if (callBack != null)
        {
            DOTween.ToAlpha(() => uiTexture.color, x => uiTexture.color = x, 1.0f, duration).OnComplete(() => { callBack(); });
        }
        else
        {
            DOTween.ToAlpha(() => uiTexture.color, x => uiTexture.color = x, 1.0f, duration);
        }
    }

    public void FadeIn(GameObject go, float duration, float delay, CallBack callBack = null)
    {
        // The delay only holds back the tween. The object is activated and set transparent right
        // away.
        go.SetActive(true);
        UITexture uiTexture = go.GetComponent<UITexture>();

        if (go.GetComponent<UITexture>() == null)
        {
            uiTexture = go.AddComponent<UITexture>();
        }

        uiTexture.color = new Color(1, 1, 1, 0);
        // 檢查callback是否存在
        // 存在:執行淡入淡出後執行callback
        // 不存在:執行淡入淡出
        if (callBack != null)
        {
            DOTween.ToAlpha(() => uiTexture.color, x => uiTexture.color = x, 1.0f, duration).SetDelay(delay).OnComplete(() => { callBack(); });
        }
        else
        {
            DOTween.ToAlpha(() => uiTexture.color, x => uiTexture.color = x, 1.0f, duration).SetDelay(delay);
        }
    }

    public void FadeOut(GameObject go, float from, float duration, CallBack callBack = null)
    {
        // This overload fades a UIWidget, while the delayed overload fades a UITexture.
        UIWidget uiWidget = go.GetComponent<UIWidget>();

        if (go.GetComponent<UIWidget>() == null)
        {
            uiWidget = go.AddComponent<UIWidget>();
        }

        uiWidget.color = new Color(1, 1, 1, from);
        // 檢查callback是否存在
        // 存在:執行淡入淡出後執行callback
        // 不存在:執行淡入淡出
        if (callBack != null)
        {
            // The object is deactivated before the callback runs, so the callback sees it hidden.
            DOTween.ToAlpha(() => uiWidget.color, x => uiWidget.color = x, 0.0f, duration).OnComplete(() => { go.SetActive(false); callBack(); });
        }
        else
        {
            DOTween.ToAlpha(() => uiWidget.color, x => uiWidget.color = x, 0.0f, duration).OnComplete(() => { go.SetActive(false); });
        }
    }

    public void FadeOut(GameObject go,float from,float duration,float delay, CallBack callBack = null)
    {
        UITexture uiTexture = go.GetComponent<UITexture>();

        if (go.GetComponent<UITexture>() == null)
        {
            uiTexture = go.AddComponent<UITexture>();
        }

        // The starting alpha is set right away, even when a delay is given.
        uiTexture.color = new Color(1, 1, 1, from);
        // 檢查callback是否存在
        // 存在:執行淡入淡出後執行callback
        // 不存在:執行淡入淡出
        if (callBack != null)
        {
            DOTween.ToAlpha(() => uiTexture.color, x => uiTexture.color = x, 0.0f, duration).SetDelay(delay).OnComplete(() => { go.SetActive(false); callBack(); });
        }
        else
        {
            DOTween.ToAlpha(() => uiTexture.color, x => uiTexture.color = x, 0.0f, duration).SetDelay(delay).OnComplete(() => { go.SetActive(false); });
        }
    }
    //==========
    // 熊貓嘴巴
    //==========
    protected void PandaMouth(GameObject mouthOpen, GameObject mouthClose, bool isRandomDelay = true)
    {
        // 清除所有嘴巴
        foreach (Transform tf in mMouthes.transform)
        {
            tf.gameObject.SetActive(false);
        }
        // 秀出張開嘴巴
        mouthOpen.SetActive(true);
        // 重置顏色
        mouthOpen.GetComponent<UIWidget>().color = new Color(1, 1, 1, 1.0f);
        // 指定 嘴巴開 嘴巴閉
        mMouthOpen = mouthOpen;
        mMouthClose = mouthClose;
        // 設定是否為亂數延遲
        isDelayRandaom = isRandomDelay;
        // 執行延遲
        PandaMouthDelay();
    }


    /// <summary>
    /// Random.Range(int, int) gives a whole 1 to 5 seconds. The fixed path waits 0.2 s.
    /// </summary>
    protected void PandaMouthDelay()
    {
        float time;
        if (isDelayRandaom)
        {
            time = UnityEngine.Random.Range(1, 6);
        }
        else
        {
            time = 0.2f;
        }
        // Invoke goes by name, so renaming PandaMouthBlink breaks this call without any compile
        // error.
        Invoke("PandaMouthBlink", time);
    }

    protected void PandaMouthBlink()
    {
        // A null mMouthClose ends the loop. A pending PandaMouthBlink call then does nothing.
        if (mMouthClose != null)
        {
            mMouthClose.SetActive(true);
            mMouthOpen.GetComponent<UIWidget>().color = new Color(1, 1, 1, 1.0f);
            // The open mouth fades out over 0.3 s and then snaps back to full alpha. It stays
            // underneath while the closed mouth covers it.
            DOTween.ToAlpha(() => mMouthOpen.GetComponent<UIWidget>().color, x => mMouthOpen.GetComponent<UIWidget>().color = x, 0f, 0.3f).SetTarget(this).OnComplete(() =>
            {
                mMouthOpen.GetComponent<UIWidget>().color = new Color(1, 1, 1, 1.0f);

            });
            mMouthClose.SetActive(true);
            mMouthClose.GetComponent<UIWidget>().color = new Color(1, 1, 1, 0f);
            // When the closed mouth finishes fading in, it is hidden again and the next cycle is
            // scheduled, which keeps the mouth loop running.
            DOTween.ToAlpha(() => mMouthClose.GetComponent<UIWidget>().color, x => mMouthClose.GetComponent<UIWidget>().color = x, 1.0f, 0.3f).SetTarget(this).OnComplete(() =>
            {
                mMouthClose.GetComponent<UIWidget>().color = new Color(1, 1, 1, 0f);
                mMouthClose.SetActive(false);
                PandaMouthDelay();
            });
        }
    }

    protected void StopPandaMouthBlink()
    {
        CancelInvoke("PandaMouthBlink");
        // The running fades are killed too, so their completion does not read the cleared field.
        DOTween.Kill(this);
        // Clearing this is what stops the loop at its next PandaMouthBlink call.
        mMouthClose = null;
    }
}
