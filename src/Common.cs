/*
 * Gathers static helpers shared by all scenes. Purchase checks treat the GetAll product as
 * unlocking every item. Price and description lookups search the product list returned by WJUtils.
 * Banner layout adds a mask and sets anchor offsets that ease toward the banner's size. An
 * interstitial trigger and sound playback complete the set, and playback records the latest
 * playing ID per sound key so later calls can stop, pause, find or test it. SoundTemplate,
 * StoreTemplate and StringsTemplate supply the keys, and most calls log and return -1, null or
 * "unknown" when a key is missing.
 */
using UnityEngine;
using System.Collections.Generic;

public class Common
{
    public enum AdsPosition
    {
        Top = 0,
        Bottom
    }
    //链接
    public const string URL_LIKE_US = "http://torvilor.example/t+wxhp";
    public const string URL_FOR_PARENTS = "http://torvilor.example/for_parents.html";
	
    //分享与自动登录相关
    public const string FACEBOOK_APPID = "YOUR_FACEBOOK_APP_ID";
    public const string FACEBOOK_SHARE = "";
    public const string SAVETO_ALBUM_FOLDER = "pandalucare";

    //其它
    public const string PACKAGE_NAME = "com.torvilor.calnenor.pandalucare.huawei";
    public const string DESCRIPTION_NAME = "照顾熊猫宝宝璐璐";
    public const string THIS_APP_ID = "YOUR_HUAWEI_APP_ID";
    public const string THIS_APP_STORE_URL = "market://details?id=com.torvilor.calnenor.pandalucare.huawei";
    public const string THIS_APP_STORE_URL_LONG = "http://appstore.huawei.com/app/CYOUR_HUAWEI_APP_ID";

    //谷歌Ads
    public const string GOOGLE_ADS_ID = "YOUR_ADMOB_BANNER_ID";
    public const string GOODLE_ADS_ID_INTERSTITIAL = "YOUR_ADMOB_INTERSTITIAL_ID";
    
    public const string EMAIL_FEEDBACK = "contact@torvilor.example|关于照顾熊猫宝宝璐璐!(安卓)的反馈 V";
    public const string EMAIL_SHARE = "|照顾熊猫宝宝璐璐!|找到一个很好玩的儿童游戏，赶快下载下来玩玩吧!\n\n 这是下载地址: http://appstore.huawei.com/app/CYOUR_HUAWEI_APP_ID|";
    public const string RATE_TITLE = "";
    public const string RATE_MESSAGE = "If you like this game please rate it to keep free updates coming. Thanks!";
    public const string RATE_URL = "http://appstore.huawei.com/app/CYOUR_HUAWEI_APP_ID";
    public const bool RATE_NEW_VERSION_RATE_AGAIN = false;
    public const string URL_MOREGAME_DEF = "market://search?q=libiitech&c=apps";

    /// <summary>
    /// Written by ShowAds so ShowAdsLastPos and SetUIAnchorOffsetByAds reuse the last side; it
    /// stays Bottom until a banner is first shown.
    /// </summary>
    private static AdsPosition s_lastAdPos = AdsPosition.Bottom;

    /// ****下面的你可能不会用到了，由系统调用****
    public static bool IsInAppPurchased()
    {
        // True when GetAll is owned, or when every store template other than GetAll and NoAds is
        // owned; the &= fold starts at true, so a table holding only those two keys counts as
        // fully purchased.
        bool isHasPurchaseAll = true;
        Dictionary<string, StoreTemplate> stDic = StoreTemplate.Dic();
        foreach (KeyValuePair<string, StoreTemplate> item in stDic)
        {
            if (item.Key == "GetAll" || item.Key == "NoAds")
                continue;

            isHasPurchaseAll &= WJUtils.IsInAppPurchased(item.Value.IapId);
        }
        return WJUtils.IsInAppPurchased(StoreTemplate.Tem("GetAll").IapId) || isHasPurchaseAll;
    }

    public static bool IsGamePurchased()
    {
        // Each of these checks the item's IapId together with GetAll's, so owning GetAll unlocks
        // every single item.
        return WJUtils.IsInAppPurchased(StoreTemplate.Tem("Game").IapId, StoreTemplate.Tem("GetAll").IapId);
    }

    public static bool IsItemPurchased()
    {
        return WJUtils.IsInAppPurchased(StoreTemplate.Tem("Item").IapId, StoreTemplate.Tem("GetAll").IapId);
    }

