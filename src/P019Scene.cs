#region
using System;
using DG.Tweening;
using UnityEngine;

#endregion

/// <summary>
/// Dress-up scene: category lists on the left feed item clicks to the panda, and the next button
/// leaves for P051 through the loading scene.
/// </summary>
public class P019Scene : PBaseScene
{
	private ScrollContainer m_scrollContainer;
	private GameObject mPanda;
	private P019PandaManager mPandaManager;
	private GameObject mOthers;

	private UIButton leftUpButton;
	private UIButton leftDownButton;
	private UIButton rightUpButton;
	private UIButton rightDownButton;
	private UIButton nextButton;
	private UIScrollView mTypeSC;
	protected ScrollItem TempItem;
	private bool isSelectEffectPlaying;

	protected override PageNumber GetPageNum()
	{
		return PageNumber.P019;
	}

	protected override void SuperAwake()
	{
		base.SuperAwake();
		Initialize();
	}

	protected override void SuperStart()
	{
		base.SuperStart();
		GameStart();
		HideAds();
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
		// Every lookup here runs in Awake, so the prefab names must match exactly or the later
		// GetComponent calls fail.
		mPanda = WJUtils.FindGameObjectByName(mCenter, "Panda");
		mPandaManager = mPanda.GetComponent<P019PandaManager>();

		m_scrollContainer = WJUtils.FindGameObjectByName(mLeft, "DressUpScrollContainer").GetComponent<ScrollContainer>();
		mTypeSC = WJUtils.FindGameObjectByName(m_scrollContainer.gameObject, "Types").GetComponent<UIScrollView>();
		// The container calls back for item clicks, for the saved key of a category, and after a
		// category button is pressed.
		m_scrollContainer.OnItemClick += OnSelectedItem;
		m_scrollContainer.OnQueryItem += QueryScrollItemKeyByType;
		m_scrollContainer.OnButtonEffect += OnScrollTypeClick;

		leftUpButton = WJUtils.FindGameObjectByName(m_scrollContainer.gameObject, "button_left_up").GetComponent<UIButton>();
		leftDownButton = WJUtils.FindGameObjectByName(m_scrollContainer.gameObject, "button_left_down").GetComponent<UIButton>();
		rightUpButton = WJUtils.FindGameObjectByName(m_scrollContainer.gameObject, "button_right_up").GetComponent<UIButton>();
		rightDownButton = WJUtils.FindGameObjectByName(m_scrollContainer.gameObject, "button_right_down").GetComponent<UIButton>();

		nextButton = WJUtils.FindGameObjectByName(WJUtils.FindGameObjectByName(mBottomRight, "ButtonNext"), "button_next")
			.GetComponent<UIButton>();
		nextButton.onClick.Add(new EventDelegate(() =>
		{
			Common.PlaySoundEffect("Common:button");
			GotoScene("P051", "LoadingScene");
		}));
		leftUpButton.onClick.Add(new EventDelegate(() =>
		{
			ScrollButtonEffect(leftUpButton.gameObject);
			Common.PlaySoundEffect("Common:button");
			// Each press nudges the category list by 0.15 of its scroll range over 0.3 s; from 0.5
			// it goes to 0.35, and the target is taken from the value at press time.
			DOTween.To(() => mTypeSC.verticalScrollBar.value, x => mTypeSC.verticalScrollBar.value = x, mTypeSC.verticalScrollBar.value - 0.15f, 0.3f);
		}));
		leftDownButton.onClick.Add(new EventDelegate(() =>
		{
			ScrollButtonEffect(leftDownButton.gameObject);
			Common.PlaySoundEffect("Common:button");
			DOTween.To(() => mTypeSC.verticalScrollBar.value, x => mTypeSC.verticalScrollBar.value = x, mTypeSC.verticalScrollBar.value + 0.15f, 0.3f);
		}));

		GameObject itemsBox = WJUtils.FindGameObjectByName(m_scrollContainer.gameObject, "ItemsBoxs");
		UIScrollBar scBar = WJUtils.FindGameObjectByName(itemsBox, "ScrollBar").GetComponent<UIScrollBar>();
		// These two buttons scroll the item list, not the category list, with the same 0.15 step.
		rightUpButton.onClick.Add(new EventDelegate(() =>
		{
			ScrollButtonEffect(rightUpButton.gameObject);
			Common.PlaySoundEffect("Common:button");
			DOTween.To(() => scBar.value, x => scBar.value = x, scBar.value - 0.15f, 0.3f);
		}));
		rightDownButton.onClick.Add(new EventDelegate(() =>
		{
			ScrollButtonEffect(rightDownButton.gameObject);
			Common.PlaySoundEffect("Common:button");
			DOTween.To(() => scBar.value, x => scBar.value = x, scBar.value + 0.15f, 0.3f);

		}));
		
	}

