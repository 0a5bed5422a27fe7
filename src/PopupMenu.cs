using UnityEngine;
using DG.Tweening;

/// <summary>
/// Listens to LBPopupMenu open/close to fade a full-screen dimming mask in and out, and forwards
/// menu button clicks as events.
/// </summary>
public class PopupMenu : MonoBehaviour 
{
	public delegate void EventParamNull();

	public event EventParamNull OnClickGoHome;
	public event EventParamNull OnClickTakePhoto;
	public event EventParamNull OnPurchased;
	public event EventParamNull OnMenuOpen;
	public event EventParamNull OnMenuClose;

	protected NGUIEventDelegate mMask;

	void Start()
	{
		// Store's event is static, so it outlives this component; OnDestroy must remove the
		// handler. The LBPopupMenu handlers are never removed here.
		Store.OnStorePurchasedCallback += OnStoreCallback;

		LBPopupMenu.Current.OnCloseMenu += OnClosePopupMenu;
		LBPopupMenu.Current.OnOpenMenu += OnOpenPopupMenu;

		CreateMaskSprite();

		// The store button is dropped up front when everything is already bought, and again in
		// OnStoreCallback after a purchase.
		if(Common.IsInAppPurchased())
		{
			LBPopupMenu.Current.RemoveButton("but_store");		
		}
		if (!WJUtils.IsMoreGameEnabled())
			LBPopupMenu.Current.RemoveButton ("but_mgame");
	}

	void OnDestroy()
	{
		Store.OnStorePurchasedCallback -= OnStoreCallback;
	}

	void CreateMaskSprite()
	{
		UISprite mask = null;
		// The mask sits 50 below the buttons' depth, so it covers the scene but not the menu. It
		// starts fully transparent and is scaled to 2999 to cover any screen.
		mask = NGUITools.AddSprite(this.gameObject, LBPopupMenu.Current.ButtonAtlas, "none", int.MaxValue);
		mask.depth = LBPopupMenu.Current.ButtonDepth-50;
		mask.color = new Color(0, 0, 0, 0);
		
		mMask = mask.gameObject.AddComponent<NGUIEventDelegate>();
		mMask.transform.localScale = new Vector3(2999, 2999, 1);
		mMask.gameObject.SetActive(false);
		
		// Without the collider the mask would receive no touch, so tapping outside the menu would
		// not close it.
		mMask.gameObject.AddComponent<BoxCollider>();
		
		mMask.OnTouchBegin += OnTouchMaskSprite;
		mMask.name = "Mask";
	}

	void OnTouchMaskSprite(NGUIEventDelegate sender)
	{
		LBPopupMenu.Current.CloseMenu(true);
		mMask.RemoveEventFocus();
	}

	void OnOpenPopupMenu()
	{
		mMask.gameObject.SetActive(true);
		
		UISprite sprite = mMask.GetComponent<UISprite>();
		
		// Killing by id stops a fade still running from a quick open/close, so two tweens never
		// fight over alpha.
		DOTween.Kill(sprite, false);
		
		DOTween.To(()=>{return sprite.alpha;}, (a)=>{sprite.alpha = a;}, 0.3f, 0.3f).SetEase(Ease.Linear).SetId(sprite);

		if(OnMenuOpen != null)
			OnMenuOpen();
	}

	void OnClosePopupMenu()
	{
		UISprite sprite = mMask.GetComponent<UISprite>();
		
		DOTween.Kill(sprite, false);
		
		// The mask is deactivated only once the fade reaches 0; if an open kills this tween first,
		// OnComplete never runs and the mask stays active.
		DOTween.To(()=>{return sprite.alpha;}, (a)=>{sprite.alpha = a;}, 0, 0.3f).SetEase(Ease.Linear).SetId(sprite).OnComplete(()=>{
			mMask.gameObject.SetActive(false);
		});

		if(OnMenuClose != null)
			OnMenuClose();
	}

	void OnStoreCallback()
	{
		if(OnPurchased != null)
			OnPurchased();

		// The purchase may have covered only one item, so the store button goes only when
		// IsInAppPurchased reports the whole set.
		if(Common.IsInAppPurchased())
		{
			LBPopupMenu.Current.RemoveButton("but_store");		
		}
	}

	public void OnPopupMenuClick(LBPopupMenu popupMenu)
	{
		// Dispatch goes by the clicked NGUI button's object name, so renaming a button in the
		// prefab silently disconnects it.
		string name = UIButton.current.name;
		
		if(name == "but_take_photo")
		{
			if(OnClickTakePhoto != null)
				OnClickTakePhoto();
			LBPopupMenu.Current.CloseMenu(false);
		}
		else if(name == "but_home")
		{
			Common.PlaySoundEffect("Common:button");
			
			if(OnClickGoHome != null)
				OnClickGoHome();
		}
		else if(name == "but_store")
		{
			Store.ShowMainStore();
			LBPopupMenu.Current.CloseMenu(false);
		}
		else if(name == "but_menu_open")
		{
			Common.PlaySoundEffect("Common:button");

		}
		else if(name == "but_mic_o")
		{
            Common.PlaySoundEffect("Common:button");	
		}
		else if (name == "but_mgame") {
			Common.PlaySoundEffect ("Common:button");
			WJUtils.ShowMoreGameDialog ("100218197", "market://search?q=lorvaria&c=apps");
		} 
		else if(name == "but_info")
		{
			InfoDialog.ShowDialog();
			LBPopupMenu.Current.CloseMenu(false);
		}
		else if(name == "but_gamecenter")
		{
		    Common.PlaySoundEffect("Common:button");	
		    WJUtils.GameCenterShowLeaderBoard();
		}
	}



}
