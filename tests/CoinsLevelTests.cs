/*
 * Drives the coin-purchase dialog, the coin and level boxes and the achievements popup through
 * hand-built object trees, then checks what the player sees and what GameProgressDate records.
 * Each builder names children the way the component under test reads them and attaches the
 * component after them. It then runs a frame or advances time, so start-up has run before anything
 * is read. Progress is seeded through GameProgressDate before a builder runs. Later changes go
 * through ChangeCoins or ChangeExperience followed by a frame. Most tests end by expecting
 * UnityStandIn.Exceptions to be empty, so anything recorded there fails them.
 */
using UnityEngine;
using Xunit;

public class CoinsLevelTests : StandInTest
{
    static GameProgressDate Progress { get { return Singleton<GameProgressDate>.Instance; } }

    /// <summary>The dialog as BuyByCoinDialog.Popup makes it for a tile of its ScrollContainer, with the panda it dresses, shown.</summary>
    static BuyByCoinDialog PopupBuyByCoin(string key, bool isCoinEnough, out ScrollItem tile)
    {
        // A PBase object and a UI Root with Screen_Center/Panda give the dialog a panda to dress.
        // The Panda's DressUp branch holds a texture under the item's type and point names, and
        // the worn item is later read back through Progress.GetDress.
        new GameObject("PBase");
        GameObject center = Screens.Child(new GameObject("UI Root"), "Screen_Center");
        GameObject panda = Screens.Child(center, "Panda");
        string bindType = ScrollItemTemplate.Tem(key).Type;
        Screens.Child(Screens.Child(Screens.Child(panda, "DressUp"), bindType), ScrollItemTemplate.Tem(key).PointName, typeof(UITexture));
        panda.AddComponent<PBasePandaManager>();

        // The ScrollContainer gets a Types scroll view and a page named after the item's type,
        // with Grid/<key> as the tile. The tile starts Costed so a purchase can be seen moving it
        // to Normal.
        GameObject container = new GameObject("ScrollContainer");
        Screens.Child(container, "Types", typeof(UIScrollView));
        container.AddComponent<ScrollContainer>();
        GameObject page = Screens.Child(container, bindType);
        page.SetActive(false);
        tile = Screens.Child(Screens.Child(page, "Grid"), key).AddComponent<ScrollItem>();
        tile.CurState = ScrollItem.State.Costed;

        // Two branches: CoinEnough has buy and cancel buttons and a coin sprite whose Num label
        // shows the price; CoinNotEnough has cancel and a message label. IsCoinEnough decides
        // which one Show leaves active.
        GameObject go = Screens.Child(center, "BuyByCoinDialog");
        Screens.Child(go, "content", typeof(UIWidget));
        Screens.Child(go, "mask", typeof(UISprite));
        Screens.Child(go, "pos_icon", typeof(UITexture));
        GameObject enough = Screens.Child(go, "CoinEnough");
        Screens.Child(enough, "button_buy", typeof(UIButton));
        Screens.Child(enough, "button_cancel", typeof(UIButton));
        Screens.Child(Screens.Child(enough, "coin", typeof(UISprite)), "Num", typeof(UILabel));
        GameObject notEnough = Screens.Child(go, "CoinNotEnough");
        Screens.Child(notEnough, "button_cancel", typeof(UIButton));
        Screens.Child(notEnough, "notEnoughLabel", typeof(UILabel));

        BuyByCoinDialog dialog = go.AddComponent<BuyByCoinDialog>();
        dialog.LockKey = key;
        dialog.scrollTem = ScrollItemTemplate.Tem(key);
        dialog.mScrollItem = tile;
        dialog.IsCoinEnough = isCoinEnough;
        // Show runs with zero delay and ScaleOutback, then 0.1 s passes so the popup's first
        // frames have run before the caller inspects it.
        dialog.Show(0f, null, PopupBoxBase.PopupMode.ScaleOutback);
        UnityStandIn.Advance(0.1f);
        return dialog;
    }

