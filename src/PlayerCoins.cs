/*
 * Keeps the top-screen coin label in step with the coin count held by GameProgressDate. Start
 * caches the child widgets and the starting balance. Update then polls the balance every frame
 * and, on a new change, refreshes the label and plays a floating label showing the difference;
 * gains also pulse the icon. Instance finds an existing widget or creates one from the GoldBox
 * prefab under Screen_Top. The shown value is capped at 99999.
 */
using UnityEngine;
using DG.Tweening;
using System.Globalization;
public class PlayerCoins : MonoBehaviour
{
    private static PlayerCoins _instance;
    private UILabel coinsLab;
    private UILabel addCoinLabel;
    private Vector3 addCoinLabelEndPos;
    private int tempCoins;
    /// <summary>
    /// The setter writes the label with thousands separators and the same 99999 cap.
    /// </summary>
    private int TempCoins
    {
        get
        {
            return tempCoins;
        }

        set
        {
            tempCoins = value;
            coinsLab.text = string.Format("{0:N0}", Mathf.Min(99999, tempCoins));
        }
    }
    /// <summary>
    /// Last balance that was animated, so the same change is not played twice.
    /// </summary>
    private int LastCoinsCount;
    private Tween CoinsTween;

    /// <summary>
    /// Public, but Start replaces it with the child named Gold.
    /// </summary>
    public Transform coinsIconTF;
    private Vector3 coinsIconTFOriginScale;

    void Start()
    {
        coinsLab = WJUtils.FindGameObjectByNameInAllChildren(gameObject, "GoldLabel").GetComponent<UILabel>();
        coinsIconTF = WJUtils.FindGameObjectByNameInAllChildren(gameObject, "Gold").transform;
        coinsIconTFOriginScale = coinsIconTF.transform.localScale;

        addCoinLabel = WJUtils.FindGameObjectByName(gameObject, "AddCoin").GetComponent<UILabel>();
        // The label's placed position is the end point of both slide animations.
        addCoinLabelEndPos = addCoinLabel.transform.localPosition;
        LastCoinsCount = Singleton<GameProgressDate>.Instance.GetCoins();
        UpdateCoinLab();
    }

    void Update()
    {
        // Reads the shown number back, accepting the current culture's group separators that N0
        // adds: "12,345" becomes 12345.
        int uiCoins = int.Parse(coinsLab.text, NumberStyles.AllowThousands, CultureInfo.CurrentCulture);
        int datCoins = Singleton<GameProgressDate>.Instance.GetCoins();

        // When both the data and the label are at the cap, further gains have nothing to show.
        if (datCoins >= 99999 && uiCoins == 99999)
        {
            return;
        }
        // Example: label 100, last seen 100, data 150 gives a change of 50, shown as "50" in
        // green.
        if (uiCoins != datCoins && LastCoinsCount != datCoins)
        {
            TempCoins = Mathf.Min(99999, LastCoinsCount);
            int change = datCoins - LastCoinsCount;
            LastCoinsCount = datCoins;
            UpdateCoinLab();

            addCoinLabel.gameObject.SetActive(true);
            addCoinLabel.transform.DOKill();
            DOTween.Kill(addCoinLabel);
            addCoinLabel.text = "" + change;
            // Assigning a fresh colour also restores full alpha after the previous fade.
            addCoinLabel.color = change > 0 ? Color.green : Color.red;
            if (change > 0)
            {
                // A gain starts 50 units left and slides into place while fading over 0.5 s.
                // SetUpdate(true) runs these tweens on unscaled time, so they still play while
                // Time.timeScale is 0.
                addCoinLabel.transform.localPosition = addCoinLabelEndPos - new Vector3(50, 0);
                addCoinLabel.transform.DOLocalMoveX(addCoinLabelEndPos.x, 0.5f).SetEase(Ease.InOutSine).SetUpdate(true).OnComplete(delegate ()
                {
                    addCoinLabel.gameObject.SetActive(false);
                });
                DOTween.ToAlpha(() => addCoinLabel.color, x => addCoinLabel.color = x, 0, 0.5f).SetTarget(addCoinLabel).SetUpdate(true);

                // Killing and resetting the icon first keeps rapid gains from stacking scale; the
                // yoyo grows it by 0.05 and back over 0.4 s.
                coinsIconTF.transform.DOKill();
                coinsIconTF.transform.localScale = coinsIconTFOriginScale;
                coinsIconTF.transform.DOScale(coinsIconTFOriginScale + new Vector3(0.05f, 0.05f), 0.2f).SetLoops(2, LoopType.Yoyo).SetUpdate(true);
            }
            else
            {
                DOTween.ToAlpha(() => addCoinLabel.color, x => addCoinLabel.color = x, 0, 0.5f).SetTarget(addCoinLabel).SetUpdate(true);
                // A loss starts at the placed position and drops 50 units while fading.
                addCoinLabel.transform.localPosition = addCoinLabelEndPos;
                addCoinLabel.transform.DOLocalMoveY(addCoinLabelEndPos.y - 50, 0.5f).SetEase(Ease.InOutSine).SetUpdate(true).OnComplete(delegate ()
                {
                    addCoinLabel.gameObject.SetActive(false);
                });
            }
        }
    }

    public static PlayerCoins Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType<PlayerCoins>();
                if (_instance == null)
                {
                    _instance = PlayerCoins.CreateCoinsLabel();
                }
            }
            return _instance;
        }
    }
    /// <summary>
    /// Instantiates the prefab only when no instance is cached. Start runs later, so UpdateCoinLab
    /// must not be called before the widget has started.
    /// </summary>
    public static PlayerCoins CreateCoinsLabel()
    {
        if (_instance == null)
        {
            GameObject coinsBox = WJUtils.InstantiatePrefab("UI/Prefab/GoldBox", GameObject.Find("Screen_Top"));
            coinsBox.name = "GoldBox";
            _instance = coinsBox.AddComponent<PlayerCoins>();
        }
        return _instance;
    }
    public void UpdateCoinLab()
    {
        coinsLab.text = string.Format("{0:N0}", Mathf.Min(99999, Singleton<GameProgressDate>.Instance.GetCoins()));
    }
}