    public static bool IsDressPurchased()
    {
        return WJUtils.IsInAppPurchased(StoreTemplate.Tem("Dress").IapId, StoreTemplate.Tem("GetAll").IapId);
    }

    public static bool IsPonyPurchased()
    {
        return WJUtils.IsInAppPurchased(StoreTemplate.Tem("Pony").IapId, StoreTemplate.Tem("GetAll").IapId);
    }

    public static bool IsWashingMachinePurchased()
    {
        return WJUtils.IsInAppPurchased(StoreTemplate.Tem("WashingMachine").IapId, StoreTemplate.Tem("GetAll").IapId);
    }

    public static bool IsClosetCleanupPurchased()
    {
        return WJUtils.IsInAppPurchased(StoreTemplate.Tem("ClosetCleanup").IapId, StoreTemplate.Tem("GetAll").IapId);
    }

    public static bool IsCarWashPurchased()
    {
        return WJUtils.IsInAppPurchased(StoreTemplate.Tem("CarWash").IapId, StoreTemplate.Tem("GetAll").IapId);
    }

    public static bool IsDiaperPurchased()
    {
        return WJUtils.IsInAppPurchased(StoreTemplate.Tem("Diaper").IapId, StoreTemplate.Tem("GetAll").IapId);
    }

    public static bool IsLemonSnackPurchased()
    {
        return WJUtils.IsInAppPurchased(StoreTemplate.Tem("LemonSnack").IapId, StoreTemplate.Tem("GetAll").IapId);
    }

    public static bool IsBambooTreatPurchased()
    {
        return WJUtils.IsInAppPurchased(StoreTemplate.Tem("BambooTreat").IapId, StoreTemplate.Tem("GetAll").IapId);
    }

    public static bool IsFloorBufferPurchased()
    {
        return WJUtils.IsInAppPurchased(StoreTemplate.Tem("FloorBuffer").IapId, StoreTemplate.Tem("GetAll").IapId);
    }

    public static bool IsElephantShowerPurchased()
    {
        return WJUtils.IsInAppPurchased(StoreTemplate.Tem("ElephantShower").IapId, StoreTemplate.Tem("GetAll").IapId);
    }

    public static bool IsVacuumCleanerPurchased()
    {
        return WJUtils.IsInAppPurchased(StoreTemplate.Tem("VacuumCleaner").IapId, StoreTemplate.Tem("GetAll").IapId);
    }

    public static bool IsMilkDrinkPurchased()
    {
        return WJUtils.IsInAppPurchased(StoreTemplate.Tem("MilkDrink").IapId, StoreTemplate.Tem("GetAll").IapId);
    }

    // 视频遮罩是否能免费使用的标志
    public static bool IsEnableVideoGetFree()
    {
        // Reads a flag from the last character of GetAll's store description: an empty description
        // becomes "1" and enables it, an ending of '0' disables it, and any other ending enables
        // it, including the "unknown" returned when the product is not in the list.
        bool isEnable = false;
        string isEnableStr = GetProductDescription(StoreTemplate.Tem("GetAll").IapId);
        isEnableStr = isEnableStr == string.Empty ? "1" : isEnableStr;
        
        if (isEnableStr[isEnableStr.Length - 1]=='0')
        {
            isEnable = false;
        }
        else
        {
            isEnable = true;
        }
        return isEnable;
    }
    //***************

    public static string GetIapGetAllPrice()
    {
        return GetProductPriceByIapId(StoreTemplate.Tem("GetAll").IapId);
    }

    public static string GetIapGamePrice()
    {
        return GetProductPriceByIapId(StoreTemplate.Tem("Game").IapId);
    }

    public static string GetIapItemPrice()
    {
        return GetProductPriceByIapId(StoreTemplate.Tem("Item").IapId);
    }

    //无广告的价格
    public static string GetIapNoAdsPrice()
    {
        return GetProductPriceByIapId(StoreTemplate.Tem("NoAds").IapId);
    }

    public static string GetIapDressPrice()
    {
        return GetProductPriceByIapId(StoreTemplate.Tem("Dress").IapId);
    }

    public static string GetIapPonyPrice()
    {
        return GetProductPriceByIapId(StoreTemplate.Tem("Pony").IapId);
    }

    public static string GetIapIslandPrice(string key)
    {
        // Takes any StoreTemplate key, so it prices products that have no dedicated getter.
        return GetProductPriceByIapId(StoreTemplate.Tem(key).IapId);
    }
    //***************

