using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

public class P013Scene : PBaseScene
{
	public P013Scene() { }

	GameObject mPanda;
	P013PandaManager mPandaManager;
	GameEndEffect mGameEnd;

	GameObject mBack;
	GameObject mOthers;
	GameObject mTools;
	GameObject mLemonPiece;
	GameObject mLemonPieceEat;
	GameObject mLemonContainer;
	Vector3 mKnifeOriginLocalPos;
	Vector3 mKnifeOriginPos;
	Vector3 mLemonPieceOriginPos;

	GameObject mJuice;
	GameObject mCoinManager;
	GameObject mTrail;

	GameObject Lemon;

	GameObject mKnife;
	RaycastHit lastHitInfo;
	private Vector2 startCutPos = Vector2.zero;
	private Vector2 endCutPos = Vector2.zero;
	List<Misc.PolygonPointSet> mPolygonPointSet;
	int index = 0;

	[Header("Parer判定条件")]
	public float ParerTMid;
	public float ParerFactor;

	XMCanvas mParerCanvas;
	Texture2D mParerSaveTexture;
	bool isFinished = false;
	bool isSaved = false;
	Texture mParperTargetTexture;

	ParticleSystem lemonPs;
	ParticleSystem knifeStarPs;
	ParticleSystem waterMouthPs;

	GameObject fingerTip;

	FingerTip mFingerTip;

	protected override PageNumber GetPageNum()
	{
		return PageNumber.P013;
	}

	protected override void SuperAwake()
	{
		mAdPos = Common.AdsPosition.Bottom;
		base.SuperAwake();
		Initialize();
		InitParticles();
	}

	protected override void SuperStart()
	{
		base.SuperStart();
		GameStart();
	}

	protected override void SuperDestroy()
	{
		base.SuperDestroy();
	}

	protected override void OnFinishLoading()
	{
		base.OnFinishLoading();
	}

	protected void Initialize()
	{
		mPanda = mCenter.FindGameObjectByName("Panda");
		// Kept hidden until the feeding stage in EatLemonBefore.
		mPanda.SetActive(false);
		mPandaManager = mPanda.GetComponent<P013PandaManager>();
		mGameEnd = mGameEndEffect.GetComponent<GameEndEffect>();

		mBack = mCenter.FindGameObjectByName("Background");
		mCoinManager = mCenter.FindGameObjectByName("CoinManager");
		// Every child is hidden here, and each stage turns on only the objects it uses.
		for (int i = 0; i < mBack.transform.childCount; i++)
		{
			mBack.transform.GetChild(i).gameObject.SetActive(false);
		}
		mOthers = mCenter.FindGameObjectByName("Others");
		for (int i = 0; i < mOthers.transform.childCount; i++)
		{
			mOthers.transform.GetChild(i).gameObject.SetActive(false);
		}
		mTools = mCenter.FindGameObjectByName("Tools");
		for (int i = 0; i < mTools.transform.childCount; i++)
		{
			mTools.transform.GetChild(i).gameObject.SetActive(false);
		}

		mLemonPiece = mOthers.FindGameObjectByName("lemon_piece");
		mLemonPieceEat = mOthers.FindGameObjectByName("lemon_piece_pos_eat");
		mLemonPieceOriginPos = mOthers.FindGameObjectByName("lemon_piece").transform.localPosition;
		mJuice = mOthers.FindGameObjectByName("juice");

		mLemonContainer = mCenter.FindGameObjectByName("LemonContainer");
		Lemon = mLemonContainer.FindGameObjectByName("Lemon");

		mKnife = mTools.FindGameObjectByName("knife");
		mKnifeOriginLocalPos = mKnife.transform.localPosition;
		mKnifeOriginPos = mKnife.transform.position;
		mTrail = mKnife.FindGameObjectByName(mKnife.name).FindGameObjectByName("trail");
		mPolygonPointSet = new List<Misc.PolygonPointSet>();
		// Added disabled, and enabled only after its slide-in tween finishes.
		DragObject mDragKnife = mKnife.AddComponent<DragObject>();
		mDragKnife.enabled = false;
		mDragKnife.TouchEffectPositionBy = Vector3.zero;
		mDragKnife.OnTouchBegin += OnDragKnifeBegin;
		mDragKnife.OnMoving += OnDragKnifeMoving;
		mDragKnife.OnTouchEnd += OnDragKnifeEnd;
		mDragKnife.OnGoBack += OnDragKnifeGoBack;

		// A unit quad centred on the origin, so the vertices span -0.5..0.5 and the cut pieces'
		// UVs can be found by a plain +0.5 shift.
		Mesh mesh = new Mesh();
		Vector3[] vertices = new Vector3[] {
			new Vector3 (-0.5f, -0.5f, 0f),
			new Vector3 (-0.5f, 0.5f, 0f),
			new Vector3 (0.5f, 0.5f, 0f),
			new Vector3 (0.5f, -0.5f, 0f) };
		Vector2[] uv = new Vector2[] {
			new Vector2 (0f, 0f),
			new Vector2 (0f, 1f),
			new Vector2 (1f, 1f),
			new Vector2 (1f, 0f) };
		int[] triangles = new int[] { 0, 1, 2, 0, 2, 3 };
		mesh.vertices = vertices;
		mesh.uv = uv;
		mesh.triangles = triangles;
		Lemon.GetComponent<MeshFilter>().mesh = mesh;

		GameObject mParer = mTools.FindGameObjectByName("parer");
		GameObject mParerFront = mOthers.FindGameObjectByName("lemon_front");
		mParerCanvas = mParerFront.GetComponent<XMCanvas>();
		mParerCanvas.SetDefaultCanvasMaterial();
		var mParerPatternTexture = mParerCanvas.CanvasMaterial.GetTexture("_MainTex");
		// Sized to the pattern texture so SaveResultToTexture can write into it.
		mParerSaveTexture = new Texture2D(mParerPatternTexture.width, mParerPatternTexture.height, TextureFormat.ARGB32, false);
		DragObject mDragParer = mParer.AddComponent<DragObject>();
		mDragParer.enabled = false;
		mDragParer.OnTouchBegin += OnDragParerBegin;
		mDragParer.OnMoving += OnDragParerMoving;
		mDragParer.OnTouchEnd += OnDragParerEnd;
		mDragParer.OnGoBack += OnDragParerGoBack;

		fingerTip = WJUtils.InstantiatePrefab("UI/Prefab/FingerTip", mCenter);
		mFingerTip = fingerTip.GetComponent<FingerTip>();
	}

