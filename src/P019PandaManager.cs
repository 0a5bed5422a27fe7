using UnityEngine;
using DG.Tweening;
using System;

/// <summary>
/// Panda that shows the saved custom hair and runs idle blink and limb-flash loops.
/// </summary>
public class P019PandaManager : PBasePandaManager
{
    private GameObject mFoot;
    private GameObject mLeftFoot;
    private GameObject mRightFoot;

    private GameObject mLeftHand;
    private GameObject mRightHand;

    private GameObject mHairTotal;
    private GameObject mHair;
    private GameObject mFewhair;

    public P019PandaManager()
    {

    }

    override protected void SuperAwake() 
    {
        base.SuperAwake();
        Initialize();
        // InitHair runs after Initialize because it needs mHairTotal and mFewhair.
        InitHair();
    }

    override protected void SuperStart()
    {
        base.SuperStart();
    }

    override protected void SuperDestroy()
    {
        base.SuperDestroy();
    }

    #region Private method ---
    // 初始化成员
    protected void Initialize()
    {
        mFoot = WJUtils.FindGameObjectByName(mBody, "Foot");
        mLeftFoot = WJUtils.FindGameObjectByName(mFoot, "LeftFoot");
        mRightFoot = WJUtils.FindGameObjectByName(mFoot, "RightFoot");
        mHairTotal = WJUtils.FindGameObjectByName(gameObject, "HairTotal");

        GameObject mArm = WJUtils.FindGameObjectByName(WJUtils.FindGameObjectByName(mBody, "Arms"), "Arms_01");
        mLeftHand = WJUtils.FindGameObjectByName(mArm, "LeftArm");
        mRightHand = WJUtils.FindGameObjectByName(mArm, "RightArm");

        mHair = WJUtils.FindGameObjectByName(mHead, "Hair");
        mFewhair = WJUtils.FindGameObjectByName(mHair, "Fewhair");
    }

    protected void InitHair()
    {
        Debug.Log("GameProgressDate.Instance.GetIsChangedHair() =====================  "+ GameProgressDate.Instance.GetIsChangedHair());
        // A saved value of 0 means the hair is unchanged, so the whole custom hair set stays
        // hidden. Any other value rebuilds it.
        if (GameProgressDate.Instance.GetIsChangedHair() == 0)
        {
            mHairTotal.SetActive(false);
        }
        else
        {
            mHairTotal.SetActive(true);
            ChangeHair();
            ChangeHairColor();
        }
    }
    #endregion

    public void PandaManager()
    {
        PandaMouth(WJUtils.FindGameObjectByName(mMouthes, "MouthHappy"), WJUtils.FindGameObjectByName(mMouthes, "MouthClose"));
        PandaBlinkClose();
        PandaFootFlex();
        PandaHandFelx();
    }

    // PandaManager 逻辑方法
    //改变熊状态 ------- Start
    //改变头发
    protected void ChangeHair()
    {
        Debug.Log("ChangeHair");
        // Each child of HairTotal is one strand, matched to saved data by its name. Strands that
        // were shaved are hidden.
        for (int i = 0; i < mHairTotal.transform.childCount; i++)
        {
            Transform mHairTransform = mHairTotal.transform.GetChild(i);
            if (GameProgressDate.Instance.IsShaverHair(mHairTransform.name))
            {
                mHairTransform.gameObject.SetActive(false);
            }
            else
            {

                string mHairAngle = GameProgressDate.Instance.GetHairAngle(mHairTransform.name);
                mHairTransform.localEulerAngles = GameUtils.String2Vector3(mHairAngle);

                // Vertices and UVs are split on '/', and triangle indices on '_'. For example,
                // "0_1_2" becomes {0,1,2}. A bad number throws in int.Parse.
                string[] MeshVertices = GameProgressDate.Instance.GetHairMeshVertices(mHairTransform.name).Split('/');
                string[] Meshuv = GameProgressDate.Instance.GetHairMeshuv(mHairTransform.name).Split('/');
                string[] MeshTriangles = GameProgressDate.Instance.GetHairMeshTriangles(mHairTransform.name).Split('_');

                Vector3[] newVertices = new Vector3[MeshVertices.Length];
                Vector2[] newUV = new Vector2[Meshuv.Length];
                int[] newTriangles = new int[MeshTriangles.Length];

                for (int j = 0; j < MeshVertices.Length; j++)
                {
                    newVertices[j] = GameUtils.String2Vector3(MeshVertices[j]);
                }

                for (int k = 0; k < Meshuv.Length; k++)
                {
                    newUV[k] = GameUtils.String2Vector2(Meshuv[k]);
                }

                for (int m = 0; m < MeshTriangles.Length; m++)
                {
                    newTriangles[m] = int.Parse(MeshTriangles[m]);
                }

                Mesh mm = new Mesh();
                mm.vertices = newVertices;
                mm.uv = newUV;
                // Triangles are assigned last. Unity checks the indices against the vertex array
                // that is already set, so this order matters.
                mm.triangles = newTriangles;
                // The rebuilt mesh goes on the strand's first child, which must have a MeshFilter.
                mHairTransform.GetChild(0).GetComponent<MeshFilter>().mesh = mm;


            }
        }
        mFewhair.SetActive(true);
    }

