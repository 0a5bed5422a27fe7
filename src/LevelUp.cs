using UnityEngine;
using System.Collections.Generic;
using UnityEngine.SocialPlatforms;
using DG.Tweening;

/// <summary>
/// Level-up popup that pauses play, turns off input behind it and gives it back on close.
/// </summary>
public class LevelUp : PopupBoxBase
{
    protected bool mIsAdsVisble;

    protected UITexture mTexLevelUp;

    protected UIButton mBtnClose;
    protected UIButton mBtnCollectReward;

    protected UILabel mLevelLabel;

    public GameObject mCenter;
    public GameObject mOthers;
    public GameObject mTools;
    public UICamera mUICamera;

    /// <summary>
    /// Layer each blocked child had before it moved to the "LevelUp" layer, so the close path can
    /// put it back.
    /// </summary>
    public Dictionary<GameObject, int> layerDic = new Dictionary<GameObject, int>();

    public static void ShowLevelUp()
    {
        Create("UI/Prefab/LevelUp");
    }

    protected static LevelUp Create(string prefabName)
    {
        GameObject root = GameObject.Find("UI Root/Screen_Center");
        GameObject landingObj = WJUtils.InstantiatePrefab(prefabName, root);

        if (landingObj.GetComponent<LevelUp>() == null)
        {
            landingObj.AddComponent<LevelUp>();
        }

        landingObj.SetActive(true);                

        return landingObj.GetComponent<LevelUp>();
    }
    
    protected override void SuperAwake()
    {
        base.SuperAwake();  

        // Init must run before the camera lines below, because it is Init that finds mUICamera.
        Init();

        mIsAdsVisble = WJUtils.IsAdsVisible();

        // World_3D with the camera moved to -500 matches the popup placed at -500; both are put
        // back on close or collect.
        mUICamera.eventType = UICamera.EventType.World_3D;
        

        mUICamera.transform.localPosition = new Vector3(0, 0, -500);
         
        transform.localPosition = new Vector3(0, 0, -500);
        Common.PlaySoundEffect("P052:yeah");


        Show(null, PopupMode.ScaleOutbackWithAlpha);   
    }

    protected override void SuperStart()
    {
        base.SuperStart();
        OpenEffect();
    }

    protected override void OnBeginShow()
    {
        if (mIsAdsVisble)
        {
            WJUtils.HideAds();
            if (WJUtils.FindGameObjectByName(transform.parent.parent.gameObject, "AdsMask") != null)
            {
                WJUtils.FindGameObjectByName(transform.parent.parent.gameObject, "AdsMask").SetActive(false);
            }
        }
    }

    protected override void OnShowedOver()
    {
        base.OnShowedOver();
        // Play pauses only once the show animation ends; the tweens in OpenEffect use
        // SetUpdate(true) so they still run at a time scale of 0.
        Time.timeScale = 0;
    }

    protected override void OnHidedOver()
    {
        base.OnHidedOver();     
        if (mIsAdsVisble)
        {
            Common.ShowAdsLastPos();
            // The ads mask is turned back on only if it exists and is off.
            if (WJUtils.FindGameObjectByName(transform.parent.parent.gameObject, "AdsMask") != null &&
                !WJUtils.FindGameObjectByName(transform.parent.parent.gameObject, "AdsMask").activeSelf)
            {
                WJUtils.FindGameObjectByName(transform.parent.parent.gameObject, "AdsMask").SetActive(true);
            }
        }
    }

    /// <summary>
    /// Hide runs before the time scale returns to 1, then the colliders, layers and camera go back
    /// to how they were before the popup.
    /// </summary>
    protected void OnClickClose()
    {
        CancelInvoke("OnClickClose");

        Hide(null, true);
        Time.timeScale = 1;
        ResetBoxCollider();
        mUICamera.transform.localPosition = new Vector3(0, 0, 0);
        mUICamera.eventType = UICamera.EventType.UI_3D;
    }

    protected void OnClickCollectReward()
    {
        Debug.Log("OnClickCollectReward");
        // The collect button's collider is turned off first so a second tap cannot start another
        // fade.
        mBtnCollectReward.GetComponent<BoxCollider>().enabled = false;
        ResetBoxCollider();
        mUICamera.transform.localPosition = new Vector3(0, 0, 0);
        mUICamera.eventType = UICamera.EventType.UI_3D;
        Hide(null, true);
        

        ScreenFade.ShowScreenFade(Color.black, 1f, (ScreenFade sender) =>
        {
            Achievement.ShowAchievement(false);
        });

    }