	protected void InitParticles()
	{
		lemonPs = Common.ShowParticles("Particles/p013/lemon", mTools.FindGameObjectByName("parer"));
		knifeStarPs = Common.ShowParticles("Particles/p013/star_knife", mTools.FindGameObjectByName("knife").FindGameObjectByName("knife"));
		waterMouthPs = mLemonPieceEat.FindGameObjectByName("yellow_water_mouse").GetComponent<ParticleSystem>();
	}

	protected void GameStart()
	{
		Common.PlaySoundEffect("P013:vo-girl-first-peel-it");
		mBack.FindGameObjectByName("bg_1").SetActive(true);
		PeelOff();
	}

	protected void PeelOff()
	{
		GameObject mParer = mTools.FindGameObjectByName("parer");
		mLemonContainer.SetActive(true);
		mParer.SetActive(true);
		Lemon.SetActive(true);

		Vector3 mParerOriginPos = mParer.transform.localPosition;
		// Starts 200 units beyond the right edge and slides in. Dragging stays disabled until it
		// arrives.
		mParer.transform.localPosition = new Vector3(mRight.transform.localPosition.x + 200, mParerOriginPos.y);
		mParer.transform.DOLocalMoveX(mParerOriginPos.x, 0.5f).OnComplete(() =>
		{
			FingerTip.Generate(fingerTip, "HandMove", true, mParer.transform.position, Lemon.transform.position);
			mFingerTip.EnableTip = true;
			mParer.GetComponent<DragObject>().enabled = true;
		});
		mOthers.FindGameObjectByName("lemon_front").SetActive(true);
	}

	protected bool OnDragParerBegin(DragObject sender)
	{
		mFingerTip.EnableTip = false;
		Common.PlaySoundEffect("P013:click");
		// Restores the peeled state saved on the last release, so a new stroke continues from it.
		if (isSaved)
		{
			mParerCanvas.CanvasMaterial.SetTexture("_MainTex", mParerSaveTexture);
		}
		mParerCanvas.SetTargetTexture(Singleton<GameProgressDate>.Instance.GetTextureFilePath() + "/Clean");
		mParperTargetTexture = mParerCanvas.CanvasMaterial.GetTexture("_TargetTex");
		mParerCanvas.ClearDrawRender();
		return false;
	}

