using UnityEngine;

using DG.Tweening;
using System.Collections.Generic;
using System;
public class P003PandaManager : PBasePandaManager
{
	private GameObject mHiarTotal;
	private GameObject mHair;
	private GameObject mEyesBg;
	private GameObject mArms;
	private GameObject mFewhair;
	private GameObject mEyeBrows;
	private GameObject mFoot;
	private GameObject mLeftFoot;
	private GameObject mRightFoot;
	private GameObject mLeftFootFlex;
	private GameObject mRightFootFlex;

	private Dictionary<string,Hair> HairDic;
	private Dictionary<string,Hair> HairChildDic;
	protected override void SuperAwake ()
	{
		base.SuperAwake ();
		Initalize ();
		InitHairMesh ();


	}
		
	protected override void SuperStart ()
	{
		base.SuperStart ();
		PandaGameStart ();
	}
	protected override void SuperDestroy ()
	{
		base.SuperDestroy ();

	}
	protected void Initalize ()
	{
		mHiarTotal = WJUtils.FindGameObjectByName (gameObject, "HairTotal");
		mHair = WJUtils.FindGameObjectByName (mHead, "Hair");
		mEyesBg = WJUtils.FindGameObjectByName (mEyes, "EyesBg");
		mArms = WJUtils.FindGameObjectByName (mBody, "Arms");
		mFewhair = WJUtils.FindGameObjectByName (mHair, "Fewhair");
		mEyeBrows = WJUtils.FindGameObjectByName (mEyes, "EyeBrows");
		mFoot = WJUtils.FindGameObjectByName (mBody, "Foot");
		mLeftFoot = WJUtils.FindGameObjectByName (mFoot, "LeftFoot");
		mRightFoot = WJUtils.FindGameObjectByName (mFoot, "RightFoot");
		mLeftFootFlex = WJUtils.FindGameObjectByName (mFoot, "LeftFoot_2");
		mRightFootFlex = WJUtils.FindGameObjectByName (mFoot, "RightFoot_2");

		HairDic = new Dictionary<string, Hair> ();
		HairChildDic = new Dictionary<string, Hair> ();

		// The keys are built as "Hair_0" plus i+1, so they match names up to Hair_09 only. A tenth
		// child would be keyed "Hair_010". Add throws if two keys repeat.
		for (int i = 0; i < mHiarTotal.transform.childCount; i++) {
			Hair hair = new Hair (mHiarTotal.transform.GetChild (i).localEulerAngles, mHiarTotal.transform.GetChild (i).localPosition);

			HairDic.Add("Hair_0"+(i+1),hair);

			// Each hair group must have at least one child. Child 0 is the hair piece whose
			// starting transform is recorded.
			Transform hairChildTran = mHiarTotal.transform.GetChild (i).GetChild (0);

			Hair hairChild = new Hair (hairChildTran.localEulerAngles, hairChildTran.localPosition);

			HairChildDic.Add("Hair_0"+(i+1),hairChild);
		}

	}
	protected void PandaGameStart ()
	{
		PandaBlinkClose ();
		PandaFootFlex ();
		PandaMouth (WJUtils.FindGameObjectByName (mMouthes, "MouthClose"), WJUtils.FindGameObjectByName (mMouthes, "MouthDaze"));
	}

	public void PandaSoapMoveIn ()
	{
		FadeOut (WJUtils.FindGameObjectByName (mEyes, "EyeLidsDown"), 1, 0.3f, delegate() {
			WJUtils.FindGameObjectByName (mEyes, "EyeLidsDown").SetActive (false);
		});
	}
	public void PandaWashSoap ()
	{
		BodyPartChange (WJUtils.FindGameObjectByName (mEyeBrows, "HappyBrows"));
		PandaMouth (WJUtils.FindGameObjectByName (mMouthes, "MouthSmile"), WJUtils.FindGameObjectByName (mMouthes, "MouthSmileClose"));
		FadeIn (WJUtils.FindGameObjectByName (mEyes, "EyeLidsDown"), 0.3f);
		BodyPartChange (WJUtils.FindGameObjectByName (mHair, "Hair_06"));
	}
	public void PandaGameEnd ()
	{
		StopPandaMouthBlink ();
		BodyPartChange (WJUtils.FindGameObjectByName (mMouthes, "MouthHaha"));
		mEyesBg.transform.DOLocalMoveY (mEyesBg.transform.localPosition.y + 20f, 0.2f);

		FadeOut (WJUtils.FindGameObjectByName (mArms, "RightArm"), 1, 0.1f);
		FadeIn (WJUtils.FindGameObjectByName (mArms, "Arm_good"), 0.1f);
	}

