/*
 * Checks that a panda manager restores the child's choices when a later scene builds its panda.
 * Each test builds a panda from slash-separated part paths and lets a manager change it. The
 * choice goes into GameProgressDate, the first panda is destroyed and a frame is run. A new panda
 * and manager then have to show the saved state.
 */
using UnityEngine;
using Xunit;

/// <summary>The panda managers keep what the child chose (clothes, a hair cut) from one scene to the next through the saved progress.</summary>
public class PandaTests : StandInTest
{
    /// <summary>The named parts a panda manager looks up, as a scene's panda holds them.</summary>
    static GameObject Panda(params string[] paths)
    {
        // An extra root object named PBase is made on every call and is not parented to the panda.
        new GameObject("PBase");
        GameObject panda = new GameObject("Panda");
        // Inactive, so a manager added later does not Awake until the test has added the part
        // components and activates the panda.
        panda.SetActive(false);
        foreach (string path in paths)
        {
            Transform parent = panda.transform;
            // Each path segment reuses a child that already exists, so shared prefixes make one
            // branch. For example, "DressUp/Tshirt/Tshirt_1" and "DressUp/Tshirt/Tshirt_3" give
            // one DressUp/Tshirt with two children, and "Head/Eyes/EyesClose" and "Head/Mouth"
            // share a single Head.
            foreach (string name in path.Split('/'))
            {
                Transform child = parent.Find(name) ?? new GameObject(name).transform;
                child.SetParent(parent, false);
                parent = child;
            }
        }
        return panda;
    }

    static GameObject Find(GameObject root, string name) { return WJUtils.FindGameObjectByName(root, name); }

    [Fact]
    public void AChosenDressIsShownSavedAndPutOnAgainInTheNextScene()
    {
        string[] parts = { "Head/Eyes/EyesClose", "Head/Mouth", "Body", "DressUp/Tshirt/Tshirt_1", "DressUp/Tshirt/Tshirt_3" };
        GameObject panda = Panda(parts);
        Find(panda, "Tshirt_1").AddComponent<UITexture>();
        Find(panda, "Tshirt_3").AddComponent<UITexture>();
        P005PandaManager manager = panda.AddComponent<P005PandaManager>();
        panda.SetActive(true);
        // With nothing saved, the manager shows Tshirt_1 and hides Tshirt_3 when the panda is
        // enabled.
        Assert.True(Find(panda, "Tshirt_1").activeSelf);
        Assert.False(Find(panda, "Tshirt_3").activeSelf);

        manager.PutonDress(PBasePandaManager.E_DressUpType.Tshirt, "Tshirt_01");
        Assert.Equal("Tshirt_01", GameProgressDate.Instance.GetDress("Tshirt"));

        Object.Destroy(panda);
        // Destroy takes effect only at the end of a frame, so a frame runs before the next panda,
        // which has the same part names, is built.
        UnityStandIn.Frame();
        GameObject next = Panda(parts);
        Find(next, "Tshirt_1").AddComponent<UITexture>();
        Find(next, "Tshirt_3").AddComponent<UITexture>();
        next.AddComponent<P005PandaManager>();
        next.SetActive(true);
        // The saved "Tshirt_01" makes the new manager swap which T-shirt child is shown.
        Assert.False(Find(next, "Tshirt_1").activeSelf);
        Assert.True(Find(next, "Tshirt_3").activeSelf);
        UnityStandIn.Advance(0.6f);
        // The shown dress is expected to reach full alpha within 0.6 s.
        Assert.Equal(1f, Find(next, "Tshirt_3").GetComponent<UITexture>().alpha, 3);
        Assert.Empty(UnityStandIn.Exceptions);
    }