    public static void ShowAds(AdsPosition adPos)
    {
        if (IsAdsRemoved())
            return;

        // Recorded only when ads are not removed, so otherwise GetAdsLastPos keeps the previous
        // side.
        s_lastAdPos = adPos;
        // Top passes -1 and Bottom -2 as the vertical argument, while both use -2 horizontally.
        int offsety = (adPos==AdsPosition.Top?-1:-2);
        WJUtils.ShowAds(GOOGLE_ADS_ID, '5', -2, offsety);
    }

    public static AdsPosition GetAdsLastPos()
    {
        return s_lastAdPos;
    }

    public static void ShowAdsLastPos()
    {
        ShowAds(s_lastAdPos);
    }

    //获取当前广告尺寸(px)
    public static Vector2 GetAdsRealSize()
    {
        // A zero size when ads are removed lets layout code skip the banner; GetAdsRealSizeNgui
        // converts this value, so it is zero as well.
        if (IsAdsRemoved())
            return Vector2.zero;
        return WJUtils.GetAdsRealSize('5');
    }
    //获取当前广告尺寸转换为Ngui(自动适应界面尺寸)(px)
    public static Vector2 GetAdsRealSizeNgui()
    {
        Vector2 nguiReal = WJUtils.Pixel2Ngui(GetAdsRealSize());
        return nguiReal;
    }

    public static bool IsAdsRemoved()
    {
        return WJUtils.IsAdsRemoved();
    }

    public static bool IsAdsReallyVisible()
    {
        return WJUtils.IsAdsReallyVisible();
    }

    //内部自动限制与广告上边缘距离
    public static void SetUIAnchorOffsetByAds(string[] anchorGoPaths)
    {
        // Each call moves the mask height and each listed anchor's pixelOffset.y 40% of the way
        // toward their targets (0.6 old plus 0.4 new), so the layout reaches its final place only
        // over repeated calls.
        bool isAdsShow = IsAdsReallyVisible();

        //取得非子树父物体为root, 如: UI Root
        //这里只考虑取UI Root下面的GameObject
        GameObject uiRoot = GameObject.Find("UI Root");
        // Requires an object named UI Root; the mask and all anchor paths are resolved as its
        // children.
        Transform rootTransform = uiRoot.transform;

        //获取AdsMask的Transform, 可以为空
        GameObject maskGo = null;
        Transform maskTransform = rootTransform.Find("AdsMask");
        if(maskTransform)
            maskGo = maskTransform.gameObject;

        //用于设置的y偏移
        float offsety = 0;
        
        //设置UIAnchor的pixel y偏移
        if (isAdsShow)
        {
            //获取广告放置方位(top or bottom)
            Common.AdsPosition adType = GetAdsLastPos();

            //取得当前尺寸
            Vector2 adSize = GetAdsRealSizeNgui();

            //添加mask
            if (null == maskGo)
            {
                GameObject goPrefab = Resources.Load("UI/AdsMask") as GameObject;
                maskGo = NGUITools.AddChild(uiRoot, goPrefab);
                // Moves the new mask 100 units back along Z from where AddChild placed it.
                maskGo.transform.localPosition -= new Vector3(0, 0, 100);
                maskGo.name = "AdsMask";

                Debug.Log("maskGo.localPosition  ======= " + maskGo.transform.localPosition);
            }

            //根据ads类型设置mask的anchor(设置side[uianchor], 及设置pivot)
            UIAnchor maskAnchor = maskGo.GetComponent<UIAnchor>();
            UISprite maskSprite = maskGo.GetComponent<UISprite>();
            // Example: a mask height of 100 and a banner 90 NGUI units tall gives 0.6*100 + 0.4*90
            // = 96; the width is always 1536.
            maskSprite.SetDimensions(1536, (int)(maskSprite.height * 0.6f + 0.4f * adSize.y));
            if (adType == AdsPosition.Bottom)
            {
                maskAnchor.side = UIAnchor.Side.Bottom;
                maskSprite.pivot = UIWidget.Pivot.Bottom;
            }
            else
            {
                maskAnchor.side = UIAnchor.Side.Top;
                maskSprite.pivot = UIWidget.Pivot.Top;
            }
            maskGo.SetActive(true);
            maskAnchor.enabled = true;

            //获取真实广告的尺寸用于设置pixelOffset.y的偏移(像素)
            offsety = -GetAdsRealSize().y;
            if (adType == AdsPosition.Bottom)
                offsety = -offsety;
        }
        else //隐藏整个block层
        {
            //设置mask anchor
            if (null != maskGo)
            {
                UIAnchor maskAnchor = maskGo.GetComponent<UIAnchor>();
                UISprite maskSprite = maskGo.GetComponent<UISprite>();
                // With no visible banner the mask is kept but its height shrinks to 60% on each
                // call (100, 60, 36), and offsety stays 0 so anchors ease back toward zero.
                maskSprite.SetDimensions(1536, (int)(maskSprite.height * 0.6f));
                maskAnchor.enabled = true;
            }
        }

        //设置UIAnchor的pixel y偏移
        foreach (string anchorGoPath in anchorGoPaths)
        {
            // Paths not found under UI Root are skipped; a found object without a UIAnchor would
            // throw on the next line.
            if (rootTransform.Find(anchorGoPath) == null)
                continue;

            UIAnchor tempAnchor = rootTransform.Find(anchorGoPath).GetComponent<UIAnchor>();
            if (tempAnchor.pixelOffset.y != offsety)
            {
                // Example: pixelOffset.y of 0 with a target of 100 becomes 40, then 64, then 78.4
                // on later calls.
                tempAnchor.pixelOffset.y = tempAnchor.pixelOffset.y * 0.6f + 0.4f * offsety;
                tempAnchor.enabled = true;
            }
        }
    }
    //***************

