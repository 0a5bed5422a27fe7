/*
 * Checks that a tool pressed and released without moving returns to its start and tells its
 * OnGoBack listeners once. The press handlers run with a UICamera current touch set, and finally
 * clears it so later tests see no touch. Half a second of advance lets the return finish before
 * position, scale and IsGoback are checked.
 */
using UnityEngine;
using Xunit;

public class DragTests : StandInTest
{
    [Fact]
    public void AToolPressedAndReleasedInOneFrameGoesBackAndRaisesOnGoBack()
    {
        GameObject root = new GameObject("UI Root", typeof(UIRoot));
        Screens.Child(root, "Camera", typeof(Camera), typeof(UICamera));
        GameObject tool = Screens.Child(root, "Tool", typeof(UISprite));
        tool.transform.localPosition = new Vector3(10f, 20f, 0f);
        DragObject drag = tool.AddComponent<DragObject>();
        int goBacks = 0;
        drag.OnGoBack += sender => { goBacks++; return true; };

        UICamera.currentTouch = new UICamera.MouseOrTouch();
        UICamera.currentTouchID = 0;
        try
        {
            tool.SendMessage("OnPress", true);
            tool.SendMessage("OnPress", false);
        }
        finally
        {
            UICamera.currentTouch = null;
            UICamera.currentTouchID = -1;
        }
        UnityStandIn.Advance(0.5f);

        Assert.Equal(1, goBacks);
        Assert.True(drag.IsGoback());
        Assert.Equal(new Vector3(10f, 20f, 0f), tool.transform.localPosition);
        Assert.Equal(Vector3.one, tool.transform.localScale);
        Assert.Empty(UnityStandIn.Exceptions);
    }
}