    [Fact]
    public void TheHairCutInTheWashSceneIsRebuiltInTheBedroom()
    {
        GameObject p003 = Panda("Head/Eyes/EyesClose", "Head/Mouth/MouthClose", "Head/Mouth/MouthDaze", "Head/Hair/Fewhair", "Body/Foot/LeftFoot",
                                "Body/Foot/RightFoot", "HairTotal/Hair_01/Piece_01", "HairTotal/Hair_02/Piece_02");
        foreach (string piece in new[] { "Piece_01", "Piece_02" })
        {
            Find(p003, piece).AddComponent<MeshFilter>();
            Find(p003, piece).AddComponent<MeshCollider>();
        }
        foreach (string part in new[] { "EyesClose", "LeftFoot", "RightFoot" })
            Find(p003, part).AddComponent<UITexture>();
        Find(p003, "MouthClose").AddComponent<UITexture>();
        Find(p003, "MouthDaze").AddComponent<UITexture>();
        P003PandaManager cutter = p003.AddComponent<P003PandaManager>();
        p003.SetActive(true);
        // One frame lets the manager finish starting before the test changes the hair.
        UnityStandIn.Frame();

        // The child cuts: the first strand turns, and its piece keeps one triangle of the quad.
        Find(p003, "Hair_01").transform.localEulerAngles = new Vector3(0, 0, 30);
        Find(p003, "Piece_01").GetComponent<MeshFilter>().mesh = new Mesh
        {
            vertices = new[] { new Vector3(-0.5f, -0.5f, 0), new Vector3(-0.5f, 0.5f, 0), new Vector3(0.5f, 0.5f, 0) },
            uv = new[] { new Vector2(0, 0), new Vector2(0, 1), new Vector2(1, 1) },
            triangles = new[] { 0, 1, 2 },
        };
        // Marks Hair_02 as shaved in the progress, apart from the mesh change made to Hair_01.
        GameProgressDate.Instance.ChangeShaverHair("Hair_02");
        // What the wash scene's Next button does.
        cutter.SaveHairCutDate();
        GameProgressDate.Instance.SetIsChangedHair();
        Object.Destroy(p003);
        UnityStandIn.Frame();

        GameObject p019 = Panda("Head/Eyes/EyesClose", "Head/Mouth", "Head/Hair/Fewhair", "Body/Foot",
                                "HairTotal/Hair_01/Piece_01", "HairTotal/Hair_02/Piece_02");
        // The bedroom pieces get renderers as well as filters, and Fewhair gets a renderer too.
        foreach (string piece in new[] { "Piece_01", "Piece_02", "Fewhair" })
            Find(p019, piece).AddComponent<MeshRenderer>();
        foreach (string piece in new[] { "Piece_01", "Piece_02" })
            Find(p019, piece).AddComponent<MeshFilter>();
        p019.AddComponent<P019PandaManager>();
        p019.SetActive(true);

        // Because the changed-hair flag was set, the hair group is shown, and Hair_01 gets back
        // the 30 degree turn and the one-triangle mesh saved in the wash scene. The check covers
        // the triangle indices, the last vertex and the last UV.
        Assert.True(Find(p019, "HairTotal").activeSelf);
        Assert.Equal(new Vector3(0, 0, 30), Find(p019, "Hair_01").transform.localEulerAngles);
        Mesh rebuilt = Find(p019, "Piece_01").GetComponent<MeshFilter>().mesh;
        Assert.Equal(new[] { 0, 1, 2 }, rebuilt.triangles);
        Assert.Equal(new Vector3(0.5f, 0.5f, 0), rebuilt.vertices[2]);
        Assert.Equal(new Vector2(1, 1), rebuilt.uv[2]);
        // The strand marked as shaved stays hidden.
        Assert.False(Find(p019, "Hair_02").activeSelf);
        Assert.Empty(UnityStandIn.Exceptions);
    }

    [Fact]
    public void TheGameEndsWhileTheMouthIsClosingAndTheEndMouthStays()
    {
        GameObject panda = Panda("Head/Eyes/EyesClose", "Head/Eyes/EyesRed", "Head/Eyes/EyeLidsDown", "Head/Eyes/EyeLidsUp_01", "Head/Eyes/EyeLidsUp_02",
                                 "Head/Eyes/EyeBrows/EyeBrows_02", "Head/Eyes/EyeBrows/EyeBrows_03", "Head/Hair/Hair_01", "Head/Hair/Hair_02", "Head/HeadStar",
                                 "Head/Mouth/MouthHurt", "Head/Mouth/MouthOpen", "Head/Mouth/MouthSaliva", "Body/Arms/Arms_02", "Body/Arms/Arms_03");
        foreach (string part in new[] { "EyesClose", "EyeBrows_02", "EyeBrows_03", "MouthHurt", "MouthOpen", "MouthSaliva" })
            Find(panda, part).AddComponent<UITexture>();
        P020PandaManager manager = panda.AddComponent<P020PandaManager>();
        panda.SetActive(true);
        manager.PandaGuitarPlaying();
        // The mouth closes 0.2 s after the song starts and takes 0.3 s; the game ends half way.
        UnityStandIn.Advance(0.35f);
        UITexture closing = Find(panda, "MouthOpen").GetComponent<UITexture>();
        // At 0.35 s the mouth has faded for 0.15 of its 0.3 s, so its alpha must lie strictly
        // between its ends.
        Assert.InRange(closing.alpha, 0.01f, 0.99f);

        manager.PandaGameEnd();
        UnityStandIn.Advance(1f);
        // After the end, the saliva mouth is shown, and the open mouth whose fade was cut off is
        // hidden and stays hidden.
        Assert.True(Find(panda, "MouthSaliva").activeSelf);
        Assert.False(closing.gameObject.activeSelf);
        Assert.Empty(UnityStandIn.Exceptions);
    }
}