    //存储游戏中播放声音的ID, 以便进行Stop
    private static Dictionary<string, int> s_soundIds = new Dictionary<string, int>();
    /// <summary>
    /// Real time of the last play allowed for each key by PlaySoundEffectByInterval.
    /// </summary>
    protected static Dictionary<string, float> mSoundLastPlayTime = new Dictionary<string,float>();

    #region chartboost
    public static void ShowChartBoost(bool forceCount = false, bool forceShow = false, WJUtils.ChartboostLocation location = WJUtils.ChartboostLocation.LevelComplete)
    {
        ChartBoostCheckCounterAndShow(forceCount, forceShow, location);
    }

    static int s_chartBoostCount = 0;

    /// <summary>
    /// Public timer compared against 45 before an interstitial is shown and reset to 0 after each
    /// one.
    /// </summary>
    public static float s_chartBoostInterval = 0f;

    public static void ChartBoostAddCounter()
    {
        s_chartBoostCount ++;
    }
    
    public static void ChartBoostCheckCounterAndShow(bool forceCount = false, bool forceShow = false, WJUtils.ChartboostLocation location = WJUtils.ChartboostLocation.LevelComplete)
    {
        // With ads removed only forceShow gets through; forceCount alone is not enough.
        if (WJUtils.IsAdsRemoved() && !forceShow)
            return;

        // Shows when the interval has reached 45 or either flag is set, then restarts the interval
        // at 0.
        if (s_chartBoostInterval >= 45f || forceCount || forceShow)
        {

            Debug.Log("show chart boost integration.");
            WJUtils.CallAction_Void(WJPlugin.AndroidFuncID.AFID_ShowChartboost);
            s_chartBoostInterval = 0f;
        }
    }
    #endregion

    //获取GetProductByIapId的Price
    public static string GetProductPriceByIapId(List<object> productInfoList, string iapId)
    {
        Dictionary<string, object> productInfo;
        // Linear search by productID; each entry must be a dictionary holding productID and
        // productPrice as strings or the cast or lookup throws, and "unknown" is returned when
        // nothing matches.
        foreach (object productInfoData in productInfoList)
        {
            productInfo = (Dictionary<string, object>)productInfoData;
            if ((string)productInfo["productID"] == iapId)
            {
                return (string)productInfo["productPrice"];
            }
        }
        return "unknown";
    }
    public static string GetProductPriceByIapId(string iapId)
    {
        // Fetches a fresh product list from WJUtils on every call.
        return GetProductPriceByIapId(WJUtils.GetProductInfoList(), iapId);
    }

    //获取GetProductByIapId的Description
    public static string GetProductDescription(List<object> productInfoList, string iapId)
    {
        Dictionary<string, object> productInfo;
        foreach (object productInfoData in productInfoList)
        {
            productInfo = (Dictionary<string, object>)productInfoData;
            if ((string)productInfo["productID"] == iapId)
            {
                //为了兼容，，，呃
                if(productInfo.ContainsKey("productDescription"))
                    return (string)productInfo["productDescription"];
                else
                    return string.Empty;
            }
        }
        return "unknown";
    }
    public static string GetProductDescription(string iapId)
    {
        return GetProductDescription(WJUtils.GetProductInfoList(), iapId);
    }

