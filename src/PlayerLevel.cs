/*
 * Shows experience progress and the player level, capped at 5, and drives level-ups. Each frame
 * Update compares the stored experience with thresholds read from SignRewardsTemplate under keys
 * made from "Level_0" plus the next level. Reaching the next threshold raises the level, grants
 * the matching award, resets experience to 0 and can show the LevelUp popup. Reaching the Level_05
 * threshold pins the level at 5 and grants award_05 only once. Instance finds or creates the
 * LevelBox widget under Screen_Top.
 */
using UnityEngine;
using DG.Tweening;
public class PlayerLevel : MonoBehaviour
{
    private static PlayerLevel _instance;
    private UISlider mExpSlider;
    private UILabel mLevelLab;
    private UISprite mStarSprite;
    private Vector3 mStarOriginScale;

    private int tempLevel;

    /// <summary>
    /// The setter writes the level label capped at 5.
    /// </summary>
    private int TempLevel
    {
        get
        {
            return tempLevel;
        }

        set
        {
            tempLevel = value;
            mLevelLab.text = string.Format("{0:N0}", Mathf.Min(5, tempLevel));
        }
    }

    /// <summary>
    /// Last experience value shown; a difference triggers the star pulse and the slider flash.
    /// </summary>
    private float LastExp;

    /// <summary>
    /// False unless a caller sets it, so level-ups apply without a popup by default.
    /// </summary>
    private bool isPopLevelUp;
    public bool IsPopLevelUp
    {
        get
        {
            return isPopLevelUp;
        }

        set
        {
            isPopLevelUp = value;
        }
    }

    void Start()
    {
        mStarSprite = WJUtils.FindGameObjectByName(gameObject, "Star").GetComponent<UISprite>();
        mStarOriginScale = mStarSprite.transform.localScale;

        mExpSlider = WJUtils.FindGameObjectByNameInAllChildren(gameObject, "Slider").GetComponent<UISlider>();
        mLevelLab = WJUtils.FindGameObjectByNameInAllChildren(gameObject, "LevelLabel").GetComponent<UILabel>();
        LastExp = Singleton<GameProgressDate>.Instance.GetExperience();
        UpdateExpSlider();
        UpdateLevelLabel();
    }

    void Update()
    {
        // Reads the shown level back from the label text.
        int uiLevel = int.Parse(mLevelLab.text.Replace(",", string.Empty));
        float datExp = Singleton<GameProgressDate>.Instance.GetExperience();

        if (uiLevel <= 5 && datExp < SignRewardsTemplate.Tem(new object[] { "Level_05" }).Number)
        {
            // The key uses the next level, capped at 5: at level 2 it reads "Level_03".
            if (datExp < SignRewardsTemplate.Tem(new object[] { "Level_0" + Mathf.Min(5, Singleton<GameProgressDate>.Instance.GetLevel() + 1).ToString() }).Number)
            {
                if (LastExp != datExp)
                {
                    // Stopping and resetting the tweens first keeps repeated gains from stacking
                    // scale or leaving the bar tinted.
                    mStarSprite.transform.DOKill();
                    mExpSlider.transform.DOKill();
                    mStarSprite.transform.localScale = mStarOriginScale;
                    mExpSlider.foregroundWidget.color = new Color(1, 1, 1, 1);
                    mStarSprite.transform.DOScale(mStarOriginScale + new Vector3(0.05f, 0.05f), 0.2f).SetLoops(2, LoopType.Yoyo).SetUpdate(true);

                    LastExp = datExp;
                    // Tints the bar to 200/255 grey and back over 0.4 s; without SetUpdate(true)
                    // this tween follows scaled time.
                    DOTween.To(() => mExpSlider.foregroundWidget.color, x => mExpSlider.foregroundWidget.color = x, new Color(200.0f / 255, 200.0f / 255, 200.0f / 255, 1), 0.2f).SetLoops(2, LoopType.Yoyo);

                    UpdateExpSlider();
                }

            }
            else
            {
                // Example: if Level_03 is 100 and experience reaches 100 at level 2, the level
                // becomes 3, award_03 is granted and experience is saved as 0, discarding anything
                // above the threshold. The new threshold is checked on the next frame.
                Singleton<GameProgressDate>.Instance.ChangeLevel(1);
                Singleton<GameProgressDate>.Instance.AchievedAward("award_0" + Singleton<GameProgressDate>.Instance.GetLevel());
                Singleton<GameProgressDate>.Instance.SaveExperience(0);
                if (IsPopLevelUp)
                {
                    PopLevelUp();
                }
                UpdateLevelLabel();
            }
        }
        else if (datExp >= SignRewardsTemplate.Tem(new object[] { "Level_05" }).Number)
        {
            // The level is saved as 5 on every frame while experience is at or above the cap; the
            // clamp of datExp affects only this local value.
            TempLevel = 5;
            datExp = SignRewardsTemplate.Tem(new object[] { "Level_05" }).Number;
            Singleton<GameProgressDate>.Instance.SaveLevel(5);
            if (!Singleton<GameProgressDate>.Instance.IsAchieve("award_05"))
            {
                Singleton<GameProgressDate>.Instance.AchievedAward("award_05");
                if (IsPopLevelUp)
                {
                    PopLevelUp();
                }
            }
            UpdateExpSlider();
        }
    }

    void PopLevelUp()
    {
        LevelUp.ShowLevelUp();
    }
    void UpdateExpSlider()
    {
        // Progress is experience, capped at the Level_05 threshold, divided by the next level's
        // threshold: 30 out of 120 gives 0.25. At level 5 the key stays Level_05, so the bar is
        // full once the cap is reached.
        mExpSlider.value = (float)Mathf.Min(SignRewardsTemplate.Tem(new object[] { "Level_05" }).Number, Singleton<GameProgressDate>.Instance.GetExperience()) / (float)SignRewardsTemplate.Tem(new object[] { "Level_0" + Mathf.Min(5, Singleton<GameProgressDate>.Instance.GetLevel() + 1).ToString() }).Number;
    }
    void UpdateLevelLabel()
    {
        mLevelLab.text = string.Format("{0:N0}", Mathf.Min(5, Singleton<GameProgressDate>.Instance.GetLevel()));
        Debug.Log("当前等级  ===== " + Singleton<GameProgressDate>.Instance.GetLevel());
    }

    public static PlayerLevel Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType<PlayerLevel>();
                if (_instance == null)
                {
                    _instance = PlayerLevel.CreateLevelLabel();
                }
            }
            return _instance;
        }
    }
    /// <summary>
    /// Instantiates the prefab only when no instance is cached, and adds the component that drives
    /// it.
    /// </summary>
    public static PlayerLevel CreateLevelLabel()
    {
        if (_instance == null)
        {
            GameObject coinsBox = WJUtils.InstantiatePrefab("UI/Prefab/LevelBox", GameObject.Find("Screen_Top"));
            coinsBox.name = "LevelBox";
            _instance = coinsBox.AddComponent<PlayerLevel>();
        }
        return _instance;
    }
}