    static PlayerCoins BuildCoins()
    {
        // Gold sprite, GoldLabel for the balance and an inactive AddCoin label for the change. The
        // frame after AddComponent lets PlayerCoins write the starting balance, which the gain
        // test reads as "100" straight away.
        GameObject box = new GameObject("GoldBox");
        Screens.Child(box, "Gold", typeof(UISprite));
        Screens.Child(box, "GoldLabel", typeof(UILabel));
        Screens.Child(box, "AddCoin", typeof(UILabel)).SetActive(false);
        PlayerCoins coins = box.AddComponent<PlayerCoins>();
        UnityStandIn.Frame();
        return coins;
    }

    static PlayerLevel BuildLevel()
    {
        // The slider gets its Foreground sprite as foregroundWidget, and LevelLabel shows the
        // level number. The frame lets PlayerLevel act on the saved level and experience,
        // including a promotion that is already due.
        GameObject box = new GameObject("LevelBox");
        Screens.Child(box, "Star", typeof(UISprite));
        GameObject slider = Screens.Child(box, "Slider", typeof(UISlider));
        slider.GetComponent<UISlider>().foregroundWidget = Screens.Child(slider, "Foreground", typeof(UISprite)).GetComponent<UISprite>();
        Screens.Child(box, "LevelLabel", typeof(UILabel));
        PlayerLevel level = box.AddComponent<PlayerLevel>();
        UnityStandIn.Frame();
        return level;
    }

    [Fact]
    public void BuyingByCoinSpendsTheCostDressesThePandaAndCloses()
    {
        // Seeding cost + 5 makes the expected remainder independent of the table price: a price of
        // 30 starts at 35 and must leave 5.
        int cost = ScrollItemTemplate.Tem("Tshirt_06").Costed;
        Progress.SaveCoins(cost + 5);
        ScrollItem tile;
        BuyByCoinDialog dialog = PopupBuyByCoin("Tshirt_06", true, out tile);
        GameObject enough = dialog.gameObject.FindGameObjectByName("CoinEnough");
        Assert.True(enough.activeSelf);
        Assert.False(dialog.gameObject.FindGameObjectByName("CoinNotEnough").activeSelf);
        // The Num label shows the template's Costed value as plain integer text.
        Assert.Equal(cost.ToString(), enough.FindComponent<UILabel>("Num").text);

        // One click on buy must take the price, mark the item bought by coin, turn the tile to
        // Normal and put Tshirt_06 on the panda's Tshirt slot, all before the click returns.
        enough.FindGameObjectByName("button_buy").SendMessage("OnClick");
        Assert.Equal(5, Progress.GetCoins());
        Assert.True(Progress.IsPurchasedByCoin("Tshirt_06"));
        Assert.Equal(ScrollItem.State.Normal, tile.CurState);
        Assert.Equal("Tshirt_06", Progress.GetDress("Tshirt"));

        // A second later the dialog is gone; Unity's equality makes a destroyed component compare
        // equal to null.
        UnityStandIn.Advance(1f);
        Assert.True(dialog == null);
        Assert.Empty(UnityStandIn.Exceptions);
    }

    [Fact]
    public void TooFewCoinsShowTheNotEnoughMessage()
    {
        // Only the CoinNotEnough branch shows, and its label carries the P019_tips text from
        // StringsTemplate.
        BuyByCoinDialog dialog = PopupBuyByCoin("Tshirt_06", false, out _);
        GameObject notEnough = dialog.gameObject.FindGameObjectByName("CoinNotEnough");
        Assert.True(notEnough.activeSelf);
        Assert.False(dialog.gameObject.FindGameObjectByName("CoinEnough").activeSelf);
        Assert.Equal(StringsTemplate.Tem("P019_tips").text, notEnough.FindComponent<UILabel>("notEnoughLabel").text);
        Assert.Empty(UnityStandIn.Exceptions);
    }

