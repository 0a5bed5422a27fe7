using UnityEngine;
using DG.Tweening;

/// <summary>
/// Base for animated popups. Each popup's child named "content" animates, a child named "mask" dims
/// the screen, and an added full-screen widget blocks input during transitions.
/// </summary>
public class PopupBoxBase : MonoBehaviour
{
	/// <summary>
	/// Counts live popup components. Incremented in Awake and decremented in OnDestroy, so an
	/// object that never woke is not counted.
	/// </summary>
	static public int PopupCount = 0;

	protected UISprite mMask;
	protected GameObject mContent;
	protected UIWidget mEventMask;
	protected UIWidget mContentWidget;
	protected float mMaskAlpha = 0.45f;
	protected bool mIsShowed = false;

	protected PopupMode mPopupMode;
	public enum PopupMode
	{
		ScaleOutback,
		ScaleOutbackWithAlpha,
		RotateMoveWithAlpha,
        None	// blank popup without animation
	}

	void Awake()
	{
		PopupCount++;
		SuperAwake ();
	}

	void Start ()
	{
		SuperStart ();
	}

	void OnDestroy()
	{
		PopupCount--;
	}

	protected virtual void SuperAwake()
	{
		// must have a content
		mContent = WJUtils.FindGameObjectByName(gameObject, "content");
		if(mContent == null)
		{
			Debug.LogError("Need a content in the gameobject!");
		}

		// Runs even when the content lookup failed, so a missing "content" child ends in an
		// exception here after the logged error.
		mContentWidget = mContent.GetComponent<UIWidget> ();

		// must have a mask
		var maskObj = WJUtils.FindGameObjectByName(gameObject, "mask");
		mMask = maskObj.GetComponent<UISprite>();
		if(mMask == null)
		{
			Debug.LogError("Need a mask in the gameobject!");
		}

		// The popup starts hidden; Show reactivates it in OnBeginShow.
		gameObject.SetActive (false);

		// create the event mask
		mEventMask = NGUITools.AddChild<UIWidget> (gameObject);
		// A 9999x9999 collider at depth 999 catches every touch above other widgets while the
		// popup animates.
		mEventMask.gameObject.AddComponent<BoxCollider>().size = new Vector3(9999, 9999);
		mEventMask.depth = 999;
		mEventMask.name = "PopupMenu Event Mask";
		mEventMask.gameObject.SetActive (true);
	}

	protected virtual void SuperStart()
	{
	}

	protected virtual void OnShowedOver()
	{
		// Input is unblocked only after the show animation completes.
		mEventMask.gameObject.SetActive (false);
		mIsShowed = true;
	}

	protected virtual void OnHidedOver()
	{
		gameObject.SetActive (false);
		mEventMask.gameObject.SetActive (false);
		mIsShowed = false;
	}

	protected virtual void OnBeginShow()
	{
        Common.PlaySoundEffect("Common:popup");

		mEventMask.gameObject.SetActive (true);
		gameObject.SetActive (true);
	}

	protected virtual void OnBeginHide()
	{
		Common.PlaySoundEffect("Common:close");

		mEventMask.gameObject.SetActive (true);
	}

	protected void FadeinMask(float duration)
	{
		DOTween.Kill (mMask);
		mMask.alpha = 0f;
		// Mask alpha restarts at 0 on every show and rises to mMaskAlpha (0.45 by default). The
		// tween id lets a later fade kill this one.
		DOTween.To (()=>mMask.alpha, (a)=>mMask.alpha = a, mMaskAlpha, duration)
		.SetId (mMask)
		.SetUpdate (true)
		.SetEase (Ease.InOutSine);

	}

	protected void FadeoutMask(float duration)
	{
		DOTween.Kill (mMask);
		DOTween.To (()=>mMask.alpha, (a)=>mMask.alpha = a, 0, duration)
		.SetId (mMask)
		.SetUpdate (true)
			.SetEase (Ease.Linear);
	}

