using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts on an empty scene, a clock at zero and empty PlayerPrefs in a folder of the tests' own.</summary>
public abstract class StandInTest
{
    static StandInTest()
    {
        Environment.SetEnvironmentVariable("UNITY_STANDIN_DATA", Path.Combine(Path.GetTempPath(), "pandacare-tests-" + Environment.ProcessId));
    }

    protected StandInTest()
    {
        UnityStandIn.Reset();
        WJPlugin.Calls.Clear();
        WJPlugin.Notifications.Clear();
    }
}