    [Fact]
    public void CoinsShowTheNewBalanceAndTheGainInGreen()
    {
        Progress.SaveCoins(100);
        PlayerCoins coins = BuildCoins();
        UILabel balance = coins.gameObject.FindComponent<UILabel>("GoldLabel");
        UILabel change = coins.gameObject.FindComponent<UILabel>("AddCoin");
        Assert.Equal("100", balance.text);

        // A gain of 50 moves the balance from 100 to 150 after one frame. AddCoin appears with the
        // unsigned amount "50", and only its green channel is compared with Color.green.
        Progress.ChangeCoins(50);
        UnityStandIn.Frame();
        Assert.Equal("150", balance.text);
        Assert.True(change.gameObject.activeSelf);
        Assert.Equal("50", change.text);
        Assert.Equal(Color.green.g, change.color.g);
    }

    [Fact]
    public void ASpendShowsTheLowerBalanceAndTheLossInRed()
    {
        Progress.SaveCoins(200);
        PlayerCoins coins = BuildCoins();
        UILabel change = coins.gameObject.FindComponent<UILabel>("AddCoin");

        // A spend of 120 from 200 leaves 80. The change label keeps the sign, "-120", and must be
        // red with zero green.
        Progress.ChangeCoins(-120);
        UnityStandIn.Frame();
        Assert.Equal("80", coins.gameObject.FindComponent<UILabel>("GoldLabel").text);
        Assert.Equal("-120", change.text);
        Assert.Equal(Color.red.r, change.color.r);
        Assert.Equal(0f, change.color.g);
    }

    [Fact]
    public void TheBalanceIsReadBackOnADeviceThatGroupsDigitsWithDots()
    {
        System.Globalization.CultureInfo old = System.Globalization.CultureInfo.CurrentCulture;
        // de-DE groups thousands with ".", so 12000 shows as "12.000". A gain of 50 must then come
        // out as "12.050", with "50" in AddCoin, and the grouped text must raise no exception.
        System.Globalization.CultureInfo.CurrentCulture = new System.Globalization.CultureInfo("de-DE");
        try
        {
            Progress.SaveCoins(12000);
            PlayerCoins coins = BuildCoins();
            UILabel balance = coins.gameObject.FindComponent<UILabel>("GoldLabel");
            Assert.Equal("12.000", balance.text);

            Progress.ChangeCoins(50);
            UnityStandIn.Frame();
            Assert.Equal("12.050", balance.text);
            Assert.Equal("50", coins.gameObject.FindComponent<UILabel>("AddCoin").text);
            Assert.Empty(UnityStandIn.Exceptions);
        }
        finally
        {
            // Restoring the culture in finally keeps dot grouping out of later tests, which expect
            // "99,999".
            System.Globalization.CultureInfo.CurrentCulture = old;
        }
    }

    [Fact]
    public void TheBalanceShownStopsAt99999()
    {
        Progress.SaveCoins(99990);
        PlayerCoins coins = BuildCoins();
        UILabel balance = coins.gameObject.FindComponent<UILabel>("GoldLabel");

        // 99990 + 500 would be 100490, but the shown balance stops at "99,999" in the default
        // culture's comma grouping.
        Progress.ChangeCoins(500);
        UnityStandIn.Frame();
        Assert.Equal("99,999", balance.text);

        // A second passes before the next gain. With the display already at the cap, another 500
        // leaves it unchanged, and AddCoin must stay hidden.
        UnityStandIn.Advance(1f);
        Progress.ChangeCoins(500);
        UnityStandIn.Advance(0.1f);
        Assert.Equal("99,999", balance.text);
        Assert.False(coins.gameObject.FindGameObjectByName("AddCoin").activeSelf);
        Assert.Empty(UnityStandIn.Exceptions);
    }

