/*
 * Pins GameUtils' parsing and comparison helpers to worked inputs, including full-width
 * parentheses and a non-digit that must throw FormatException.
 */
using System;
using UnityEngine;
using Xunit;

public class GameUtilsTests : StandInTest
{
    [Fact]
    public void VectorsAreReadWithFullWidthParentheses()
    {
        Assert.Equal(new Vector3(1, -2, 3), GameUtils.String2Vector3("（1,-2,3）"));
        Assert.Equal(new Vector2(4, 5), GameUtils.String2Vector2("（4,5）"));
    }

    [Fact]
    public void GetIntListSplitsDigitsAndRejectsAnythingElse()
    {
        Assert.Equal(new[] { 3, 0, 7 }, GameUtils.getIntList("307"));
        Assert.Throws<FormatException>(() => GameUtils.getIntList("3a"));
    }

    [Fact]
    public void CompareAbsIsTrueBeyondTheReferenceOnItsSideOrWhenTheReferenceIsNearZero()
    {
        // 5 beyond 3 and -4 beyond -3 are true; 2 and -2 short of them are false. A reference of
        // 0.005 counts as near zero and makes -5 true, while 0.02 does not.
        Assert.True(GameUtils.CompareAbs(5, 3));
        Assert.False(GameUtils.CompareAbs(2, 3));
        Assert.True(GameUtils.CompareAbs(-4, -3));
        Assert.False(GameUtils.CompareAbs(-2, -3));
        Assert.True(GameUtils.CompareAbs(-5, 0.005f));
        Assert.False(GameUtils.CompareAbs(-5, 0.02f));
    }
}
