/*
 * Drives the game menu and the photo panel as a player would. Each test builds the named children,
 * adds the screen components, counts their events with handlers and sends the messages a tap
 * sends. Waits such as the menu's opening use UnityStandIn's simulated time.
 */
using UnityEngine;
using Xunit;

/// <summary>The game menu and the photo panel: their prefabs' buttons reach the game's handlers by name.</summary>
public class MenuSnapshotTests : StandInTest
{
    /// <summary>
    /// Finds the button anywhere under the root and sends it OnClick, so its component reacts as it
    /// would to a tap.
    /// </summary>
    static GameObject Click(GameObject root, string button)
    {
        GameObject go = root.FindGameObjectByName(button);
        go.SendMessage("OnClick");
        return go;
    }

    [Fact]
    public void TheMenuOpensWithItsMaskAndHandsItsButtonsOnUntilATapOutsideClosesIt()
    {
        GameObject menu = new GameObject("GameMenu");
        // Kept inactive while the children and handlers are added, because components on an
        // inactive object do not Awake until it is activated.
        menu.SetActive(false);
        foreach (string name in new[] { "but_menu_open", "but_home", "but_take_photo" })
            Screens.Child(menu, name, typeof(UIButton));
        menu.AddComponent<LBPopupMenu>();
        PopupMenu popup = menu.AddComponent<PopupMenu>();
        int home = 0, photo = 0, opened = 0, closed = 0;
        popup.OnClickGoHome += () => home++;
        popup.OnClickTakePhoto += () => photo++;
        popup.OnMenuOpen += () => opened++;
        popup.OnMenuClose += () => closed++;
        menu.SetActive(true);
        UnityStandIn.Frame();
        // The test builds no Mask, so this child comes from the menu components, and it starts
        // hidden while the menu is closed.
        GameObject mask = menu.FindGameObjectByName("Mask");
        Assert.False(mask.activeSelf);

        Click(menu, "but_menu_open");
        // 0.4 s lets the opening finish before the open state and the mask's 0.3 alpha are
        // checked.
        UnityStandIn.Advance(0.4f);
        Assert.True(LBPopupMenu.Current.IsOpen);
        Assert.True(mask.activeSelf);
        Assert.Equal(0.3f, mask.GetComponent<UISprite>().alpha, 3);

        Click(menu, "but_home");
        Assert.Equal(1, home);

        mask.SendMessage("OnPress", true);
        UnityStandIn.Advance(0.4f);
        Assert.False(LBPopupMenu.Current.IsOpen);
        Assert.False(mask.activeSelf);

        Click(menu, "but_menu_open");
        // The photo button is expected to close the menu by itself, with no time advanced.
        Click(menu, "but_take_photo");
        Assert.Equal(1, photo);
        Assert.False(LBPopupMenu.Current.IsOpen);
        // Over the whole run there are two opens and two closes: the outside tap and the photo
        // button.
        Assert.Equal(new[] { 2, 2 }, new[] { opened, closed });
        Assert.Empty(UnityStandIn.Exceptions);
    }

    [Fact]
    public void ThePhotoPanelShowsTheShotSharesItsSavedFileAndReportsClose()
    {
        GameObject panel = new GameObject("Snapshot");
        Screens.Child(panel, "Photo", typeof(UITexture));
        foreach (string name in new[] { "ButtonShare", "ButtonClose" })
            Screens.Child(panel, name, typeof(UIButton));
        panel.AddComponent<LBSnapshot>();
        Snapshot snapshot = panel.AddComponent<Snapshot>();
        // The panel was active when the components were added, so their Awake ran at once and is
        // expected to hide it.
        Assert.False(panel.activeSelf);
        int closes = 0;
        snapshot.OnClickClose += () => closes++;

        Texture2D shot = WJUtils.CaptureScreen(null, false);
        LBSnapshot.Current.ShowSnapshot(shot);
        Assert.True(panel.activeSelf);
        Assert.Same(shot, panel.FindComponent<UITexture>("Photo").mainTexture);

        Click(panel, "ButtonShare");
        // The path is read after the click and must equal the one passed to the share call, whose
        // second argument is empty.
        string path = WJUtils.SaveLastScreenshot(false);
        Assert.Contains("SharePhoto(" + path + ", )", WJPlugin.Calls);
        Assert.True(System.IO.File.Exists(path));

        Click(panel, "ButtonClose");
        Assert.Equal(1, closes);
        Assert.False(panel.activeSelf);
    }
}