	protected void Show_ScaleOutback(ED_Void callback)
	{
		// Content is reset to 30% scale before the tween, so a show that interrupts a hide still
		// grows from 0.3 to 1.
		mContent.transform.localScale = Vector3.one * 0.3f;
		DOTween.Kill (mContent.transform);
		mContent.transform.DOScale (1f, 0.6f).SetEase(Ease.OutBack)
			.SetUpdate (true)
			.OnComplete (()=>{
				if(callback != null)
				{
					callback();
				}
			});

		FadeinMask (1f);
	}

	protected void Hide_ScaleOutback(ED_Void callback)
	{
		DOTween.Kill (mContent.transform);
		mContent.transform.DOScale (0.3f, 0.6f).SetEase(Ease.InBack)
			.SetUpdate (true)
			.OnComplete (()=>{
				if(callback != null){
					callback();
				}
			});

		FadeoutMask (0.3f);
	}

	protected void Show_ScaleOutbackWithAlpha(ED_Void callback)
	{
		if (mContentWidget == null)
		{
			Debug.LogError ("Need ContentWidget!!!!");
		}

		mContentWidget.alpha = 0f;
		mContent.transform.localScale = Vector3.one * 0.85f;
		DOTween.Kill (mContent.transform);
		mContent.transform.DOScale (1f, 0.35f).SetEase(Ease.OutBack)
			.SetUpdate (true)
			.OnComplete (()=>{
				if(callback != null)
				{
					callback();
				}
			});

		DOTween.Kill (mContentWidget);
		DOTween.To (()=>mContentWidget.alpha, (a)=>mContentWidget.alpha = a, 1, 0.3f)
			.SetId(mContentWidget)
			.SetUpdate (true)
			.SetEase (Ease.Linear);

		FadeinMask (0.3f);
	}

	protected void Hide_ScaleOutbackWithAlpha(ED_Void callback)
	{
		if (mContentWidget == null)
		{
			Debug.LogError ("Need ContentWidget!!!!");
		}
		DOTween.Kill (mContent.transform);
		mContent.transform.DOScale (0.85f, 0.35f).SetEase(Ease.InBack)
			.SetUpdate (true)
				.OnComplete (()=>{
					if(callback != null){
						callback();
					}
				});

		DOTween.Kill (mContentWidget);
		DOTween.To (()=>mContentWidget.alpha, (a)=>mContentWidget.alpha = a, 0, 0.3f)
			.SetId(mContentWidget)
			.SetUpdate (true)
				.SetEase (Ease.Linear);

		FadeoutMask (0.3f);
	}

	protected void Show_RotateMoveWithAlpha(ED_Void callback)
	{
		if(mContentWidget == null)
		{
			Debug.LogError("Need ContentWidget!!!!");
		}
		mContentWidget.alpha = 0f;
		mContent.transform.localRotation = Quaternion.Euler (0, 0, -5f);
		// Content is shifted down 220 units first, and the relative move brings it back up to
		// where it was.
		mContent.transform.localPosition -= Vector3.up * 220;

		DOTween.Kill (mContent.transform);
		mContent.transform.DOLocalMove (Vector3.up * 220f, 0.6f).SetRelative (true).SetEase (Ease.InOutSine).SetUpdate (true);
		// The callback hangs on the rotation, which waits 0.3s and runs 0.3s, so it ends at 0.6s
		// together with the move.
		mContent.transform.DOLocalRotate (Vector3.zero, 0.3f).SetDelay (0.3f).SetEase (Ease.InOutSine).SetUpdate (true).OnComplete (()=>{
			if(callback != null)
			{
				callback();
			}
		});

		DOTween.Kill (mContentWidget);
		DOTween.To (()=>mContentWidget.alpha, (a)=>mContentWidget.alpha = a, 1, 0.5f)
			.SetId(mContentWidget)
			.SetUpdate (true).SetEase(Ease.Linear);
		
		FadeinMask (1f);
	}