	protected bool OnDragParerMoving(DragObject sender, Vector2 delta)
	{
		GameObject mParer = sender.gameObject.FindGameObjectByName(sender.gameObject.name);
		GameObject mParerColliderPos = mParer.FindGameObjectByName("ColliderPos");
		Ray mParerRay = UICamera.mainCamera.ScreenPointToRay(UICamera.mainCamera.WorldToScreenPoint(mParerColliderPos.transform.position));
		bool isDraw = mParerCanvas.DrawPoint(mParerRay, Color.red, Vector2.one * 2);
		if (isDraw)
		{
			if (!lemonPs.isPlaying)
			{
				lemonPs.Play();
			}
			if (!Common.IsPlaySoundEffect("P013:pare_sound"))
			{
				Common.PlaySoundEffect("P013:pare_sound");
			}
		}
		// While dragging, peeling counts as finished at the ParerTMid threshold. The coins are
		// created only the first time.
		if (mParerCanvas.IsFinishDraw(ParerTMid) && !isFinished)
		{
			CreateGold(sender.transform.localPosition);
			isFinished = true;
		}
		// IsNeedRun keeps this to a single schedule. Three seconds after finishing, the parer is
		// forced out of the pressed state and its collider is turned off.
		if(isFinished && IsNeedRun)
		{
			IsNeedRun = false;
			Schedule.scheduleOnce(this.gameObject, (a) => {
				DelaySetPressFalse(sender);
			}, 3.0f);
		}
		return false;
	}

	private bool IsNeedRun = true;
	protected void DelaySetPressFalse(DragObject sender)
	{
		Debug.Log("DelaySetPressFalse  ============ ");
		sender.SetPressFalse();
		sender.GetComponent<BoxCollider>().enabled = false;
	}

	protected bool OnDragParerEnd(DragObject sender)
	{
		mFingerTip.EnableTip = true;
		lemonPs.Stop();
		if (Common.IsPlaySoundEffect("P013:pare_sound"))
		{
			Common.StopSoundEffect("P013:pare_sound");
		}
		// Saves the current peel so the next OnDragParerBegin can restore it.
		mParerCanvas.SaveResultToTexture(ref mParerSaveTexture);
		isSaved = true;
		if (isFinished)
		{
			// Releasing after finishing cancels that pending forced release, because the collider
			// is turned off here directly.
			Schedule.stopAllSchedule(this.gameObject);
			sender.GetComponent<BoxCollider>().enabled = false;
			mFingerTip.EnableTip = false;
			isSaved = false;
		}
		// On release a second threshold, ParerTMid times ParerFactor, is checked. Passing it also
		// counts as finished, and it swaps in the target texture to show the fully peeled lemon.
		if (mParerCanvas.IsFinishDraw(ParerTMid * ParerFactor) && !isFinished)
		{
			sender.GetComponent<BoxCollider>().enabled = false;
			CreateGold(mParerCanvas.transform.localPosition);
			mParerCanvas.CanvasMaterial.SetTexture("_MainTex", mParperTargetTexture);
			isFinished = true;
		}
		return false;
	}

	protected bool OnDragParerGoBack(DragObject sender)
	{
		// Only a finished peel leaves the scene. The flags are reset first so they do not carry
		// into the next stage.
		if (isFinished)
		{
			isFinished = false;
			isSaved = false;
			IsNeedRun = true;
			sender.transform.DOLocalMoveX(mRight.transform.localPosition.x + 200, 0.5f).OnComplete(() =>
			{
				sender.gameObject.SetActive(false);
				mParerCanvas.gameObject.SetActive(false);
				// Called by name, so renaming CutLemon needs this string changed too.
				Invoke("CutLemon", 0.5f);
			});
		}
		return false;
	}

