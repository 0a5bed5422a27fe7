using UnityEngine;

/// <summary>
/// Button that counts watched reward videos toward Template.GetFreeTimes and unlocks the item once
/// the count is reached.
/// </summary>
public class GetFreeButton : MonoBehaviour
{
    protected UIButton mWatchBtn;
    protected UIButton mConnectBtn;

    protected UILabel mTextLabel1;
    protected UILabel mTextLabel2;
    protected UILabel mTextLabel3;

    protected UILabel mScheduleLab1;
    protected UILabel mScheduleLab2;
    protected UILabel mScheduleLab3;

    public VideoGetFreeTemplate Template;

    public static event ED_Void OnGetFreeCallback;

    /// <summary>
    /// Builds the button under parent; LockKey and Template are set here, before Start runs,
    /// because Start reads Template.key.
    /// </summary>
    public static void GenCreate(GameObject parent, string _lockKey)
    {
        GameObject go = WJUtils.InstantiatePrefab("UI/Prefab/GetFreeButton", parent);
        go.name = "GetFree";

        GetFreeButton _button = go.AddComponent<GetFreeButton>();
        _button.LockKey = _lockKey;
        _button.Template = VideoGetFreeTemplate.Tem(_lockKey);
    }

    const string _get_free_key = "_getfreepanel_";

    public string LockKey;

    private bool mIsGetFree;

	// Use this for initialization
	void Start () 
    {
        // The unlocked flag is read once and set again by OnClickGet; it stops OnClickGet from
        // running twice.
        mIsGetFree = PlayerPrefs.GetInt("VIDEO_" + Template.key + "_GetFree", 0) == 1 ? true : false;

        this.transform.localPosition = new Vector3(0, -60, 0);

        mWatchBtn = WJUtils.FindGameObjectByName(gameObject, "video").GetComponent<UIButton>();
        mWatchBtn.onClick.Add(new EventDelegate(this, "OnClickWatch"));

        mConnectBtn = WJUtils.FindGameObjectByName(gameObject, "connect").GetComponent<UIButton>();
        mConnectBtn.onClick.Add(new EventDelegate(this, "OnClickConnect"));

        mTextLabel1 = WJUtils.FindGameObjectByName(mWatchBtn.gameObject, "text").GetComponent<UILabel>();        
        mTextLabel3 = WJUtils.FindGameObjectByName(mConnectBtn.gameObject, "text").GetComponent<UILabel>();
    
        mScheduleLab1 = WJUtils.FindGameObjectByName(mWatchBtn.gameObject, "num").GetComponent<UILabel>();
        mScheduleLab3 = WJUtils.FindGameObjectByName(mConnectBtn.gameObject, "num").GetComponent<UILabel>();

        OnRefreshScheduleLab();

        // Polls every second so the count and the watch/connect choice follow video results and ad
        // availability without an event.
        InvokeRepeating("OnRefreshScheduleLab", 1f, 1f);
	}

    void Destroy()
    {
        
    }

    /// <summary>
    /// Restarts the poll, which OnClickWatch cancels while a video plays.
    /// </summary>
    public void OnNotityGetFree()
    {
        OnRefreshScheduleLab();
        CancelInvoke("OnRefreshScheduleLab");
        InvokeRepeating("OnRefreshScheduleLab", 1f, 1f);
    }

    void OnRefreshScheduleLab()
    {
        int currValue = PlayerPrefs.GetInt(_get_free_key + Template.key, 0);
        int totalValue = Template.GetFreeTimes;
        // With a count of 3 and GetFreeTimes of 5 this is 0.6; a GetFreeTimes of zero gives
        // infinity or NaN, and nothing reads it.
        float scheduArg = currValue / (float)totalValue;
        // Clamped after the ratio so the label never shows more than the total, e.g. 7 of 5 shows
        // "5/5".
        currValue = Mathf.Min(currValue, totalValue);        

        mTextLabel1.text = StringsTemplate.Tem("Getfree").text;
        mTextLabel3.text = StringsTemplate.Tem("Getfree").text;

        mScheduleLab1.text = currValue.ToString() + "/" + totalValue.ToString();
        mScheduleLab3.text = currValue.ToString() + "/" + totalValue.ToString();

        // At or past the total the item unlocks once; the return leaves both buttons as they are.
        if (currValue>=totalValue)
        {
            if (!mIsGetFree)
            {
                OnClickGet();                
            }
            return;
        }

        // Only one of the two buttons shows: watch when a video is ready, connect when not.
        if (!WJUtils.IsGetFreeRewardVideoReady(false))
        {
            SetActive(mConnectBtn.gameObject, true);
            SetActive(mWatchBtn.gameObject, false);
        }
        else
        {
            SetActive(mWatchBtn.gameObject, true);
            SetActive(mConnectBtn.gameObject, false);
        }
    }

    /// <summary>
    /// Skips SetActive when the state already matches, so the per-second poll does not toggle
    /// objects.
    /// </summary>
    void SetActive(GameObject go, bool enable)
    {
        if (go.activeSelf != enable)
        {
            go.SetActive(enable);
        }
    }

    void OnClickWatch()
    {
        Common.PlaySoundEffect("Common:button");

        // Polling stops while the video plays; OnNotityGetFree restarts it.
        CancelInvoke("OnRefreshScheduleLab");

        WJUtils.PlayGetFreeRewardVideo(_get_free_key + Template.key, true);
    }

    void OnClickGet()
    {
        Common.PlaySoundEffect("Common:button");

        GetUnlock();
        mIsGetFree = true;

        Common.PlaySoundEffect("P040:yeah");

        // Stops the poll so a reached total cannot call OnClickGet again.
        CancelInvoke("OnRefreshScheduleLab");

        if (OnGetFreeCallback != null)
        {
            OnGetFreeCallback();
        }
    }


    void OnClickConnect()
    {
        Common.PlaySoundEffect("Common:button");

        ConnectTips.ShowConnectTips("Tips_1");
    }       
    
    /// <summary>
    /// Saves the unlock flag and marks the matching store IAP as bought, so purchase checks
    /// elsewhere see the item as owned.
    /// </summary>
    public void GetUnlock()
    {
        PlayerPrefs.SetInt("VIDEO_" + Template.key + "_GetFree", 1);
        PlayerPrefs.Save();
        WJUtils.SetInAppPurchased(StoreTemplate.Tem(Template.key).IapId, true);

        // The parent store item, if any, is marked dirty so it redraws.
        if (transform.parent.gameObject.GetComponent<StoreItem>() != null)
        {
            transform.parent.gameObject.GetComponent<StoreItem>().Dirty();
        }
    }
}