    #region ----------SoundEffect3D----------
    static public void PlaySoundEffect3D(GameObject go, string soundKey, bool isloop, 
                                         float minDis, float maxDis, float volume, float delay, int audioSourceIndex = 0)
    {
        UnityEngine.AudioSource _audioSource;
        // Uses the AudioSource at audioSourceIndex, or adds one new source with playOnAwake off
        // when there are too few. Index 2 on an object with one source therefore adds and uses a
        // second source. The source is added before the key check, so an unknown key still leaves
        // it attached.
        AudioSource[] _audioSourceArray = go.GetComponents<AudioSource>();
        if (_audioSourceArray.Length <= audioSourceIndex)
        {
            _audioSource = go.AddComponent<AudioSource>();
            _audioSource.playOnAwake = false;
        }
        else
            _audioSource = _audioSourceArray[audioSourceIndex];
        SoundTemplate st;
        if (!SoundTemplate.Dic ().TryGetValue(soundKey, out st)) 
        {
            Debug.Log("not found SoundEffect key:" + soundKey);
            return;
        }
    
        // Name may list several clip paths separated by ':'; one is picked at random for each
        // play.
        string[] strArray = st.Name.Split(':');
        _audioSource.clip = Resources.Load<AudioClip>(strArray[WJUtils.RandomInt(strArray.Length)]);
    
        _audioSource.loop = isloop;
        _audioSource.volume = volume;
        // Linear rolloff keeps full volume inside minDis and fades to silence at maxDis.
        _audioSource.rolloffMode = AudioRolloffMode.Linear;
        _audioSource.minDistance = minDis;
        _audioSource.maxDistance = maxDis;
    
        _audioSource.PlayDelayed(delay);

    }
    static public void PlaySoundEffect3D(GameObject go, string soundKey, int audioSourceIndex = 0)
    {
        SoundTemplate st;
        if (!SoundTemplate.Dic ().TryGetValue(soundKey, out st)) 
        {
            Debug.Log("not found SoundEffect key:" + soundKey);
            return;
        }
        // Uses the template's loop, volume and delay with Unity's default AudioSource distances.
        PlaySoundEffect3D(go, soundKey, st.IsLoop, 1f, 500f, st.Volume, st.Delay, audioSourceIndex);
    }
    
    static public void StopSoundEffect3D(GameObject go, int audioSourceIndex = -1)
    {
        // An index of -1 stops every AudioSource on the object, and an index past the last source
        // is ignored.
        AudioSource[] _audioSourceArray = go.GetComponents<AudioSource>();
        if (audioSourceIndex == -1)
        {
            foreach (AudioSource audioSource in _audioSourceArray)
            {
                audioSource.Stop();
            }
        }
        else if (audioSourceIndex < _audioSourceArray.Length)
            _audioSourceArray[audioSourceIndex].Stop();
    }
    #endregion
    
    public static int PlaySoundEffect( string soundKey )
    {
        SoundTemplate st;
        if(!SoundTemplate.Dic().TryGetValue(soundKey, out st))
        {
            Debug.LogWarning("not found SoundEffect key:" + soundKey);
            return -1;
        }
        
        // Uses the delay, loop flag and volume stored in the sound's template and returns the
        // playing ID, or -1.
        return PlaySoundEffect(soundKey, st.Delay, st.IsLoop, st.Volume, false, st);
    }
    
    public static void PlaySoundEffectOneShot( string soundKey )
    {
        SoundTemplate st;
        if(!SoundTemplate.Dic().TryGetValue(soundKey, out st))
        {
            Debug.LogWarning("not found SoundEffect key:" + soundKey);
            return ;
        }
        
        // One-shot plays return no ID and are never stored in s_soundIds, so they cannot be
        // stopped, paused or found by key.
        PlaySoundEffect(soundKey, st.Delay, st.IsLoop, st.Volume, true, st);
    }
    