	protected void GameStart()
	{
		Common.PlaySoundEffect("P019:vo-girl-dress-up-baby-lu");
		mPandaManager.PandaManager();

		m_scrollContainer.MoveComplete();
		// The category list is moved to its start over 3 seconds when the scene begins.
		WJNGUITools.MoveScrollView(mTypeSC, 0, 3.0f);
	}

	protected void OnSelectedItem(ScrollItem sender)
	{
		Common.PlaySoundEffect("Common:button");

		// The press-bounce is skipped while one is running, so rapid taps do not stack scale
		// tweens; the item action below still runs on every tap.
		if (!isSelectEffectPlaying)
		{
			isSelectEffectPlaying = true;
			sender.transform.DOScale(Vector3.one * 0.9f, .2f).SetLoops(2, LoopType.Yoyo).OnComplete(() =>
			{
				isSelectEffectPlaying = false;
			});
		}

		Debug.Log("sender.CurState  ================ " + sender.CurState);

		string dressType = sender.Template.Type;
		switch (sender.CurState)
		{
			case ScrollItem.State.New:
			case ScrollItem.State.Normal:
				if (IsPlayClickSound())
				{
					Common.PlaySoundEffect("P019:vo-girl-encourage");
				}
				Debug.Log("<color=red> ScrollItem.State.New or Normal:</color>");

				PBasePandaManager.E_DressUpType type = PBasePandaManager.ConversionDressTypeToEnum(dressType);
				mPandaManager.PutonDress(type, sender.Template.key);
				m_scrollContainer.RefreshCurScrollList();
				break;
			case ScrollItem.State.Selected:
				m_scrollContainer.RefreshCurScrollList();
				break;
			case ScrollItem.State.GetFree:
				// The item stays flagged as locked until the reward video callback runs
				// SetLockState.
				sender.isLockState = true;
				// TempItem holds the item waiting on the video; a second GetFree tap before the
				// callback replaces it.
				TempItem = sender;
				GameUtils.PlayGetFreeRewardVideo(sender.GetFreeKey, () =>
				{
					SetLockState(sender);
				});
				m_scrollContainer.RefreshCurScrollList();
				break;
			case ScrollItem.State.Locked:
				Store.ShowMainStore();
				break;
			case ScrollItem.State.LevelLimit:
				//do nothing
				break;
			case ScrollItem.State.Costed:
				// The last argument tells the dialog whether the current coins cover the item's
				// cost.
				BuyByCoinDialog.Popup(sender.Template.key, sender, Singleton<GameProgressDate>.Instance.GetCoins()>= sender.Template.Costed);
				break;
		}
	}

	protected bool IsPlayClickSound()
	{
		// Gives true about half the time, so the encouragement voice plays on roughly every other
		// pick.
		int randomnumber = WJUtils.RandomInt(2);

		if (randomnumber == 1)
		{
			return true;
		}
		return false;
	}

	protected void SetLockState(ScrollItem sender)
	{
		string dressType = sender.Template.Type;

		// Clears the flag on the sender captured by the callback, which also supplies the dress.
		sender.isLockState = false;

		PBasePandaManager.E_DressUpType type = PBasePandaManager.ConversionDressTypeToEnum(dressType);
		mPandaManager.PutonDress(type, sender.Template.key);
	}

	public void ScrollButtonEffect(GameObject mUIButton)
	{
		// Killing the old tween and resetting to 0.5 first keeps repeated presses from shrinking
		// the button step by step.
		DOTween.Kill(mUIButton.transform);
		mUIButton.transform.localScale = Vector3.one * 0.5f;
		mUIButton.transform.DOScale(mUIButton.transform.localScale*0.9f, .1f).SetLoops(2, LoopType.Yoyo);
	}

	public void OnScrollTypeClick ()
	{
		ScrollButtonEffect(rightUpButton.gameObject);
		ScrollButtonEffect(rightDownButton.gameObject);
	}

	protected string QueryScrollItemKeyByType(string itemTypeStr)
	{
		// Returns the stored dress key for a category so the list can mark what is worn.
		return Singleton<GameProgressDate>.Instance.GetDress(itemTypeStr);
	}

}
