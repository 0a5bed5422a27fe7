/*
 * Checks the static GameObjectPool: objects returned under a name are deactivated and handed back
 * in the order they were returned.
 */
using UnityEngine;
using Xunit;

public class PoolTests : StandInTest
{
    /// <summary>
    /// The pool dictionary is static and xUnit builds a new class instance for each test, so each
    /// test clears the pool first.
    /// </summary>
    public PoolTests() { GameObjectPool.ClearDictionary(); }

    [Fact]
    public void GetHandsBackReturnedObjectsFirstInFirstOutActiveUnderTheNewParent()
    {
        GameObject first = new GameObject("Soap"), second = new GameObject("Soap");
        GameObject parent = new GameObject("Parent");
        GameObjectPool.Return(first);
        GameObjectPool.Return(second);
        Assert.False(first.activeSelf);

        GameObject got = (GameObject)GameObjectPool.Get("Soap", parent, new Vector3(1, 2, 3));

        // The first object returned comes back first. It is activated, re-parented and placed at
        // the given local position, and the second Get gives the other object.
        Assert.Same(first, got);
        Assert.True(got.activeSelf);
        Assert.Same(parent.transform, got.transform.parent);
        Assert.Equal(new Vector3(1, 2, 3), got.transform.localPosition);
        Assert.Same(second, GameObjectPool.Get("Soap", parent, Vector3.zero));
    }

    [Fact]
    public void ClearDictionaryForgetsReturnedObjects()
    {
        GameObjectPool.Return(new GameObject("Soap"));
        GameObjectPool.ClearDictionary();
        Assert.Empty(GameObjectPool.pool);
    }
}
