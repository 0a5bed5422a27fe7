using System;
using UnityEngine;
using HoloVille = Holoville.HOTween;
using DG.Tweening;

/// <summary>
/// A picker tile whose icon can be tapped, or dragged out of the scroll view onto the scene;
/// overlay sprites fade in or out to show the current State.
/// </summary>
public class ScrollItem : DirtyObject
{
	public enum State
	{
		Normal = 0,
		Selected = 1,
		New = 2,
		LevelLimit = 3,
		Locked = 4,
		GetFree = 5,
		Costed = 6
	}

	/// <summary>
	/// Return value of OnMoveEnd decides the drop: false reparents the icon back under the tile,
	/// true eases its scale and rotation back and raises OnReturnBack.
	/// </summary>
	public delegate bool EventCollision(ScrollItem item, Vector3 collisionPos);
	public delegate void EventMoving(ScrollItem item, Vector3 collisionPos);
	public delegate void EventNormal(ScrollItem item);

	public ScrollItemTemplate Template;
	protected State mCurState;
	protected Transform mBoxsRoot;

	protected UISprite mNew;
	protected UISprite mLock;
	protected UISprite mGetFree;
	public UITexture mIcon;
	protected UISprite mSelected;
	protected UISprite mLevelBox;
	protected UILabel mLevelLab;
	protected UISprite mCostBox;
	protected UILabel mCostLab;
	public bool isLockState;

	protected bool mIsMoved;
	protected bool mIsClick;

	protected Vector2 mLastTouchPos = Vector2.zero;

	protected Vector2 mDragValue = Vector2.zero;

	public bool canMultipleChoice;
	public float moveMinDistance = 25f;
	public int index = -1;
	public string key = string.Empty;
	protected int originDepth;

	/// <summary>
	/// dragValue picks the drag axis: a non-zero x means horizontal pulls drag the icon out,
	/// otherwise vertical ones do.
	/// </summary>
	public static ScrollItem Generate(string prefabPath, string dressKey, Transform parent, Vector3 localPos, Vector2 dragValue)
	{
		GameObject go = WJUtils.InstantiatePrefab(prefabPath, parent.gameObject);
		go.transform.localPosition = localPos;

		ScrollItem script = go.AddComponent<ScrollItem>();
		script.Template = ScrollItemTemplate.Tem(dressKey);
		script.mDragValue = dragValue;
		script.key = dressKey;
		return script;
	}

	public event EventNormal OnTouchBegin;
	public event EventNormal OnTouchEnd;
	public event EventNormal OnDragOut;

	public event EventNormal OnClick;

	public event EventMoving OnMoving;
	public event EventCollision OnMoveEnd;

	public event EventNormal OnReturnBack;

	public State CurState
	{
		get
		{
			return mCurState;
		}
		// While isLockState is true every assignment is ignored; an equal value is also skipped so
		// the overlays are not refreshed again.
		set
		{
			if(mCurState != value && !isLockState)
			{
				mCurState = value;
				Dirty();
			}
		}
	}

	public string GetFreeKey
	{
		get
		{
			return "ScrollItem_GetFree_" + Template.key;
		}
	}

	public bool ItemIsMoved
	{
		get
		{
			return mIsMoved;
		}
	}

	void Awake()
	{
		// Needs the tile to sit two levels below a root holding the UIPanel that dragged icons
		// move into.
		mBoxsRoot = transform.parent.parent;
		mNew = WJUtils.FindComponent<UISprite>(gameObject, "New");
		mLock = WJUtils.FindComponent<UISprite>(gameObject, "Lock");
		mGetFree = WJUtils.FindComponent<UISprite>(gameObject, "GetFree");
		mIcon = WJUtils.FindComponent<UITexture>(gameObject, "Icon");
		mSelected = WJUtils.FindComponent<UISprite>(gameObject, "Selected");
		mLevelBox = WJUtils.FindComponent<UISprite>(gameObject, "Level");
		mLevelLab = WJUtils.FindComponent<UILabel>(gameObject, "LevelLab");
		mCostBox = WJUtils.FindComponent<UISprite>(gameObject, "Cost");
		mCostLab = WJUtils.FindComponent<UILabel>(gameObject, "CostLab");
		GameObject mSplit = WJUtils.FindGameObjectByName(gameObject, "Split");


		// The Icon child must carry a DragObject, or this throws.
		DragObject dragIcon = mIcon.GetComponent<DragObject>();
		dragIcon.TouchEffectScaleBy = Vector3.zero;
		dragIcon.TouchEffectPositionBy = Vector3.zero;
		dragIcon.IsSmoothMove = true;
		dragIcon.OnTouchBegin += OnIconTouchBegin;
		dragIcon.OnMoving += OnIconMoving;
		dragIcon.OnTouchEnd += OnIconTouchEnd;
		dragIcon.OnGoBack += OnIconGoback;
		dragIcon.TouchIncreaseZorder = 0;

		// Kept so clones made by CloneIcon get the icon's depth from before any drag.
		originDepth = mIcon.depth;
	}