    public static int PlaySoundEffect(string soundKey, float delay, bool isLoop = false, float volume = 1f, bool bOneShot = false, SoundTemplate st = null)
    {
        int retID = -1;
        // The template is looked up only when the caller passes none, so the wrappers above avoid
        // a second lookup.
        if(null == st && !SoundTemplate.Dic().TryGetValue(soundKey, out st))
        {
            Debug.LogWarning("not found SoundEffect key:" + soundKey);
            return -1;
        }
        
        string[] strArray = st.Name.Split(':');
        if(strArray.Length == 0)
        {
            Debug.LogWarning("播放声音失败: " + soundKey);
            return -1;
        }
        
        // The int overload of Random.Range excludes its upper bound, so any listed name can be
        // picked; an empty piece, such as the middle of "a::b", fails the next check.
        string sndName = strArray[Random.Range(0, strArray.Length)];
        if(sndName == string.Empty)
        {
            Debug.LogWarning("播放声音失败: " + soundKey);
            return -1;
        }
        
        //判断是否播放当前soundKey
        if(st.MutexSoundID != string.Empty)
        {
            // MutexSoundID is a comma-separated key list: if any of those keys is still playing,
            // this sound is skipped and -1 returned.
            strArray = st.MutexSoundID.Split(',');
            for(int i = 0; i < strArray.Length; ++i)
            {
                if(IsPlaySoundEffect(strArray[i]))
                {
                    return -1;
                }
            }
        }
        
        //判断是否播放当前soundKey同时把互斥的soundKey stop掉
        if(st.MutexAndStopSoundID != string.Empty)
        {
            // Keys in MutexAndStopSoundID are stopped before playing so this sound replaces them;
            // keys never played are ignored by StopSoundEffect.
            strArray = st.MutexAndStopSoundID.Split(',');
            for(int i = 0; i < strArray.Length; ++i)
            {
                StopSoundEffect(strArray[i]);
            }
        }
        
        //开始播放声音
        if(bOneShot)
        {
            WJSound2D.PlayEffectOneShot(sndName, volume);
        }
        else
        {
            retID = WJSound2D.PlayEffect(sndName, isLoop, volume, delay);
            // Only a valid ID is stored; a failed play leaves the key's previous ID in place.
            if(retID != -1)
            {
                if(s_soundIds.ContainsKey(soundKey))
                    s_soundIds[soundKey] = retID;
                else
                    s_soundIds.Add(soundKey, retID);
            }
        }
        
        return retID;
    }
    
    public static int PlaySoundEffectByInterval(string soundKey, float interval)
    {
        SoundTemplate st;
        if(!SoundTemplate.Dic().TryGetValue(soundKey, out st))
        {
            Debug.Log("not found SoundEffect key:" + soundKey);
            return -1;
        }
        
        return PlaySoundEffectByInterval(soundKey, interval, st.Delay, st.IsLoop, st.Volume);
    }
    
    //根据禁止之间播放相同的soundKey进行播放声音控制
    public static int PlaySoundEffectByInterval(string soundKey, float interval, float delay, bool isLoop, float volume)
    {
        //已经播放过
        if(mSoundLastPlayTime.ContainsKey(soundKey))
        {
            // Plays only when more than interval seconds of real time have passed since the last
            // allowed play. Example: with interval 2 and a last play at 10.0, a call at 11.5
            // returns -1 and a call at 12.1 plays and stores 12.1. The time is stored before
            // playing, so a play blocked by a mutex still restarts the wait.
            if(mSoundLastPlayTime[soundKey]+interval<Time.realtimeSinceStartup)
            {
                mSoundLastPlayTime[soundKey] = Time.realtimeSinceStartup;
                return PlaySoundEffect(soundKey, delay, isLoop, volume, false, null);
            }
        }
        //没播放过
        else
        {
            // The first call for a key always passes the interval check.
            mSoundLastPlayTime.Add(soundKey, Time.realtimeSinceStartup);
            return PlaySoundEffect(soundKey, delay, isLoop, volume, false, null);
        }
        return -1;
    }
    
    public static void StopSoundEffect(string soundKey)
    {
        // Does nothing for a key that has never had a non-one-shot play.
        if(s_soundIds.ContainsKey(soundKey))
            StopSoundEffect(s_soundIds[soundKey]);
    }
    
    public static void StopSoundEffect(int soundId)
    {
        WJSound2D.StopEffect(soundId);
    }
    
    public static WJSound2D.PlayingEffectInfo FindSound(string soundKey)
    {
        WJSound2D.PlayingEffectInfo retInfo = null;
        
        // Returns null for keys with no stored ID; otherwise it returns what WJSound2D reports for
        // the last stored ID.
        if(s_soundIds.ContainsKey(soundKey))
        {
            retInfo = FindSound(s_soundIds[soundKey]);
        }
        
        return retInfo;
    }
    
