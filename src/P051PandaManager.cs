using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;
using System;

public class P051PandaManager : PBasePandaManager
{
    /// <summary>
    /// 衣服
    /// </summary>
    private GameObject mClothes;

    /// <summary>
    /// 头饰
    /// </summary>
    private GameObject mHair;

    /// <summary>
    /// 头饰总体
    /// </summary>
    private GameObject mHairTotal;

    /// <summary>
    /// 头饰mesh
    /// </summary>
    private GameObject mFewhair;

    private GameObject mFoot;
    private GameObject mLeftFoot;
    private GameObject mRightFoot;
    private GameObject mLeftHand;
    private GameObject mRightHand;

    /// <summary>
    /// Initalize has to run before InitHair, which uses mHairTotal and mFewhair.
    /// </summary>
    protected override void SuperAwake()
    {
        base.SuperAwake();
        Initalize();
        InitHair();
    }

    protected override void SuperStart()
    {
        base.SuperStart();
        PandaMouth(WJUtils.FindGameObjectByName(mMouthes, "MouthHappy"), WJUtils.FindGameObjectByName(mMouthes, "MouthClose"), true);
        PandaBlinkClose();
        PandaFootFlex();
        PandaHandFelx();
      
    }

    protected override void SuperDestroy()
    {
        base.SuperDestroy();
    }

    /// <summary>
    /// 初始化模型
    /// </summary>
    protected void Initalize()
    {
        mFoot              = WJUtils.FindGameObjectByName(mBody, "Foot");
        mLeftFoot          = WJUtils.FindGameObjectByName(mFoot, "LeftFoot");
        mRightFoot         = WJUtils.FindGameObjectByName(mFoot, "RightFoot");
        mHairTotal         = WJUtils.FindGameObjectByName(this.gameObject, "HairTotal");
        // The body must contain Foot with LeftFoot/RightFoot, and Arms/Arms_01 with
        // LeftArm/RightArm. Otherwise the twitch tweens later hit null objects.
        GameObject mHand   = WJUtils.FindGameObjectByName(mBody, "Arms");
        GameObject mHands1 = WJUtils.FindGameObjectByName(mHand, "Arms_01");

        mLeftHand  = WJUtils.FindGameObjectByName(mHands1, "LeftArm");
        mRightHand = WJUtils.FindGameObjectByName(mHands1, "RightArm");
        mHair      = WJUtils.FindGameObjectByName(mHead, "Hair");
        mClothes   = WJUtils.FindGameObjectByName(this.gameObject, "DressUp");
        mHairTotal = WJUtils.FindGameObjectByName(this.gameObject, "HairTotal");
        mFewhair   = WJUtils.FindGameObjectByName(mHair, "Fewhair");
    }

    /// <summary>
    /// 设置发型
    /// </summary>
    protected void InitHair()
    {
        // 0 means the saved game has no hair change, so the whole saved hairstyle stays hidden.
        if (Singleton<GameProgressDate>.Instance.GetIsChangedHair() == 0)
        {
            mHairTotal.SetActive(false);
            return;
        }
        mHairTotal.SetActive(true);
        ChangeHair();
        ChangeHairColor();
    }

    /// <summary>
    /// 换衣服
    /// </summary>
    /// <param name="bodyName">服装文件夹名</param>
    /// <param name="clothName">服装名</param>
    protected void ChangeClothes(string bodyName, string clothName)
    {
        // The Resources path is the cloth name alone. An unknown name loads null and blanks the
        // texture.
        string Resources_F = string.Empty + clothName;
        GameObject Body = WJUtils.FindGameObjectByName(mClothes, bodyName);
        Body.GetComponent<UITexture>().mainTexture = Resources.Load(Resources_F) as Texture;
    }

    /// <summary>
    /// 换头发角度
    /// </summary>
    protected void ChangeHair()
    {
        for (int i = 0; i < mHairTotal.transform.childCount; i++)
        {
            Transform mHairChils = mHairTotal.transform.GetChild(i);
            // Shaved strands are hidden and get no mesh rebuild.
            if (Singleton<GameProgressDate>.Instance.IsShaverHair(mHairChils.name))
            {
                mHairChils.gameObject.SetActive(false);
                continue;
            }

            string mStrigAngle = Singleton<GameProgressDate>.Instance.GetHairAngle(mHairChils.name);
            mHairChils.localEulerAngles = GameUtils.String2Vector3(mStrigAngle);

            // Vertices and UVs are split on '/', triangle indices on '_'. Each index must be below
            // the vertex count, and the number of indices must be a multiple of 3.
            String[] v3String = Singleton<GameProgressDate>.Instance.GetHairMeshVertices(mHairChils.name).Split('/');
            String[] v2String = Singleton<GameProgressDate>.Instance.GetHairMeshuv(mHairChils.name).Split('/');
            String[] triString = Singleton<GameProgressDate>.Instance.GetHairMeshTriangles(mHairChils.name).Split('_');

            Vector3[] vertices = new Vector3[v3String.Length];
            Vector2[] uvs = new Vector2[v2String.Length];
            int[] tris = new int[triString.Length];

            for (int index = 0; index < v3String.Length; index++)
            {
                vertices[index] = GameUtils.String2Vector3(v3String[index]);
            }

            for (int index = 0; index < v2String.Length; index++)
            {
                uvs[index] = GameUtils.String2Vector2(v2String[index]);
            }

            for (int index = 0; index < triString.Length; index++)
            {
                tris[index] = int.Parse(triString[index]);
            }

            Mesh mesh = new Mesh();
            // Vertices go in before triangles, because Unity checks triangle indices against the
            // current vertices.
            mesh.vertices = vertices;
            mesh.uv = uvs;
            mesh.triangles = tris;
            // The rebuilt mesh goes to the first child of each strand only.
            mHairChils.GetChild(0).GetComponent<MeshFilter>().mesh = mesh;

        }
        mFewhair.SetActive(true);
    }