	// Use this for initialization
	void Start()
	{
		mIcon.mainTexture = Resources.Load<Texture>(Singleton<GameProgressDate>.Instance.GetTextureFilePath() + @"/" + Template.filePath + @"/" + Template.Icon);
		mIcon.MakePixelPerfect();
		float originWidth = mIcon.width;
		float originHeight = mIcon.height;
		// IconScale multiplies the pixel-perfect size, e.g. "0.5,2" turns a 100x40 texture into
		// 50x80; the cast truncates.
		mIcon.width = (int)(GameUtils.String2Vector2(Template.IconScale).x * originWidth);
		mIcon.height = (int)(GameUtils.String2Vector2(Template.IconScale).y * originHeight);

		canMultipleChoice = Template.CanMultipleChoice;

		mNew.alpha = 0;
		mLock.alpha = 0;
		mGetFree.alpha = 0;
		mSelected.alpha = 0;
		mLevelBox.alpha = 0;
		mLevelLab.alpha = 0;
		mCostBox.alpha = 0;
		if(Template.IsPaintbrush)
			mSelected.gameObject.SetActive(false);

		// Forces the first refresh, since CurState starts at Normal and setting Normal again would
		// not mark the tile dirty.
		IsDirty = true;
	}

	protected void ShowElement(UISprite element)
	{
		// Killing by id first stops a running fade from fighting the new one when the state flips
		// within 0.3 s.
		DG.Tweening.DOTween.Kill(element, false);
		if(element.alpha != 1)
		{
			DG.Tweening.DOTween.To(() => element.alpha, (float alpha) => { element.alpha = alpha; }, 1f, 0.3f).SetId(element);
		}
	}

	protected void HideElement(UISprite element)
	{
		DG.Tweening.DOTween.Kill(element, false);
		if(element.alpha != 0)
		{
			DG.Tweening.DOTween.To(() => element.alpha, (float alpha) => { element.alpha = alpha; }, 0f, 0.3f).SetId(element);
		}
	}

	protected override void OnDoRefresh()
	{
		switch(CurState)
		{
			case State.GetFree:
				HideElement(mNew);
				HideElement(mLock);
				HideElement(mSelected);
				HideElement(mLevelBox);
				HideElement(mCostBox);
				ShowElement(mGetFree);
				break;
			case State.LevelLimit:
				HideElement(mNew);
				HideElement(mLock);
				HideElement(mGetFree);
				HideElement(mSelected);
				HideElement(mCostBox);

				ShowElement(mLevelBox);
				mLevelLab.text = "Lv." + Template.LevelCondition;
				break;
			case State.Locked:
				HideElement(mNew);
				HideElement(mGetFree);
				HideElement(mSelected);
				HideElement(mLevelBox);
				HideElement(mCostBox);

				ShowElement(mLock);
				break;
			case State.New:
				HideElement(mLock);
				HideElement(mGetFree);
				HideElement(mSelected);
				HideElement(mLevelBox);
				HideElement(mCostBox);

				ShowElement(mNew);
				break;
			case State.Normal:
				HideElement(mNew);
				HideElement(mLock);
				HideElement(mGetFree);
				HideElement(mSelected);
				HideElement(mLevelBox);
				HideElement(mCostBox);
				break;
			case State.Selected:
				Debug.Log("State.Selected  ======= " + State.Selected);
				HideElement(mLevelBox);
				HideElement(mNew);
				HideElement(mLock);
				HideElement(mGetFree);
				HideElement(mCostBox);

				ShowElement(mSelected);
				break;
			case State.Costed:
				HideElement(mLevelBox);
				HideElement(mNew);
				HideElement(mLock);
				HideElement(mGetFree);
				HideElement(mSelected);

				ShowElement(mCostBox);
				// Gray when coins fall short, yellow otherwise; it is only re-checked when the
				// tile is refreshed.
				if(Singleton<GameProgressDate>.Instance.GetCoins() < Template.Costed)
				{
					mCostBox.spriteName = "button_gray_big";
				}
				else
				{
					mCostBox.spriteName = "button_yellow_big";
				}
				mCostLab.text = Template.Costed.ToString();
				break;
			default:
				break;
		}
	}