	/// <summary>
	/// 初始化头发Mesh
	/// </summary>
	protected void InitHairMesh(){
		// One 1x1 quad made of two triangles, (0,1,2) and (0,2,3), with UVs covering the whole
		// texture. The same mesh instance is shared by every hair piece and its collider.
		Mesh meshOrigin = new Mesh();
		
		//模型的顶点数组
		Vector3[] verticeOrigin = new Vector3[4]{new Vector3(-0.5f,-0.5f,0),new Vector3(-0.5f,0.5f,0),new Vector3(0.5f,0.5f,0),new Vector3(0.5f,-0.5f,0)};
		//模型的UV数组
		Vector2[] uvOrigin = new Vector2[4]{new Vector2(0,0),new Vector2(0,1),new Vector2(1,1),new Vector2(1,0)};
		
		int[] trianlesOrigin = new int[6]{0,1,2,0,2,3};
		
		meshOrigin.vertices = verticeOrigin;
		meshOrigin.uv = uvOrigin;
		meshOrigin.triangles = trianlesOrigin;
		foreach (Transform item in mHiarTotal.transform) {
			item.GetChild(0).GetComponent<MeshFilter>().mesh = meshOrigin;
			item.GetChild(0).GetComponent<MeshCollider>().sharedMesh = meshOrigin;
		}
	}

	public void InitHairTrans ()
	{

		foreach (Transform tran in mHiarTotal.transform) {
						
			Hair hair;

			//把 毛孩的父物体的 transform 归位
			HairDic.TryGetValue (tran.gameObject.name, out hair);

			// Tweens running on the group are stopped before its transform is reset, so they
			// cannot move it again afterwards.
			tran.DOKill (false);

			tran.localEulerAngles = hair.mAngle;
			tran.localPosition = hair.mPosition;
			// The stored angle is overwritten here, so the group always ends up at zero rotation.
			tran.localEulerAngles = Vector3.zero;

			Hair hairChild;
			
			//把 头发的 transform 归位
			HairChildDic.TryGetValue (tran.GetChild (0).gameObject.name, out hairChild);

			Debug.Log ("hairChild.mAngle ============= " + hairChild.mAngle);
			Debug.Log ("hairChild.mPosition ============= " + hairChild.mPosition);

			tran.GetChild (0).localEulerAngles = hairChild.mAngle;
			tran.GetChild (0).localPosition = hairChild.mPosition;

			//初始化剪头发信息 
			Singleton<GameProgressDate>.Instance.DefaultShaverHair (tran.name);

			//剪头发的父物体的子物体是 头发和两边割下的头发
			for (int i = 0; i < tran.childCount; i++) {
				// Child 0 is the original hair and is kept. Every other child is a cut-off piece
				// and gets destroyed. Destroy takes effect at the end of the frame, so childCount
				// does not shrink during this loop.
				if(i==0)
				{
					tran.GetChild(i).gameObject.SetActive(true);

					// This rebuilds the shared quad for all groups, which puts back any piece
					// whose mesh was reshaped by cutting.
					InitHairMesh();
				}
				else
				{
					Destroy(tran.GetChild(i).gameObject);

				}
			}
			
		}
	}
	public void InitHairColor ()
	{
		foreach (Transform tran in mHiarTotal.transform) {
			// The painted canvas is taken from the last child, so this must run before cut pieces
			// are destroyed, or it reads a piece that is about to go.
			XMCanvas canvas = tran.GetChild (tran.childCount-1).GetComponent<XMCanvas> ();
			
			canvas.ClearDrawRender ();
		}
		
		mFewhair.GetComponent<XMCanvas> ().ClearDrawRender ();
	}

