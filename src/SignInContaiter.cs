using System;
using UnityEngine;
using DG.Tweening;

public class SignInfo
{
    public DateTime mTime;
    /// <summary>
    /// This is the number of days signed in the current streak, from 0 to 6.
    /// </summary>
    public int mSignTimes;//Index of week

    public SignInfo(DateTime time,int times)
    {
        mTime = time;
        mSignTimes = times;
    }
}

public class SignInContaiter : MonoBehaviour
{
    /// <summary>
    /// The date is cached from the first read until a SignInContaiter is destroyed. A streak count
    /// is kept only if the saved day was yesterday; otherwise it is read as 0.
    /// </summary>
    static SignInfo _mSignInfo;//string example  2016/8/26_4
    public static SignInfo mSignInfo
    {
        get
        {
            if (_mSignInfo == null)
            {
                string[] strArr = Singleton<GameProgressDate>.Instance.GetSignInfo().Split('_');
                string[] dateArr = strArr[0].Split('/');
                int weekIndex = int.Parse(strArr[1]);
                int year = int.Parse(dateArr[0]);
                int month = int.Parse(dateArr[1]);
                int day = int.Parse(dateArr[2]);
                var signInTime = new DateTime(year,month,day);
                // Example: saved "2016/8/26_4" read on 2016/8/27 gives 4; read on 2016/8/28 it
                // gives 0.
                _mSignInfo = new SignInfo(signInTime,signInTime.AddDays(1)==DateTime.Today?weekIndex:0);
            }
            return _mSignInfo;
        }
    }

    private void OnDestroy()
    {
        _mSignInfo = null;
    }

    public void InitSignDays()
    {
        string strCoinlabel = string.Empty;
        
        int days = mSignInfo.mSignTimes;
        Debug.Log("days    ============== "+days);
        // The children must be named day_00 through day_06; the digit after the underscore picks
        // both the reward and the child index.
        for (int i = 0; i < 7; i++)
		{
            Transform signDay = this.transform.Find("day_0" + i);
            string[] Numbers = signDay.name.Split('_');
            int indexNumber = int.Parse(Numbers[1]);
            foreach(Transform element in signDay)
            {
                if(element.Find("coinLabel") !=  null)
                {
                    element.Find("coinLabel").GetComponent<UILabel>().text = strCoinlabel + SignRewardsTemplate.Tem("Coin_0"+(indexNumber+1)).Number;
                    element.Find("dayLabel").GetComponent<UILabel>().text = StringsTemplate.Tem("P040_day" + (i + 1)).text;
                }
            }
            
            signDay.Find("Signed_Normal").gameObject.SetActive(true);
            // Days before the count are ticked. The day at the count becomes today's slot, and
            // only while the count is below 7.
            if (i < days)
            {
                signDay.Find("Signed_Yes").gameObject.SetActive(true);
            }
            else if (days < 7 && i==days)
            {
                _mTodaySign = signDay.gameObject;
                WJUtils.FindGameObjectByName(_mTodaySign.gameObject, "Signed_Today").SetActive(true);
                _mTodaySign.transform.Find("Signed_Normal").gameObject.SetActive(false);
                SignToday();
               
            }
        }
    }

    protected void SignToday()
    {
        GameObject fingerTip = WJUtils.FindGameObjectByName(transform.parent.gameObject, "FingerTip");
        var button = WJUtils.FindGameObjectByName(_mTodaySign.gameObject, "Signed_Today").GetComponent<UIButton>();
        fingerTip.transform.position = button.transform.position;
        fingerTip.GetComponent<FingerTip>().EnableTip = true;
        button.onClick.Add(new EventDelegate(() =>
        {
            button.gameObject.SetActive(false);
            OnButtonClicked();
            Common.PlaySoundEffect("Common:button");
        }));
    }

    GameObject _mTodaySign;
    public delegate void OnButtonClick();
    public OnButtonClick onButtonClick;

    int buttonClickCount = 0;
    public void OnButtonClicked()
    {
        WJUtils.FindGameObjectByName(transform.parent.gameObject, "FingerTip").GetComponent<FingerTip>().EnableTip = false;
        // Both the tick button and the collect button call this, so only the first call gives the
        // reward.
        buttonClickCount++;
        if (buttonClickCount >= 2)
            return;

        Common.PlaySoundEffect("P040:yeah");
        // The new streak is saved before the coin effect plays.
        P050Scene.ChangeDays();
        GameEndEffect mGameEndEffect = WJUtils.FindGameObjectByName(transform.parent.gameObject, "GameEndEffect").GetComponent<GameEndEffect>();
        
        GameObject mOthers = WJUtils.FindGameObjectByName(transform.parent.gameObject, "Others");
		GameObject mCollect = WJUtils.FindGameObjectByName(mOthers, "button_collect");
		mCollect.GetComponent<BoxCollider>().enabled = false;
		WJUtils.FindGameObjectByName(mCollect, "FiveStarPs").GetComponent<ParticleSystem>().Play();
        Debug.Log("mTodaySign.name  = "+_mTodaySign.name);
        string[] Numbers = _mTodaySign.name.Split('_');
        int indexNumber = int.Parse(Numbers[1]);
        Debug.Log("transform.GetChild(index).localPosition ================ "+transform.GetChild(indexNumber).localPosition);
        // The child at indexNumber must be the same day object, so the child order has to match
        // the day_0N names.
        mGameEndEffect.CreateGold(WJUtils.FindGameObjectByName(transform.parent.gameObject, "CoinManager"), 
            transform.GetChild(indexNumber).localPosition, SignRewardsTemplate.Tem("Coin_0" + (indexNumber + 1)).Number);
        _mTodaySign.transform.Find("Signed_Normal").gameObject.SetActive(true);
        _mTodaySign.transform.Find("Signed_Yes").gameObject.SetActive(true);
        _mTodaySign.transform.Find("Signed_Today").gameObject.SetActive(false);

        // A 2 second wait lets the coin effect play before onButtonClick changes the scene.
        Invoke("DelayButtonClick", 2);
    }

    protected void DelayButtonClick()
    {
        onButtonClick();
    }
    
}