	protected Vector3 GetOffsetPos()
	{
		Vector3 offsetPos = Vector3.zero;
		GameObject offsetNode = WJUtils.FindGameObjectByName(mIcon.gameObject, "Offset");
		// Returns the world vector from the Offset node to the icon, so the dragged icon is placed
		// with that point under the finger; zero without a node or template offset.
		if(offsetNode != null && Template.Offset != string.Empty)
		{
			offsetNode.transform.localPosition = WJUtils.ParseVector3String(Template.Offset);
			offsetPos = mIcon.gameObject.transform.position - offsetNode.transform.position;
		}

		return offsetPos;
	}

	protected Vector3 GetCollisionPos()
	{
		Vector3 pos = mIcon.gameObject.transform.position;
		GameObject collisionNode = WJUtils.FindGameObjectByName(mIcon.gameObject, "Collision");
		// Without a Collision node or template value, the icon's own position is the drop point.
		if(collisionNode != null && Template.Collision != string.Empty)
		{
			collisionNode.transform.localPosition = WJUtils.ParseVector3String(Template.Collision);
			pos = collisionNode.transform.position;
		}

		return pos;
	}

	protected bool OnIconTouchBegin(DragObject sender)
	{
		mIsMoved = false;
		mIsClick = false;
		mLastTouchPos = UICamera.currentTouch.pos;

		// Dragging starts off; OnIconMoving turns it on only once the pull passes the direction
		// test.
		sender.CanDragMove = false;


		if (OnTouchBegin != null)
		{
			OnTouchBegin(this);
		}

		return false;
	}

	protected bool OnIconMoving(DragObject sender, Vector2 delta)
	{
		mIsMoved = true;

		// move is the travel along the drag axis, moveValue the absolute travel across it, both in
		// NGUI units relative to the touch start.
		float move = 0f;
		float drag = 0f;
		float moveValue = 0f;

		if (mDragValue.x != 0f)
		{
			move = WJUtils.Pixel2Ngui(UICamera.currentTouch.pos.x - mLastTouchPos.x);

			drag = mDragValue.x;

			moveValue = Mathf.Abs(WJUtils.Pixel2Ngui(UICamera.currentTouch.pos.y - mLastTouchPos.y));
		}
		else
		{
			move = WJUtils.Pixel2Ngui(UICamera.currentTouch.pos.y - mLastTouchPos.y);

			drag = mDragValue.y;

			moveValue = Mathf.Abs(WJUtils.Pixel2Ngui(UICamera.currentTouch.pos.x - mLastTouchPos.x));
		}

		if (!Template.CanDrag)
		{
			// Non-draggable items treat a pull along the axis as a click; mIsClick keeps OnClick
			// from firing more than once per touch.
			if (moveValue < moveMinDistance && GameUtils.CompareAbs(move, drag))
			{
				sender.RemoveEventFocus();
				sender.gameObject.transform.localScale = sender.StartScale;

				if (!mIsClick && OnClick != null)
				{
					OnClick(this);
				}
				mIsClick = true;
			}
		}
		else if (!sender.CanDragMove && moveValue < (moveMinDistance + 5) && GameUtils.CompareAbs(move, drag))
		{
			// Unavailable items answer a pull with OnClick instead of leaving the scroll view.
			if (mCurState == State.Locked || mCurState == State.GetFree || mCurState == State.LevelLimit || mCurState == State.Costed)
			{
				sender.RemoveEventFocus();
				sender.gameObject.transform.localScale = sender.StartScale;
				if (OnClick != null)
				{
					OnClick(this);
				}
			}
			else
			{
				Vector3 offsetPos = GetOffsetPos();

				sender.CanDragMove = true;
				// Turning off the scroll-view drag and releasing the press stops the list from
				// scrolling with the icon.
				sender.GetComponent<UIDragScrollView>().enabled = false;
				sender.GetComponent<UIDragScrollView>().scrollView.Press(false);
				var screenPos = UICamera.mainCamera.ScreenToWorldPoint((Vector3)UICamera.currentTouch.pos);
				screenPos += offsetPos;
				screenPos.z = 0;
				// The finger position is moved into mBoxsRoot space because the icon is rendered
				// by that root's panel from here on.
				screenPos = mBoxsRoot.worldToLocalMatrix.MultiplyPoint(screenPos);
				sender.SetRealPos(screenPos);

				// A distinct drag texture needs a clone left behind in the tile; the clone becomes
				// mIcon and takes over touch handling.
				UITexture dragTexture = mIcon;
				if (Template.IconDrag != string.Empty && Template.IconDrag != mIcon.mainTexture.name)
				{
					CloneIcon(true);
				}

				if (Template.CollisionIcon != string.Empty)
				{
					GameObject icon = WJUtils.FindGameObjectByName(dragTexture.gameObject, "collisionIcon");
					if (icon == null)
					{
						UISprite sprite = NGUITools.AddChild<UISprite>(dragTexture.gameObject);
						sprite.depth = 2;
						sprite.name = "collisionIcon";

						// CollisionIcon is "spriteName|x,y,z"; without the '|' part, indexing [1]
						// throws.
						string[] collisionIcon = Template.CollisionIcon.Split('|');

						sprite.spriteName = collisionIcon[0];
						sprite.transform.localPosition = WJUtils.ParseVector3String(collisionIcon[1]);
						sprite.MakePixelPerfect();
					}
					else
					{
						icon.SetActive(true);
					}
				}				

				// The widget has to leave the old panel before joining the new one, or both panels
				// would keep drawing it.
				dragTexture.panel.RemoveWidget(dragTexture);
				dragTexture.panel = mBoxsRoot.GetComponent<UIPanel>();
				dragTexture.panel.AddWidget(dragTexture);

				if (OnDragOut != null)
				{
					OnDragOut(this);

					this.transform.DOKill();
					this.transform.localScale = Vector3.one;
					this.transform.DOScale(Vector3.one * 0.9f, 0.25f).SetLoops(2, LoopType.Yoyo);
				}
			}

			
			// True reports the touch as handled for this step.
			return true;
		}
		else if(sender.CanDragMove && Template.CanDrag && OnMoving != null)
		{
			Vector3 collisionPos = GetCollisionPos();
			OnMoving(this, collisionPos);
		}

		return false;
	}