	protected void CutLemon()
	{
		Common.PlaySoundEffect("P013:vo-girl-now-slice-it-please");
		mTrail.SetActive(false);
		mKnife.SetActive(true);
		mKnife.transform.localPosition = new Vector3(mRight.transform.localPosition.x + 200, mKnifeOriginLocalPos.y);
		// Same slide-in as the parer. The knife becomes draggable only after the tween completes.
		mKnife.transform.DOLocalMoveX(mKnifeOriginLocalPos.x, 0.5f).OnComplete(() =>
		{
			knifeStarPs.Play();
			FingerTip.Generate(fingerTip, "HandMove", true, mKnife.transform.position, Lemon.transform.position);
			mFingerTip.EnableTip = true;
			mKnife.GetComponent<DragObject>().enabled = true;
		});
	}

	protected bool OnDragKnifeBegin(DragObject sender)
	{
		mTrail.SetActive(true);
		mFingerTip.EnableTip = false;
		Common.PlaySoundEffect("P013:knifeclick");
		// Seeds lastHitInfo from the knife's resting position, so the first move has a previous
		// collider to compare with.
		Ray ray = UICamera.mainCamera.ScreenPointToRay(UICamera.mainCamera.WorldToScreenPoint(mKnifeOriginPos));
		RaycastHit hitInfo;
		if (Physics.Raycast(ray, out hitInfo, 10000f, 1 << LayerMask.NameToLayer("Cut")))
		{
			lastHitInfo = hitInfo;
		}
		return false;
	}