    /// <summary>
    /// 更换头发颜色
    /// </summary>
    protected void ChangeHairColor()
    {
        foreach (Transform mTrans in mHairTotal.transform)
        {
            foreach (Transform mthis in mTrans.transform)
            {

                // Every grandchild of HairTotal must have a Renderer. Using .material gives each
                // renderer its own material copy.
                mthis.GetComponent<Renderer>().material.SetTexture("_DrawTex", GameUtils.GetTextureFrom(mthis.gameObject.name));
            }
        }

        mFewhair.GetComponent<Renderer>().material.SetTexture("_DrawTex", GameUtils.GetTextureFrom(mFewhair.gameObject.name));
    }

    private void PandaFootFlex()
    {
        PandaLeftFootFlex();
        PandaRightFootFlex();
    }

    /// <summary>
    /// 左脚抖动动画
    /// </summary>
    private void PandaLeftFootFlex()
    {
        // The integer overload, so the delay is a whole number of seconds from 0 to 9. Each limb
        // gets its own delay, so they twitch out of step.
        float t = UnityEngine.Random.Range(0, 10);
        // Invoke looks the method up by name, so renaming the method stops the twitch without any
        // error.
        base.Invoke("PandaLeftFootFlexDelay", t);
    }

    private void PandaLeftFootFlexDelay()
    {
        // Fades to transparent and back in 0.2 s, then schedules the next twitch. The loop runs
        // for the object's lifetime, and each cycle resets the color to opaque white, overwriting
        // any tint.
        DOTween.ToAlpha(() => { return mLeftFoot.GetComponent<UITexture>().color; }, (x) => { mLeftFoot.GetComponent<UITexture>().color = x; }, 0.0F, 0.1f).SetLoops(2, LoopType.Yoyo).OnComplete(() => { PandaLeftFootFlex(); mLeftFoot.GetComponent<UITexture>().color = new Color(1, 1, 1, 1); });
    }

    /// <summary>
    /// 右脚抖动动画
    /// </summary>
    private void PandaRightFootFlex()
    {
        float t = UnityEngine.Random.Range(0, 10);
        base.Invoke("PandaRightFootFlexDelay", t);
    }

    private void PandaRightFootFlexDelay()
    {
        DOTween.ToAlpha(() => { return mRightFoot.GetComponent<UITexture>().color; }, (x) => { mRightFoot.GetComponent<UITexture>().color = x; }, 0.0F, 0.1f).SetLoops(2, LoopType.Yoyo).OnComplete(() => { PandaRightFootFlex(); mRightFoot.GetComponent<UITexture>().color = new Color(1, 1, 1, 1); });
    }

    private void PandaHandFelx()
    {
        PandaLeftHandFelx();
        PandaRighttHandFelx();
    }

    /// <summary>
    /// 左手抖动动画
    /// </summary>
    private void PandaLeftHandFelx()
    {
        float t = UnityEngine.Random.Range(0, 10);
        base.Invoke("PandaLeftHandFelxDelay", t);
    }

    private void PandaLeftHandFelxDelay()
    {
        DOTween.ToAlpha(() => { return mLeftHand.GetComponent<UITexture>().color; }, (x) => { mLeftHand.GetComponent<UITexture>().color = x; }, 0.0F, 0.1f).SetLoops(2, LoopType.Yoyo).OnComplete(() => { PandaLeftHandFelx(); mLeftHand.GetComponent<UITexture>().color = new Color(1, 1, 1, 1); });
    }

    /// <summary>
    /// 右手抖动动画
    /// </summary>
    private void PandaRighttHandFelx()
    {
        float t = UnityEngine.Random.Range(0, 10);
        base.Invoke("PandaRighttHandFelxDelay", t);
    }

    private void PandaRighttHandFelxDelay()
    {
        DOTween.ToAlpha(() => { return mRightHand.GetComponent<UITexture>().color; }, (x) => { mRightHand.GetComponent<UITexture>().color = x; }, 0.0F, 0.1f).SetLoops(2, LoopType.Yoyo).OnComplete(() => { PandaRighttHandFelx(); mRightHand.GetComponent<UITexture>().color = new Color(1, 1, 1, 1); });
    }
}