	protected bool OnIconTouchEnd(DragObject sender)
	{
		if (OnTouchEnd != null)
		{
			OnTouchEnd(this);
		}

		// A touch that never moved counts as a click.
		if (!mIsMoved)
		{
			if (OnClick != null)
			{
				OnClick(this);
			}
		}
		else if (sender.CanDragMove)
		{
			// The collider stays off until OnIconGoback, so the icon cannot be grabbed again
			// mid-return.
			sender.GetComponent<Collider>().enabled = false;
			sender.CanDragMove = false;
			if(sender.GetComponent<UIDragScrollView>() != null)
				sender.GetComponent<UIDragScrollView>().enabled = true;

			if (OnMoveEnd != null)
			{
				bool isStay = OnMoveEnd(this, GetCollisionPos());
				if (!isStay)
				{
					sender.transform.parent = this.transform;
				}
				else
				{
					// Without smooth movement any pending HOTween is finished first so the icon
					// lands at its end position before the tweens are killed.
					if (!sender.IsSmoothMove)
						HoloVille.HOTween.Complete(sender.gameObject.transform);
					HoloVille.HOTween.Kill(sender.gameObject.transform);
					sender.GetComponent<Collider>().enabled = false;

					sender.transform.DOScale(Vector3.one, 0.3f);
					sender.transform.DORotateQuaternion(Quaternion.Euler(Vector3.zero), 0.3f);

					if (OnReturnBack != null)
					{
						OnReturnBack(this);
					}
				}

				return isStay;
			}
		}

		return false;
	}

	protected bool OnIconGoback(DragObject sender)
	{
		sender.GetComponent<Collider>().enabled = true;
		if (mIcon.panel != null)
		{
			mIcon.panel.RemoveWidget(mIcon);
		}
		// The icon rejoins the tile parent's panel, undoing the move to the root panel made during
		// the drag.
		mIcon.panel = transform.parent.GetComponent<UIPanel>();
		mIcon.panel.AddWidget(mIcon);

		// Restores the normal icon texture if a drag texture was showing.
		if (Template.CanDrag && Template.Icon != mIcon.mainTexture.name)
		{
			mIcon.mainTexture = Resources.Load<Texture>(Singleton<GameProgressDate>.Instance.GetTextureFilePath() + @"/" + Template.filePath + @"/" + Template.Icon);
			mIcon.MakePixelPerfect();
		}

		if (Template.CollisionIcon != string.Empty)
		{
			GameObject icon = WJUtils.FindGameObjectByName(mIcon.gameObject, "collisionIcon");
			if (icon != null)
			{
				icon.SetActive(false);
			}
		}

		return false;
	}