	protected bool OnDragKnifeMoving(DragObject sender, Vector2 delta)
	{
		GameObject mKnife = sender.gameObject.FindGameObjectByName(sender.gameObject.name);
		GameObject mKnifeColliderPos = mKnife.FindGameObjectByName("ColliderPos");
		Ray ray = UICamera.mainCamera.ScreenPointToRay(UICamera.mainCamera.WorldToScreenPoint(mKnifeColliderPos.transform.position));
		RaycastHit hitInfo;
		if (Physics.Raycast(ray, out hitInfo, 10000f, 1 << LayerMask.NameToLayer("Cut")))
		{
			// Moving onto a Lemon collider from a different collider marks the previous hit point
			// as the start of the cut.
			if (hitInfo.collider.name.Contains("Lemon") && lastHitInfo.collider.name != hitInfo.collider.name)
			{
				startCutPos = lastHitInfo.point;
			}
			// Leaving a Lemon collider for a different one marks the current hit point as the end
			// of the cut.
			if (lastHitInfo.collider.name.Contains("Lemon") && hitInfo.collider.name != lastHitInfo.collider.name)
			{
				endCutPos = hitInfo.point;
			}
			// An exit point with no entry point means the stroke started inside the lemon. It is
			// dropped so a cut always needs an entry followed by an exit.
			if (startCutPos == Vector2.zero && endCutPos != Vector2.zero)
			{
				endCutPos = Vector2.zero;
			}
			if (startCutPos != Vector2.zero && endCutPos != Vector2.zero)
			{
				// Converted into the collider's local space because the mesh vertices passed to
				// CutPolygon2D are local.
				startCutPos = lastHitInfo.collider.transform.InverseTransformPoint(startCutPos);
				endCutPos = lastHitInfo.collider.transform.InverseTransformPoint(endCutPos);
				Vector2[] vertexs = new Vector2[lastHitInfo.collider.GetComponent<MeshFilter>().mesh.vertexCount];
				for (int i = 0; i < vertexs.Length; i++)
				{
					vertexs[i] = lastHitInfo.collider.GetComponent<MeshFilter>().mesh.vertices[i];
				}
				if (Misc.CutPolygon2D(startCutPos, endCutPos, vertexs, out mPolygonPointSet))
				{
					Common.PlaySoundEffect("P013:knifecut");
					foreach (Misc.PolygonPointSet set in mPolygonPointSet)
					{
						Mesh mesh = new Mesh();
						Vector3[] vertices = new Vector3[set.Points.Count];
						Vector2[] uv = new Vector2[set.Points.Count];
						for (int i = 0; i < set.Points.Count; i++)
						{
							vertices[i] = set.Points[i];
							// Pieces keep the unit-quad coordinates (-0.5..0.5), so adding 0.5
							// maps them onto 0..1 UVs. For example, (-0.5, 0.5) becomes (0, 1),
							// and a cut point at (0, 0.2) becomes (0.5, 0.7).
							uv[i] = set.Points[i] + new Vector2(0.5f, 0.5f);
						}
						mesh.vertices = vertices;
						mesh.uv = uv;
						int[] triangles;
						if (Misc.Polygon2Triangles2D(vertices, out triangles))
						{
							mesh.triangles = triangles;
						}
						string mPrefabPath = "UI/Prefab/Lemon";
						GameObject mManager = WJUtils.InstantiatePrefab(mPrefabPath, mLemonContainer);
						mManager.name = "Lemon" + index;
						index++;
						mManager.transform.localScale = lastHitInfo.collider.transform.localScale;
						mManager.transform.localEulerAngles = lastHitInfo.collider.transform.localEulerAngles;
						mManager.GetComponent<MeshFilter>().mesh = mesh;
						mManager.GetComponent<MeshCollider>().sharedMesh = mesh;
						Vector3 cutDelta = (endCutPos - startCutPos);/*切割方向矢量*/
						Matrix4x4 matrix4X4 = Matrix4x4.identity;
						// The cut is turned 90 degrees, square to the cut, and used only for its
						// direction. The sign of the cross product's z below decides which way each
						// side's piece is pushed, so the two pieces always move apart in opposite
						// directions along the same line.
						matrix4X4.m00 = Mathf.Cos(90 * Mathf.Deg2Rad);
						matrix4X4.m01 = Mathf.Sin(90 * Mathf.Deg2Rad);
						matrix4X4.m10 = -Mathf.Sin(90 * Mathf.Deg2Rad);
						matrix4X4.m11 = Mathf.Cos(90 * Mathf.Deg2Rad);
						Vector4 preresult = new Vector4(cutDelta.x, cutDelta.y, cutDelta.z, 1);
						preresult = matrix4X4 * preresult;
						Vector3 offset = new Vector3(preresult.x, preresult.y, preresult.z);/*偏移方向矢量*/

						Debug.Log("Vector3.Cross(cutDelta, offset) ============= " + Vector3.Cross(cutDelta, offset));
						// A Side 1 piece goes one way and the other piece goes the opposite way,
						// each 20 units from the old centre. Flipping on the cross product keeps
						// this true whichever way the knife crossed.
						if (Vector3.Cross(cutDelta, offset).z > 0)
						{
							offset = set.Side == 1 ? offset.normalized * 20 : offset.normalized * -20;
						}
						else
						{
							offset = set.Side == 1 ? offset.normalized * -20 : offset.normalized * 20;
						}
						// Each piece appears halfway out (10 units) and eases to the full 20 in
						// 0.2 s, so the pieces look like they are sliding apart.
						mManager.transform.localPosition = lastHitInfo.collider.transform.localPosition + offset * 0.5f;
						mManager.transform.DOLocalMove(lastHitInfo.collider.transform.localPosition + offset, 0.2f).SetEase(Ease.OutSine);
						// Destroy is deferred to the end of the frame, so lastHitInfo.collider is
						// still readable for the second polygon set in this loop.
						Destroy(lastHitInfo.collider.gameObject);
					}
				}
				// Both points are reset after every attempted cut, so the next cut needs a fresh
				// entry and exit.
				startCutPos = Vector2.zero;
				endCutPos = Vector2.zero;
			}
			// Stored after the checks above, so each move compares this hit with the previous one.
			lastHitInfo = hitInfo;
		}
		return false;
	}

	protected bool OnDragKnifeEnd(DragObject sender)
	{
		mTrail.SetActive(false);
		mFingerTip.EnableTip = true;
		// The container holds more than four children only once enough pieces have been cut. Until
		// then the knife stays usable for more strokes.
		if (mLemonContainer.transform.childCount > 4)
		{
			sender.GetComponent<BoxCollider>().enabled = false;
		}
		return false;
	}

	protected bool OnDragKnifeGoBack(DragObject sender)
	{
		knifeStarPs.Stop();
		GameObject mLemonWater = mOthers.FindGameObjectByName("lemon_water");
		// The scene moves on only after the same piece count is reached. Otherwise the knife
		// simply returns and can be dragged again.
		if (mLemonContainer.transform.childCount > 4)
		{
			Debug.Log("OnDragKnifeGoBack =========== ");
			mFingerTip.EnableTip = false;
			sender.GetComponent<BoxCollider>().enabled = false;
			sender.transform.DOLocalMoveX(mRight.transform.localPosition.x + 100, 0.5f).OnComplete(() =>
			{
				ChangeScreen(EatLemonBefore);
				sender.gameObject.SetActive(false);
			});
			FadeIn(mLemonWater, 1.0f, 0.5f, null);
		}
		return false;
	}