    /// <summary>
    /// Turns off every BoxCollider under the children of Others and Tools and moves each child to
    /// the "LevelUp" layer, so taps behind the popup do nothing.
    /// </summary>
    protected void Init()
    {
        mCenter = GameObject.Find("UI Root/Screen_Center");

        if (WJUtils.FindGameObjectByName(mCenter, "Others")!=null)
        {
            mOthers = WJUtils.FindGameObjectByName(mCenter, "Others");            
        }

        if (WJUtils.FindGameObjectByName(mCenter, "Tools") != null)
        {
            mTools = WJUtils.FindGameObjectByName(mCenter, "Tools");            
        }

        if (mOthers != null)
        {
            foreach (Transform trans in mOthers.transform)
            {
                // GetComponentsInChildren returns an array, never null, so every direct child gets
                // its layer recorded and changed.
                if (trans.GetComponent<BoxCollider>() != null || trans.GetComponentsInChildren<BoxCollider>()!=null)
                {
                    if (trans.GetComponent<BoxCollider>() != null)
                    {
                        trans.GetComponent<BoxCollider>().enabled = false;
                    }

                    if (trans.GetComponentsInChildren<BoxCollider>()!=null)
                    {
                        foreach (BoxCollider boxCol in trans.GetComponentsInChildren<BoxCollider>())
                        {
                            boxCol.enabled = false;
                        }
                    }
                    
                    // Dictionary.Add throws if the same object is added again, so Init must run
                    // only once for each popup instance.
                    layerDic.Add(trans.gameObject, trans.gameObject.layer);
                    trans.gameObject.layer = LayerMask.NameToLayer("LevelUp");
                }
            }
        }


        if (mTools != null)
        {
            foreach (Transform trans in mTools.transform)
            {
                if (trans.GetComponent<BoxCollider>() != null || trans.GetComponentsInChildren<BoxCollider>() != null)
                {
                    if (trans.GetComponent<BoxCollider>() != null)
                    {
                        trans.GetComponent<BoxCollider>().enabled = false;
                    }

                    if (trans.GetComponentsInChildren<BoxCollider>() != null)
                    {
                        foreach (BoxCollider boxCol in trans.GetComponentsInChildren<BoxCollider>())
                        {
                            boxCol.enabled = false;
                        }
                    }

                    layerDic.Add(trans.gameObject, trans.gameObject.layer);
                    trans.gameObject.layer = LayerMask.NameToLayer("LevelUp");
                }
            }
        }

        mUICamera = GameObject.Find("UI Root/Camera").GetComponent<UICamera>();


        // The popup's own parts are looked up by name in its prefab.
        mTexLevelUp = WJUtils.FindGameObjectByName(gameObject, "LevelUp").GetComponent<UITexture>();

        mBtnClose = WJUtils.FindGameObjectByName(gameObject, "Close").GetComponent<UIButton>();
        mBtnClose.onClick.Add(new EventDelegate(OnClickClose));

        mBtnCollectReward = WJUtils.FindGameObjectByName(gameObject, "CollectRewardButton").GetComponent<UIButton>();
        mBtnCollectReward.onClick.Add(new EventDelegate(OnClickCollectReward));

        GameObject stars = WJUtils.FindGameObjectByName(gameObject, "Star");
        mLevelLabel = WJUtils.FindGameObjectByName(stars, "LevelLabel").GetComponent<UILabel>();
        mLevelLabel.text = Singleton<GameProgressDate>.Instance.GetLevel()+string.Empty;
    }

    protected void OpenEffect()
    {
        // Moves the banner up 300 and tweens it back down to where it started, and the collect
        // button up from 300 below, over one second each.
        mTexLevelUp.transform.localPosition += new Vector3(0, 300, 0);
        mTexLevelUp.transform.DOLocalMoveY(mTexLevelUp.transform.localPosition.y - 300, 1).SetUpdate(true);

        mBtnCollectReward.transform.localPosition -= new Vector3(0, 300, 0);
        mBtnCollectReward.transform.DOLocalMoveY(mBtnCollectReward.transform.localPosition.y + 300, 1).SetUpdate(true);
    }

    /// <summary>
    /// Puts back the saved layers and turns on the colliders that Init turned off.
    /// </summary>
    protected void ResetBoxCollider()
    {
        if(mOthers != null)
        {
            foreach(Transform trans in mOthers.transform)
            {
                if(trans.gameObject.layer == LayerMask.NameToLayer("LevelUp"))
                {
                    int layer = -1;
                    // TryGetValue sets layer to 0 when the object is missing, so any object not
                    // saved goes to layer 0.
                    layerDic.TryGetValue(trans.gameObject, out layer);
                    trans.gameObject.layer = layer;
                    
                }
                if (trans.GetComponent<BoxCollider>() != null || trans.GetComponentsInChildren<BoxCollider>() != null)
                {
                    if (trans.GetComponent<BoxCollider>() != null)
                    {
                        trans.GetComponent<BoxCollider>().enabled = true;
                    }

                    if (trans.GetComponentsInChildren<BoxCollider>() != null)
                    {
                        foreach (BoxCollider boxCol in trans.GetComponentsInChildren<BoxCollider>())
                        {
                            boxCol.enabled = true;
                        }
                    }
                    int layer = -1;
                    layerDic.TryGetValue(trans.gameObject, out layer);
                    trans.gameObject.layer = layer;
                }
            }
        }

        if (mTools != null)
        {
            foreach (Transform trans in mTools.transform)
            {
                if (trans.gameObject.layer == LayerMask.NameToLayer("LevelUp"))
                {
                    int layer = -1;
                    layerDic.TryGetValue(trans.gameObject, out layer);
                    trans.gameObject.layer = layer;

                }
                if (trans.GetComponent<BoxCollider>() != null || trans.GetComponentsInChildren<BoxCollider>() != null)
                {
                    if (trans.GetComponent<BoxCollider>() != null)
                    {
                        trans.GetComponent<BoxCollider>().enabled = true;
                    }

                    if (trans.GetComponentsInChildren<BoxCollider>() != null)
                    {
                        foreach (BoxCollider boxCol in trans.GetComponentsInChildren<BoxCollider>())
                        {
                            boxCol.enabled = true;
                        }
                    }
                    int layer = -1;
                    layerDic.TryGetValue(trans.gameObject, out layer);
                    trans.gameObject.layer = layer;
                }
            }
        }
    }
}
