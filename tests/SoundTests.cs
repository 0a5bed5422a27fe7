/*
 * Exercises Common's sound-effect calls by key. PlaySoundEffect returns an id, or -1 when it plays
 * nothing. IsPlaySoundEffect and FindSound then look the sound up by key or by that id.
 * UnityStandIn.Advance moves the clock so the tests can see a clip end and an interval pass, each
 * test starting from the reset state StandInTest sets up.
 */
using UnityEngine;
using Xunit;

public class SoundTests : StandInTest
{
    [Fact]
    public void PlayedKeyIsFoundAndStopPauseResumeActOnIt()
    {
        int id = Common.PlaySoundEffect("P001:water");
        Assert.NotEqual(-1, id);
        Assert.True(Common.IsPlaySoundEffect("P001:water"));
        Assert.Equal(id, Common.FindSound("P001:water").Id);

        // A paused sound is no longer reported as playing but stays tracked; only StopSoundEffect
        // removes it from FindSound.
        Common.PauseEffect("P001:water");
        Assert.False(Common.IsPlaySoundEffect("P001:water"));
        Assert.NotNull(Common.FindSound("P001:water"));
        Common.ResumeEffect("P001:water");
        Assert.True(Common.IsPlaySoundEffect("P001:water"));

        Common.StopSoundEffect("P001:water");
        Assert.False(Common.IsPlaySoundEffect("P001:water"));
        Assert.Null(Common.FindSound("P001:water"));
    }

    [Fact]
    public void AnEffectThatDoesNotLoopEndsAfterItsClip()
    {
        int id = Common.PlaySoundEffect("Common:button");
        UnityStandIn.Advance(0.5f);
        // The button clip is expected to end somewhere between 0.5 s and 1.5 s after it starts.
        Assert.True(Common.IsPlaySoundEffect(id));
        UnityStandIn.Advance(1f);
        Assert.False(Common.IsPlaySoundEffect(id));
    }

    [Fact]
    public void MutexSkipsWhileTheOtherPlaysAndMutexAndStopReplacesIt()
    {
        int first = Common.PlaySoundEffect("P040:yeah");
        Assert.NotEqual(-1, first);
        // While the first P040:yeah still plays, a second play of that key is refused with -1.
        Assert.Equal(-1, Common.PlaySoundEffect("P040:yeah"));
        Assert.True(Common.IsPlaySoundEffect(first));

        int shampoo = Common.PlaySoundEffect("P005:shampoclick");
        // A second P005:shampoclick is not refused: it stops the first and returns a new playing
        // id.
        int again = Common.PlaySoundEffect("P005:shampoclick");
        Assert.NotEqual(-1, again);
        Assert.False(Common.IsPlaySoundEffect(shampoo));
        Assert.True(Common.IsPlaySoundEffect(again));
    }

    [Fact]
    public void OneShotsAreNotTrackedAndUnknownKeysGiveMinusOne()
    {
        Common.StopSoundEffect("Common:button");
        Common.PlaySoundEffectOneShot("Common:button");
        // A one-shot leaves nothing under its key, so neither lookup finds it.
        Assert.False(Common.IsPlaySoundEffect("Common:button"));
        Assert.Null(Common.FindSound("Common:button"));
        Assert.Equal(-1, Common.PlaySoundEffect("Nowhere:nothing"));
        Assert.Equal(-1, Common.PlaySoundEffectByInterval("Nowhere:nothing", 1f));
    }

    [Fact]
    public void PlayByIntervalBlocksInsideItsInterval()
    {
        // Worked times: the first play is at 100 s. The second, at 101.5 s, falls inside the 2 s
        // interval and gets -1. The third, at 102.1 s, is past it and plays.
        UnityStandIn.Advance(100f, 1f);
        Assert.NotEqual(-1, Common.PlaySoundEffectByInterval("P002:water", 2f));
        UnityStandIn.Advance(1.5f);
        Assert.Equal(-1, Common.PlaySoundEffectByInterval("P002:water", 2f));
        UnityStandIn.Advance(0.6f);
        Assert.NotEqual(-1, Common.PlaySoundEffectByInterval("P002:water", 2f));
    }
}