	protected void Hide_RotateMoveWithAlpha(ED_Void callback)
	{
		if (mContentWidget == null)
		{
			Debug.LogError ("Need ContentWidget!!!!");
		}
		DOTween.Kill (mContent.transform);
		mContent.transform.DOLocalMove (-Vector3.up * 220f, 0.6f).SetRelative (true).SetEase (Ease.InOutSine).SetUpdate (true);
		mContent.transform.DOLocalRotate (new Vector3(0, 0, -5f), 0.3f).SetDelay (0.3f).SetEase (Ease.InOutSine).SetUpdate (true).OnComplete (()=>{
			if(callback != null)
			{
				callback();
			}
		});
		
		DOTween.Kill (mContentWidget);
		DOTween.To (()=>mContentWidget.alpha, (a)=>mContentWidget.alpha = a, 0, 0.5f)
			.SetId(mContentWidget)
			.SetUpdate (true).SetEase(Ease.Linear);

		FadeoutMask (0.3f);
	}

    protected void Show_None(ED_Void callback)
    {
        if (mContentWidget == null)
        {
            Debug.LogError("Need ContentWidget!!!!");
        }

        DOTween.Kill(mContentWidget);

        DOTween.To(() => mContentWidget.alpha, (a) => mContentWidget.alpha = a, 1, 0.3f)
            .SetId(mContentWidget)
            .SetUpdate(true).SetEase(Ease.Linear)
            .OnComplete(() => { if (callback != null) callback(); });

        FadeinMask(0.3f);
    }

    protected void Hide_None(ED_Void callback)
    {
        if (mContentWidget == null)
        {
            Debug.LogError("Need ContentWidget!!!!");
        }

        DOTween.Kill(mContentWidget);

        // Alpha goes to 1 here, not 0, so this hide fades only the mask while the content stays
        // opaque until deactivated.
        DOTween.To(() => mContentWidget.alpha, (a) => mContentWidget.alpha = a, 1, 0.5f)
            .SetId(mContentWidget)
            .SetUpdate(true).SetEase(Ease.Linear)
            .OnComplete(() => { if (callback != null) callback(); });

        FadeoutMask(0.3f);
    }


	public void Show(float delay, ED_Void onshowed, PopupMode mode = PopupMode.ScaleOutback)
	{
		// Empty tween used as an unscaled-time delay before the actual Show.
		DOTween.To (()=>0, (v)=>{

		}, 0, delay).SetUpdate (true).OnComplete(()=>{
			Show (onshowed, mode);
		});
	}

	public void Show(ED_Void onshowed, PopupMode mode = PopupMode.ScaleOutback)
	{
		EventPopupModeCallback callback = null;
		// Stored so that Hide plays the reverse of whichever animation was used to show.
		mPopupMode = mode;

		switch (mPopupMode)
		{
		case PopupMode.ScaleOutback:
			callback = Show_ScaleOutback;
			break;
		case PopupMode.ScaleOutbackWithAlpha:
			callback = Show_ScaleOutbackWithAlpha;
			break;
		case PopupMode.RotateMoveWithAlpha:
			callback = Show_RotateMoveWithAlpha;
			break;
        case PopupMode.None:
            callback = Show_None;
            break;
        }

		OnBeginShow ();
		// Needs a mode covered by the switch; otherwise callback stays null.
		callback (()=>{

			OnShowedOver();
			if(onshowed != null)
			{
				onshowed();
			}
		});
	}

	public void Hide(ED_Void onhide, bool autoDestroy = false)
	{
		EventPopupModeCallback callback = null;

		switch (mPopupMode)
		{
		case PopupMode.ScaleOutback:
			callback = Hide_ScaleOutback;
			break;
		case PopupMode.ScaleOutbackWithAlpha:
			callback = Hide_ScaleOutbackWithAlpha;
			break;
		case PopupMode.RotateMoveWithAlpha:
			callback = Hide_RotateMoveWithAlpha;
			break;
        case PopupMode.None:
            callback = Hide_None;
            break;
        }

		OnBeginHide ();
		callback (()=>{

			OnHidedOver();
			if(onhide != null)
			{
				onhide();
			}

			if(autoDestroy)
			{
				// Destroying after OnHidedOver also decrements PopupCount through OnDestroy.
				Destroy(gameObject);
			}
		});
	}

	protected delegate void EventPopupModeCallback(ED_Void callback);
}
