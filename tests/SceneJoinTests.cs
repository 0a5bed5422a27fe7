using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

public class SceneJoinTests : StandInTest
{
    /// <summary>PBaseScene plays music and loads scenes by the page a scene reports, so each page has one scene class, named after it.</summary>
    [Fact]
    public void EachPageHasOneSceneThatReportsIt()
    {
        MethodInfo getPageNum = typeof(PBaseScene).GetMethod("GetPageNum", BindingFlags.Instance | BindingFlags.NonPublic);
        GameObject holder = new GameObject("PBase");
        holder.SetActive(false);
        var pages = typeof(PBaseScene).Assembly.GetTypes()
            .Where(t => t.IsSubclassOf(typeof(PBaseScene)) && !t.IsAbstract)
            .Select(t => new { Scene = t.Name, Page = (PBaseScene.PageNumber)getPageNum.Invoke(holder.AddComponent(t), null) })
            .ToList();

        Assert.Equal(Enum.GetValues(typeof(PBaseScene.PageNumber)).Cast<PBaseScene.PageNumber>().OrderBy(p => p), pages.Select(p => p.Page).OrderBy(p => p));
        Assert.All(pages, p => Assert.Equal(p.Page + "Scene", p.Scene));
    }
}
