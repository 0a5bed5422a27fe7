/*
 * Checks LoadingScene.GotoScene against UnityStandIn's record of loaded scenes. The loading scene
 * loads at once and the target loads once the given time has passed. A request made while loading
 * is ignored.
 */
using UnityEngine;
using Xunit;

public class SceneChangeTests : StandInTest
{
    [Fact]
    public void GotoSceneAsksForTheLoadingSceneThenTheTargetAfterTheTime()
    {
        LoadingScene.GotoScene("P051", "LoadingScene", 1f);
        Assert.Equal(new[] { "LoadingScene" }, UnityStandIn.LoadedScenes);
        Assert.True(LoadingScene.IsLoading);

        // At 0.9 of the 1 s wait only the loading scene has loaded.
        UnityStandIn.Advance(0.9f);
        Assert.Equal(new[] { "LoadingScene" }, UnityStandIn.LoadedScenes);
        Assert.True(LoadingScene.IsLoading);

        UnityStandIn.Advance(0.2f);
        Assert.Equal(new[] { "LoadingScene", "P051" }, UnityStandIn.LoadedScenes);
        Assert.False(LoadingScene.IsLoading);
        Assert.Empty(UnityStandIn.Exceptions);
    }

    [Fact]
    public void ASceneAskedForWhileLoadingIsIgnoredAndOneAfterIsTaken()
    {
        LoadingScene.GotoScene("P051", "LoadingScene", 1f);
        UnityStandIn.Advance(0.5f);
        // Made 0.5 s into the first load, this request is dropped, and only P051 follows the
        // loading scene.
        LoadingScene.GotoScene("P001", "LoadingScene", 1f);
        UnityStandIn.Advance(1f);
        Assert.Equal(new[] { "LoadingScene", "P051" }, UnityStandIn.LoadedScenes);

        // Once the first load has finished, a new request goes through the whole sequence again.
        LoadingScene.GotoScene("P001", "LoadingScene", 1f);
        UnityStandIn.Advance(1.1f);
        Assert.Equal(new[] { "LoadingScene", "P051", "LoadingScene", "P001" }, UnityStandIn.LoadedScenes);
        Assert.False(LoadingScene.IsLoading);
    }
}