	// 复制一份“拖动icon”, 并保持当前UIPanel的层序
	public UITexture CloneIcon(bool createEvent = false)
	{
		// The copy stays in the tile with the original depth while the old mIcon, renamed
		// "DragItem", is the one that leaves.
		UITexture icon = CloneTexture(mIcon, gameObject);
		mIcon.name = "DragItem";
		icon.depth = originDepth;


		if (createEvent)
		{

			// The scroll-view drag moves from the old icon to the clone so the list still scrolls
			// from the tile.
			UIDragScrollView script = icon.gameObject.AddComponent<UIDragScrollView>();
			script.scrollView = mIcon.GetComponent<UIDragScrollView>().scrollView;

			script = mIcon.GetComponent<UIDragScrollView>();
			if (script)
			{
				Destroy(script);
			}

			DragObject dragIcon = icon.gameObject.AddComponent<DragObject>();
			dragIcon.IsSmoothMove = true;
			dragIcon.TouchEffectRotationBy = Vector3.zero;
			dragIcon.TouchEffectPositionBy = Vector3.zero;
			dragIcon.OnTouchBegin += OnIconTouchBegin;
			dragIcon.OnMoving += OnIconMoving;
			dragIcon.OnTouchEnd += OnIconTouchEnd;
			dragIcon.OnGoBack += OnIconGoback;
			dragIcon.TouchIncreaseZorder = 0;
			dragIcon.CanDragMove = false;

			icon.panel = transform.parent.GetComponent<UIPanel>();
			icon.panel.AddWidget(icon);
			icon.MakePixelPerfect();
			icon.transform.localScale = GameUtils.String2Vector2(Template.IconScale);

			mIcon = icon;
		}

		return icon;
	}

	/// <summary>
	/// A null parent puts the copy next to the source with the same transform and panel; otherwise
	/// it goes under parent at the source depth.
	/// </summary>
	protected UITexture CloneTexture(UITexture source, GameObject parent, bool cloneCollider = true, bool useSameName = true)
	{
		UITexture icon = null;
		if (!parent)
		{
			parent = source.parent.gameObject;
			icon = NGUITools.AddChild<UITexture>(parent);
			icon.transform.localPosition = source.transform.localPosition;
			icon.transform.localRotation = source.transform.localRotation;
			icon.transform.localScale = source.transform.localScale;


			if (source.panel)
			{
				icon.panel = source.panel;
				icon.panel.AddWidget(icon);
			}
		}
		else
		{
			icon = NGUITools.AddChild<UITexture>(parent);
			AddChildToAnotherParent(icon.gameObject, parent, depth: source.depth);
		}
		icon.mainTexture = source.mainTexture;
		icon.name = source.name;
		icon.depth = source.depth;
		icon.enabled = source.enabled;
		icon.SetDimensions(source.width, source.height);
		if (!useSameName)
		{
			icon.name += "(Clone)";
		}

		// Inactive copies get no collider.
		if (cloneCollider && NGUITools.GetActive(icon))
		{
			BoxCollider newCollider = icon.gameObject.AddComponent<BoxCollider>();
			BoxCollider refCollider = null;
			if (refCollider = source.GetComponent<BoxCollider>())
			{
				icon.autoResizeBoxCollider = source.autoResizeBoxCollider;
				newCollider.center = refCollider.center;
				// Depth is set to 0 for a flat 2D hit area.
				newCollider.size = new Vector3(refCollider.size.x, refCollider.size.y, 0);
			}
			else
			{
				icon.autoResizeBoxCollider = true;
				if (newCollider != null)
				{
					NGUITools.UpdateWidgetCollider(newCollider, true);
				}
			}
		}

		return icon;
	}

	protected void AddChildToAnotherParent(GameObject node, GameObject parent, bool worldPosStay = true, int depth = 0)
	{
		if (node.transform.parent != parent.transform)
		{
			UISprite sprite = node.GetComponent<UISprite>();
			if (sprite)
			{
				// Throws unless parent has a UIWidget; only UISprite nodes are moved between
				// panels.
				UIPanel panel = parent.transform.GetComponent<UIWidget>().panel;
				if (panel)
				{
					if (sprite.panel)
					{
						sprite.panel.RemoveWidget(sprite);
					}

					sprite.GetComponent<UIWidget>().panel = panel;
					sprite.panel.AddWidget(sprite);
				}
				sprite.depth = depth;
			}

			node.transform.SetParent(parent.transform, worldPosStay);
		}
	}
}