	protected void EatLemonBefore()
	{
		Common.PlaySoundEffect("P013:baby_han");
		mPanda.SetActive(true);
		mPandaManager.PandaEatLemonBefore();
		mLemonContainer.SetActive(false);
		mOthers.FindGameObjectByName("lemon_water").SetActive(false);
		mBack.FindGameObjectByName("bg_1").SetActive(false);
		mBack.FindGameObjectByName("bg_2").SetActive(true);
		mKnife.SetActive(false);
		mOthers.FindGameObjectByName("HighSeat").SetActive(true);
		mLemonPiece.SetActive(true);
		FingerTip.Generate(fingerTip, "HandClick", false, 3.0f);
		fingerTip.transform.localPosition = mLemonPiece.transform.localPosition;
		mFingerTip.EnableTip = true;

		DragObject dragLemonPiece = mLemonPiece.AddComponent<DragObject>();
		dragLemonPiece.OnTouchBegin += (a) =>
		{
			Common.PlaySoundEffect("Common:button");
			mFingerTip.EnableTip = false;
			return false;
		};
		dragLemonPiece.OnTouchEnd += (a) =>
		{
			// The collider is turned off on release so the piece can be delivered only once.
			dragLemonPiece.GetComponent<BoxCollider>().enabled = false;
			Common.PlaySoundEffect("P013:rubbish_throw_06");
			mLemonPiece.transform.DOScale(mLemonPieceEat.transform.localScale, 0.5f);
			mLemonPiece.transform.DOLocalMove(mLemonPieceEat.transform.localPosition, 0.5f).SetEase(Ease.OutBack).OnComplete(() =>
			{
				mLemonPiece.SetActive(false);
				mLemonPieceEat.SetActive(true);
				Invoke("EatingLemon", 0.5f);
			});
			return true;
		};
	}

	protected void EatingLemon()
	{
		Common.PlaySoundEffect("P013:baby_eat");
		mPandaManager.PandaEatLemon();
		waterMouthPs.Play();
		// Eight yoyo loops of 0.5 s take 4 s. With an even count the piece ends back at its
		// starting scale.
		mLemonPieceEat.transform.DOScale(mLemonPieceEat.transform.localScale - Vector3.one * 0.05f, 0.5f).SetLoops(8, LoopType.Yoyo).OnComplete(() =>
		{
			waterMouthPs.Stop();
			Common.StopSoundEffect("P013:baby_eat");
			mPandaManager.PandaEatLemonAfter();
			mLemonPieceEat.SetActive(false);
			mLemonPiece.SetActive(true);
			if (mLemonPiece.GetComponent<BoxCollider>() != null)
			{
				mLemonPiece.GetComponent<BoxCollider>().enabled = false;
			}
			// Stops the idle rotation so the piece returns level to its original spot.
			mLemonPiece.FindGameObjectByName(mLemonPiece.name).GetComponent<TweenRotation>().enabled = false;
			mLemonPiece.transform.DOLocalMove(mLemonPieceOriginPos, 0.5f);
			mLemonPiece.FindGameObjectByName(mLemonPiece.name).GetComponent<UITexture>().depth = 51;
			// The two-second pause lets the piece settle before the juice slides in.
			Invoke("JuiceMoveIn", 2);
		});
	}