    public static WJSound2D.PlayingEffectInfo FindSound(int soundId)
    {
        return WJSound2D.FindEffect(soundId);
    }
    
    public static bool IsPlaySoundEffect(string soundKey)
    {
        bool isPlay = false;
        
        // False for keys with no stored ID; an ID whose sound has ended is passed to WJSound2D
        // unchanged.
        if(s_soundIds.ContainsKey(soundKey))
        {
            isPlay = IsPlaySoundEffect(s_soundIds[soundKey]);
        }
        
        return isPlay;
    }
    
    public static bool IsPlaySoundEffect(int soundId)
    {
        return WJSound2D.IsPlaying(soundId);
    }
    
    
    public static void PauseEffect(int soundId)
    {
        WJSound2D.PauseEffect(soundId);
    }
    
    public static void PauseEffect(string soundKey)
    {
        if(s_soundIds.ContainsKey(soundKey))
            PauseEffect(s_soundIds[soundKey]);
    }
    
    public static void ResumeEffect(int soundId)
    {
        WJSound2D.ResumeEffect(soundId);
    }
    
    public static void ResumeEffect(string soundKey)
    {
        if(s_soundIds.ContainsKey(soundKey))
            ResumeEffect(s_soundIds[soundKey]);
    }

    //显示粒子系统
    //name是"FxPrefab/Effect_Dot"这种类型，见Resources下文件夹，以此方式实例化
    public static ParticleSystem ShowParticles(string name, GameObject parent, float destroyDelay = -1f, bool isSoundEffect = false)
    {
        ParticleSystem ps;
        // name is a Resources path, and with a null parent the prefab is created unparented; the
        // prefab root must carry a ParticleSystem or ps is null and later lines throw.
        if(parent != null)
        {
            ps = WJUtils.InstantiatePrefab(name, parent).GetComponent<ParticleSystem>();
        }
        else
        {
            ps = WJUtils.InstantiatePrefab(name).GetComponent<ParticleSystem>();
        }

        // A delay of zero or less, including the default -1, adds no auto-destroy and leaves the
        // particles alive.
        if(destroyDelay > 0)
        {
            ps.gameObject.AddComponent<WJAutoDestroy>().Delay = destroyDelay;
        }
        
        if(isSoundEffect)
        {
            // The sound key comes from the last path segment, so FxPrefab/Effect_Dot plays
            // Particles:Effect_Dot.
            string particleName = name.Substring(name.LastIndexOf('/') + 1);
            PlaySoundEffect("Particles:" + particleName);
        }

        return ps;
    }
    
    //首次评价
    public static void ShowFirstTimeRate()
    {
        // The saved PlayerPrefs flag limits this prompt to once per install; it is set right after
        // FirstTimeRating is called, whatever that call does.
        if(PlayerPrefs.GetInt("first_rate_show", 0) == 0)
        {
            WJUtils.FirstTimeRating(Common.RATE_TITLE, Common.RATE_MESSAGE, Common.RATE_URL);
            
            PlayerPrefs.SetInt("first_rate_show", 1);
            PlayerPrefs.Save();
        }
    }

    public static GameObject InstantiateDump(string prefabFullpath)
    {
        // The loaded resource must be a GameObject prefab, or goNew is null and the label search
        // throws.
        GameObject goNew = Object.Instantiate(Resources.Load(prefabFullpath)) as GameObject;

        //替换新的控件，统一根据Str模板替换文本，以@开头的UILabel
        UILabel[] goLabels = goNew.GetComponentsInChildren<UILabel>();
        foreach(UILabel lbl in goLabels)
        {
            // The StringsTemplate key is the full label name including the leading @.
            if(lbl.name.StartsWith("@"))
                lbl.text = StringsTemplate.Tem(lbl.name).text;
        }

        return goNew;
    }

    //将UIPanel名字对应的Prefab加入父节点, Dump入口
    //添加后的Prefab会自动copy全局材质和渲染层
    public static GameObject InstantiateDump(string prefabFullpath, GameObject parent, bool layerFollowParent = true)
    {
        // The prefab is created and relabelled first, then passed to parent.AddChild.
        return parent.AddChild(InstantiateDump(prefabFullpath), layerFollowParent);
    }
}