    [Fact]
    public void ReachingTheNextThresholdRaisesTheLevelGrantsItsAwardAndResetsExperience()
    {
        // Experience one short of the Level_01 threshold keeps the level at 0. Adding 1 reaches
        // it, so after a frame the level is 1, award_01 is granted but award_02 is not, and
        // experience restarts at 0.
        int threshold = SignRewardsTemplate.Tem("Level_01").Number;
        Progress.SaveExperience(threshold - 1);
        PlayerLevel level = BuildLevel();
        Assert.Equal(0, Progress.GetLevel());

        Progress.ChangeExperience(1);
        UnityStandIn.Frame();
        Assert.Equal(1, Progress.GetLevel());
        Assert.True(Progress.IsAchieve("award_01"));
        Assert.False(Progress.IsAchieve("award_02"));
        Assert.Equal(0, Progress.GetExperience());
        Assert.Equal("1", level.gameObject.FindComponent<UILabel>("LevelLabel").text);
    }

    [Fact]
    public void TheLevelStopsAtFive()
    {
        // Level 4 with experience already at Level_05's threshold is promoted to 5 while the box
        // starts, before any ChangeExperience, and award_05 comes with it.
        int top = SignRewardsTemplate.Tem("Level_05").Number;
        Progress.SaveLevel(4);
        Progress.SaveExperience(top);
        PlayerLevel level = BuildLevel();
        Assert.Equal(5, Progress.GetLevel());
        Assert.True(Progress.IsAchieve("award_05"));

        // Another full threshold of experience must not push the level past 5; the label still
        // reads "5" half a second later.
        Progress.ChangeExperience(top);
        UnityStandIn.Advance(0.5f);
        Assert.Equal(5, Progress.GetLevel());
        Assert.Equal("5", level.gameObject.FindComponent<UILabel>("LevelLabel").text);
        Assert.Empty(UnityStandIn.Exceptions);
    }

    [Fact]
    public void TheAchievementsPopupShowsAWonAwardWonAndAnotherLocked()
    {
        // award_01 is granted before the popup is built; award_02 is not.
        Progress.AchievedAward("award_01");
        GameObject go = new GameObject("Achievement");
        GameObject content = Screens.Child(go, "content", typeof(UIWidget));
        Screens.Child(go, "mask", typeof(UISprite));
        Screens.Child(go, "star_achievement", typeof(ParticleSystem));
        Screens.Child(go, "button_next", typeof(UIButton), typeof(UIAnchor));
        Screens.Child(go, "button_home", typeof(UIButton), typeof(UIAnchor));
        // Each entry gets a shadow button, an award sprite and a star holding a levelLabel before
        // AchieveItem is attached.
        foreach (string award in new[] { "award_01", "award_02" })
        {
            GameObject item = Screens.Child(content, award);
            Screens.Child(item, "shadow", typeof(UIButton));
            Screens.Child(item, "award", typeof(UISprite));
            Screens.Child(Screens.Child(item, "star"), "levelLabel", typeof(UILabel));
            item.AddComponent<AchieveItem>();
        }
        go.AddComponent<Achievement>();
        UnityStandIn.Advance(1f);

        // After a second the popup has paused the game, so Time.timeScale is expected at 0. A won
        // entry shows its award sprite and hides its shadow; a locked one shows shadow and star
        // and hides the award.
        Assert.Equal(0f, Time.timeScale);
        GameObject won = go.FindGameObjectByName("award_01"), locked = go.FindGameObjectByName("award_02");
        Assert.True(won.FindGameObjectByName("award").activeSelf);
        Assert.False(won.FindGameObjectByName("shadow").activeSelf);
        Assert.False(locked.FindGameObjectByName("award").activeSelf);
        Assert.True(locked.FindGameObjectByName("shadow").activeSelf);
        Assert.True(locked.FindGameObjectByName("star").activeSelf);
        Assert.Empty(UnityStandIn.Exceptions);
    }
}