	/// <summary>
	/// 保存所有头发的贴图.
	/// </summary>
	public void SaveHairTexture ()
	{

		foreach (Transform tran in mHiarTotal.transform) {
			foreach(Transform trans in tran)
			{
				SaveRenderTexture(trans.gameObject);
			}
		}
		
		SaveRenderTexture (mFewhair);
	}
	/// <summary>
	/// 保存Rendertexture
	/// </summary>
	/// <param name="hair">Hair.</param>
	protected void SaveRenderTexture (GameObject hair)
	{
				
		// The active render texture is saved before ReadPixels, because ReadPixels reads from
		// RenderTexture.active. It is restored afterwards so later rendering is unaffected.
		RenderTexture currentRender = RenderTexture.active;
		
		XMCanvas canvas = hair.GetComponent<XMCanvas> ();
		
		RenderTexture renderTexture = canvas.mRenderTexture;
				
		RenderTexture.active = renderTexture;
		
		Texture2D texture2D = new Texture2D (renderTexture.width, renderTexture.height, TextureFormat.ARGB32, false);
		
		texture2D.ReadPixels (new Rect (0, 0, renderTexture.width, renderTexture.height), 0, 0);
		
		texture2D.Apply ();

		RenderTexture.active = currentRender;
		
		// The file is named after the object, so objects that share a name overwrite each other's
		// saved texture.
		GameUtils.SaveTextureToPersistent (texture2D, hair.gameObject.name);

		Destroy (texture2D);
				
	}//保存头发贴图
	public void SaveHairCutDate ()
	{
		
		for (int i = 0; i < mHiarTotal.transform.childCount; i++) {
			Transform hair = mHiarTotal.transform.GetChild (i);
			
			// Euler angles are stored as text through Vector3.ToString. That text is rounded, so
			// reloading it may not give the exact angle back.
			string angleStr = hair.localEulerAngles.ToString ();
			
			
			string hairTotalName = hair.gameObject.name;


			Debug.Log("angleStr  =========================== "+angleStr);


			
			Singleton<GameProgressDate
			>.Instance.SetHairAngle (hairTotalName, angleStr);
			
			foreach (Transform hairPice in hair.transform) {
				if (hairPice.gameObject.activeSelf) {
					Mesh hairMesh = hairPice.GetComponent<MeshFilter> ().mesh;
					
					string vertices = string.Empty;
					
					string uv = string.Empty;
					
					for (int k=0; k<hairMesh.vertexCount; k++) {
						
						if (k < hairMesh.vertexCount - 1) {
							// Vertices and UVs are separated by "/" and triangle indices by "_".
							// Keys use the group name, so when several pieces are active the last
							// one written wins.
							vertices = vertices + hairMesh.vertices [k] + "/";
							
							uv = uv + hairMesh.uv [k] + "/";
						} else {
							vertices += hairMesh.vertices [k];
							
							uv += hairMesh.uv [k];
						}
					}
					
					string triangles = string.Empty;
					
					for (int k=0; k<hairMesh.triangles.Length; k++) {
						
						if (k < hairMesh.triangles.Length - 1) {
							triangles = triangles + hairMesh.triangles [k] + "_";
						} else {
							triangles += hairMesh.triangles [k];
						}
						
					}
					
					
					Singleton<GameProgressDate>.Instance.SetHairMeshVertices (hair.name, vertices);
					Singleton<GameProgressDate>.Instance.SetHairMeshuv (hair.name, uv);
					Singleton<GameProgressDate>.Instance.SetHairMeshTriangles (hair.name, triangles);
				}
			}
		}
	}//保存剪发数据

	private  void PandaFootFlex ()
	{
		PandaLeftFootFlex ();
		PandaRightFootFlex ();
	}
	private void PandaLeftFootFlex ()
	{
		// The int overload of Random.Range gives a whole-second delay from 0 to 9.
		float duration =UnityEngine.Random.Range (0, 10);

		Invoke ("PandaLeftFootFlexDelay", duration);
	}
	private void PandaLeftFootFlexDelay ()
	{
		// This fades the foot out and back in over 0.1 s each way. On completion the next random
		// blink is scheduled and full opacity is restored.
		DOTween.ToAlpha (() => mLeftFoot.GetComponent<UITexture> ().color, x => mLeftFoot.GetComponent<UITexture> ().color = x, 0, 0.1f).SetLoops (2, LoopType.Yoyo).OnComplete (delegate() {
			
			PandaLeftFootFlex ();
			
			mLeftFoot.GetComponent<UITexture> ().color = new Color (1, 1, 1, 1);
			
		});
	}
	private void PandaRightFootFlex ()
	{
		float duration =UnityEngine.Random.Range (0, 10);
		Invoke ("PandaRightFootFlexDelay", duration);
	}
	private void PandaRightFootFlexDelay ()
	{
		DOTween.ToAlpha (() => mRightFoot.GetComponent<UITexture> ().color, x => mRightFoot.GetComponent<UITexture> ().color = x, 0, 0.1f).SetLoops (2, LoopType.Yoyo).OnComplete (delegate() {
			
			PandaRightFootFlex ();
			
			mRightFoot.GetComponent<UITexture> ().color = new Color (1, 1, 1, 1);
			
		});
	}
	private void StopPandaFootFlex ()
	{
		CancelInvoke ("PandaLeftFootFlexDelay");

		CancelInvoke ("PandaRightFootFlexDelay");

		mLeftFoot.GetComponent<UITexture> ().color = new Color (1, 1, 1, 1);

		mRightFoot.GetComponent<UITexture> ().color = new Color (1, 1, 1, 1);
	}


}


/// <summary>
/// Holds the local rotation and position of one hair object, recorded at startup and used to put it
/// back.
/// </summary>
public class  Hair
{
	public Vector3 mAngle;
	public Vector3 mPosition;


	public Hair(Vector3 mAngle, Vector3 mPosition)
	{
		this.mAngle = mAngle;
		this.mPosition = mPosition;
	}
}