	protected void JuiceMoveIn()
	{
		Common.PlaySoundEffect("P013:baby_ayideidei");
		mLemonPiece.transform.DOLocalMoveX(mRight.transform.localPosition.x + 100, 0.5f).SetEase(Ease.Linear).OnComplete(() =>
		{
			mLemonPiece.SetActive(false);
		});
		mPandaManager.PandaDrinkJuiceBefore();

		mJuice.SetActive(true);
		Vector3 mJuiceOriginPos = mJuice.transform.localPosition;
		// The juice starts at the left edge and slides back to its scene position.
		mJuice.transform.localPosition = new Vector3(mLeft.transform.localPosition.x, mJuiceOriginPos.y);
		mJuice.transform.DOLocalMoveX(mJuiceOriginPos.x, 0.5f).SetEase(Ease.OutBack).OnComplete(() =>
		{
			fingerTip.transform.localPosition = mJuice.transform.localPosition;
			mFingerTip.EnableTip = true;
			DragObject dragJuice = mJuice.AddComponent<DragObject>();
			// A zero scale offset keeps the glass from changing size while it is touched.
			dragJuice.TouchEffectScaleBy = Vector3.zero;
			dragJuice.OnTouchBegin += (a) =>
			{
				Common.PlaySoundEffect("Common:button");
				mFingerTip.EnableTip = false;
				return false;
			};
			dragJuice.OnTouchEnd += (a) =>
			{
				dragJuice.GetComponent<BoxCollider>().enabled = false;
				Common.PlaySoundEffect("P013:rubbish_throw_02");
				dragJuice.transform.DOLocalMove(mOthers.FindGameObjectByName("juice_pos_drink").transform.localPosition, 0.5f).SetEase(Ease.OutBack).OnComplete(DrinkJuice);
				return true;
			};
		});
	}

	protected void DrinkJuice()
	{
		Common.PlaySoundEffect("P013:baby_drink");
		mPandaManager.PandaDrinkJuice();
		UITexture mJuiceTexture = mJuice.FindGameObjectByName(mJuice.name).GetComponent<UITexture>();
		// The drinking animation lowers the glass's draw depth for this stage.
		mJuiceTexture.depth = 36;
		string juiceTexturePath1 = "p013_eat_lemon/juice_01";
		string juiceTexturePath2 = "p013_eat_lemon/juice_02";
		TextureChange(mJuiceTexture, juiceTexturePath1, juiceTexturePath2, 12, DrinkJuiceAfter);
	}

	protected void TextureChange(UITexture mTexture, string path1, string path2, int times = 4, CallBack callBack = null)
	{
		// When the count reaches zero the chain stops and the callback, if any, runs once.
		if (times == 0)
		{
			Debug.Log("times ================    " + times);
			if (callBack != null)
			{
				Debug.Log("callBack  ================ " + callBack);
				callBack();
			}
			return;
		}
		// Even counts show path1 and odd counts show path2, so the two textures alternate on every
		// step.
		if (times % 2 == 0)
		{
			mTexture.mainTexture = Resources.Load(Singleton<GameProgressDate>.Instance.GetTextureFilePath() + "/" + path1) as Texture;
		}
		else
		{
			mTexture.mainTexture = Resources.Load(Singleton<GameProgressDate>.Instance.GetTextureFilePath() + "/" + path2) as Texture;
		}
		// Tweens a counter from times to times - 1 over 0.3 s, then recurses with the new value.
		// With 12 this gives 12 texture swaps, about 3.6 s, before the callback runs.
		DOTween.To(() => { return times; }, x => times = x, times - 1, 0.3f).OnComplete(() =>
		{
			TextureChange(mTexture, path1, path2, times, callBack);
		});
	}

	protected void DrinkJuiceAfter()
	{
		Common.StopSoundEffect("P013:baby_drink");
		// The empty glass drops off to the left and turns over while the end effect begins.
		mJuice.transform.DOLocalMove(mLeft.transform.localPosition - new Vector3(0, 100, 0), 0.5f).OnComplete(() =>
		{
			mJuice.gameObject.SetActive(false);
		});
		mJuice.transform.DOLocalRotate(new Vector3(0, 0, 180), 0.5f, RotateMode.Fast);
		GameEnd();
	}

	public delegate void CallBack();

	protected void GameEnd()
	{
		Common.PlaySoundEffect("P013:vo-girl-this-food-is-not-for-babies");
		Common.PlaySoundEffect("P013:baby_mama2");
		mPandaManager.PandaGameEnd();
		mGameEndEffect.SetActive(true);
		mGameEnd.InitToiletButton();
		mGameEnd.StarDownEffect(mTop.transform.localPosition, mBottom.transform.localPosition + new Vector3(0, 100, 0), 1f, false);
	}

	protected void CreateGold(Vector3 startPos)
	{
		// Every award in this scene uses 10 as the count argument.
		mGameEnd.CreateGold(mCoinManager, startPos, 10);
	}

}