    //改变头发颜色
    protected void ChangeHairColor()
    {
        // Every piece of every strand gets its own saved texture, looked up by the piece's name.
        // This includes strands hidden as shaved.
        foreach (Transform mHair in mHairTotal.transform)
        {
            foreach (Transform mHairChild in mHair.transform)
            {
                mHairChild.GetComponent<Renderer>().material.SetTexture("_DrawTex", GameUtils.GetTextureFrom(mHairChild.gameObject.name));
            }
        }
        mFewhair.GetComponent<Renderer>().material.SetTexture("_DrawTex", GameUtils.GetTextureFrom(mFewhair.gameObject.name));
    }
    //改变熊状态 ------- End
    
    #region Out effect ---
    private void PandaFootFlex()
    {
        PandaLeftFootFlex();
        PandaRightFootFlex();
    }
    private void PandaLeftFootFlex()
    {
        // Random.Range with int arguments gives whole seconds from 0 to 9. Each limb picks its own
        // delay.
        float time = UnityEngine.Random.Range(0, 10);
        Invoke("PandaLeftFootFlexDelay", time);
    }
    private void PandaLeftFootFlexDelay()
    {
        // The alpha goes to 0 and back over 0.1 s per leg, making a flash of about 0.2 s. The
        // completion callback reschedules the next flash, so the loop repeats for as long as the
        // object lives.
        DOTween.ToAlpha(() => mLeftFoot.GetComponent<UITexture>().color, x => mLeftFoot.GetComponent<UITexture>().color = x, 0f, 0.1f).SetLoops(2, LoopType.Yoyo).OnComplete(() =>
        {
            PandaLeftFootFlex();
            // Alpha is forced back to 1 after the yoyo, so no partial fade is left behind.
            mLeftFoot.GetComponent<UITexture>().color = new Color(1, 1, 1, 1); ;
        });
    }
    private void PandaRightFootFlex()
    {
        float time = UnityEngine.Random.Range(0, 10);
        Invoke("PandaRightFootFlexDelay", time);
    }
    private void PandaRightFootFlexDelay()
    {
        DOTween.ToAlpha(() => mRightFoot.GetComponent<UITexture>().color, x => mRightFoot.GetComponent<UITexture>().color = x, 0f, 0.1f).SetLoops(2, LoopType.Yoyo).OnComplete(() =>
        {
            PandaRightFootFlex();
            mRightFoot.GetComponent<UITexture>().color = new Color(1, 1, 1, 1); ;
        });
    }
    private void PandaHandFelx()
    {
        PandaLeftHandFelx();
        PandaRighttHandFelx();
    }
    private void PandaLeftHandFelx()
    {
        float time = UnityEngine.Random.Range(0, 10);
        Invoke("PandaLeftHandFelxDelay", time);
    }
    private void PandaLeftHandFelxDelay()
    {
        DOTween.ToAlpha(() => mLeftHand.GetComponent<UITexture>().color, x => mLeftHand.GetComponent<UITexture>().color = x, 0f, 0.1f).SetLoops(2, LoopType.Yoyo).OnComplete(() =>
        {
            PandaLeftHandFelx();
            mLeftHand.GetComponent<UITexture>().color = new Color(1, 1, 1, 1); ;
        });
    }
    private void PandaRighttHandFelx()
    {
        float time = UnityEngine.Random.Range(0, 10);
        Invoke("PandaRighttHandFelxDelay", time);
    }
    private void PandaRighttHandFelxDelay()
    {
        DOTween.ToAlpha(() => mRightHand.GetComponent<UITexture>().color, x => mRightHand.GetComponent<UITexture>().color = x, 0f, 0.1f).SetLoops(2, LoopType.Yoyo).OnComplete(() =>
        {
            PandaRighttHandFelx();
            mRightHand.GetComponent<UITexture>().color = new Color(1, 1, 1, 1); ;
        });
    }
    #endregion
}
