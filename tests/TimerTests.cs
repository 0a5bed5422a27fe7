/*
 * Checks the timers that Schedule and WJAction add to a target object and register with a
 * Scheduler. The test constructor creates that Scheduler, and the tests read its scheduleList and
 * actionList. Each test counts callbacks while UnityStandIn.Advance moves the clock: delays,
 * repeats, progress from zero to one, the over event and removal. The remaining tests check that
 * pause, resume, stop and stop-by-name act only on the target, or on the named entry.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class TimerTests : StandInTest
{
    readonly Scheduler mScheduler;

    // The scene holds the Scheduler that Schedule and WJAction register with.
    public TimerTests() { mScheduler = new GameObject("Scheduler").AddComponent<Scheduler>(); }

    [Fact]
    public void ScheduleOnceRunsOnceAfterItsDelayAndThenRemovesItself()
    {
        GameObject target = new GameObject("Target");
        int calls = 0;
        // With a 0.5 s delay there is no call at 0.45 s, one by 0.6 s and still one at 1.6 s. By
        // then the Schedule component and its list entry are gone.
        Schedule.scheduleOnce(target, t => calls++, 0.5f);

        UnityStandIn.Advance(0.45f);
        Assert.Equal(0, calls);
        Assert.Single(mScheduler.scheduleList);
        UnityStandIn.Advance(0.15f);
        Assert.Equal(1, calls);
        UnityStandIn.Advance(1f);
        Assert.Equal(1, calls);
        Assert.Null(target.GetComponent<Schedule>());
        Assert.Empty(mScheduler.scheduleList);
        Assert.Empty(UnityStandIn.Exceptions);
    }

    [Fact]
    public void ARepeatingScheduleRunsEveryFixedStepAfterItsDelay()
    {
        int calls = 0;
        Schedule.schedule(new GameObject("Target"), t => calls++, 0.5f);

        UnityStandIn.Advance(0.45f);
        Assert.Equal(0, calls);
        UnityStandIn.Advance(0.55f);
        // After the 0.5 s delay the schedule runs once per fixed step, and the range 22 to 26
        // leaves slack around the count of steps in the remaining half second.
        Assert.InRange(calls, 22, 26);
    }

    [Fact]
    public void PauseResumeAndStopActOnTheTargetsSchedulesOnly()
    {
        GameObject a = new GameObject("A"), b = new GameObject("B");
        int callsA = 0, callsB = 0;
        // No delay is given, so both schedules start ticking right away.
        Schedule.schedule(a, t => callsA++);
        Schedule.schedule(b, t => callsB++);
        UnityStandIn.Advance(0.2f);

        // Only a's schedule stops counting; b keeps going, and resumeAllAction on Schedule starts
        // a's again.
        Schedule.pauseAllSchedule(a);
        int pausedAt = callsA, before = callsB;
        UnityStandIn.Advance(0.2f);
        Assert.Equal(pausedAt, callsA);
        Assert.True(callsB > before);

        Schedule.resumeAllAction(a);
        UnityStandIn.Advance(0.2f);
        Assert.True(callsA > pausedAt);

        Schedule.stopAllSchedule(a);
        int stoppedAt = callsA;
        before = callsB;
        UnityStandIn.Advance(0.2f);
        Assert.Equal(stoppedAt, callsA);
        Assert.True(callsB > before);
        Assert.Null(a.GetComponent<Schedule>());
        // After a is stopped only B's entry remains, as read from each entry's targetName.
        Assert.Equal(new[] { "B" }, mScheduler.scheduleList.ConvertAll(s => s.targetName));
    }

    [Fact]
    public void AnActionStepsItsProgressFromZeroToOneThenCallsOverOnceAndRemovesItself()
    {
        GameObject target = new GameObject("Target");
        List<float> progress = new List<float>();
        int over = 0;
        // A one-second action records each progress value it is given, and the over count tracks
        // its overCall.
        WJAction.runAction(target, p => progress.Add(p), 1f).overCall += () => over++;

        // At 0.9 s it is still registered and not over. By 1.2 s over has fired once and stays at
        // one at 1.7 s.
        UnityStandIn.Advance(0.9f);
        Assert.Equal(0, over);
        Assert.Single(mScheduler.actionList);
        UnityStandIn.Advance(0.3f);
        Assert.Equal(1, over);
        UnityStandIn.Advance(0.5f);
        Assert.Equal(1, over);

        // Progress starts exactly at 0, rises on every step and ends between 0.97 and 1.
        Assert.Equal(0f, progress[0]);
        Assert.InRange(progress[progress.Count - 1], 0.97f, 1f);
        for (int i = 1; i < progress.Count; i++) Assert.True(progress[i] > progress[i - 1]);
        Assert.Null(target.GetComponent<WJAction>());
        Assert.Empty(mScheduler.actionList);
    }

    [Fact]
    public void AnActionWaitsForItsDelay()
    {
        int steps = 0, over = 0;
        // With 0.5 and 0.5, no step runs by 0.45 s, and over has fired once by 1.15 s, which
        // covers both half seconds.
        WJAction.runAction(new GameObject("Target"), p => steps++, 0.5f, 0.5f).overCall += () => over++;

        UnityStandIn.Advance(0.45f);
        Assert.Equal(0, steps);
        UnityStandIn.Advance(0.7f);
        Assert.Equal(1, over);
    }

    [Fact]
    public void PauseResumeAndStopActOnTheTargetsActionsOnly()
    {
        GameObject a = new GameObject("A"), b = new GameObject("B");
        int stepsA = 0, overA = 0, stepsB = 0;
        WJAction.runAction(a, p => stepsA++, 1f).overCall += () => overA++;
        // b runs for 10 s, so it is still active through every check below.
        WJAction.runAction(b, p => stepsB++, 10f);
        UnityStandIn.Advance(0.2f);

        WJAction.pauseAllAction(a);
        int pausedAt = stepsA, before = stepsB;
        UnityStandIn.Advance(0.2f);
        Assert.Equal(pausedAt, stepsA);
        Assert.True(stepsB > before);

        WJAction.resumeAllAction(a);
        UnityStandIn.Advance(0.2f);
        Assert.True(stepsA > pausedAt);

        WJAction.stopAllAction(a);
        int stoppedAt = stepsA;
        // 1.5 s passes a's one-second length, so overA staying 0 shows that stopping does not fire
        // overCall.
        UnityStandIn.Advance(1.5f);
        Assert.Equal(stoppedAt, stepsA);
        Assert.Equal(0, overA);
        Assert.Null(a.GetComponent<WJAction>());
        Assert.Equal(new[] { "B" }, mScheduler.actionList.ConvertAll(x => x.targetName));
    }

    [Fact]
    public void StopByNameStopsOnlyTheNamedScheduleOrActionOfSeveralOnOneObject()
    {
        GameObject target = new GameObject("Target");
        int ticks = 0, blinks = 0, steps = 0, moves = 0;
        // Names are set on the returned schedule or action, and stop-by-name uses them to pick one
        // of several on the same target.
        Schedule.schedule(target, t => ticks++).scheduleName = "tick";
        Schedule.schedule(target, t => blinks++).scheduleName = "blink";
        WJAction.runAction(target, p => steps++, 10f).actionName = "step";
        WJAction.runAction(target, p => moves++, 10f).actionName = "move";
        UnityStandIn.Advance(0.2f);

        Schedule.stopScheduleByName(target, "tick");
        WJAction.stopActionByName(target, "step");
        int ticksAt = ticks, blinksAt = blinks, stepsAt = steps, movesAt = moves;
        UnityStandIn.Advance(0.2f);
        Assert.Equal(ticksAt, ticks);
        Assert.True(blinks > blinksAt);
        Assert.Equal(stepsAt, steps);
        Assert.True(moves > movesAt);
    }
}
