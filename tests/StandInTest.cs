using System;
using System.Collections.Generic;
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

/// <summary>A store that answers paid and restores and lists what the test gives it; put in place for one test.</summary>
sealed class PaidBilling : IWJBilling, IDisposable
{
    readonly IWJBilling mOld = WJPlugin.Billing;
    public readonly List<string> Restored = new List<string>();
    public readonly List<object> ProductList = new List<object>();

    public PaidBilling() { WJPlugin.Billing = this; }
    public void Dispose() { WJPlugin.Billing = mOld; }

    public void Purchase(string iapId, Action<bool> done) { done(true); }
    public void Restore(Action<List<string>> done) { done(Restored); }
    public List<object> Products() { return ProductList; }

    public static Dictionary<string, object> Product(string id, string price, string description = null)
    {
        Dictionary<string, object> p = new Dictionary<string, object> { { "productID", id }, { "productPrice", price } };
        if (description != null) p["productDescription"] = description;
        return p;
    }
}
