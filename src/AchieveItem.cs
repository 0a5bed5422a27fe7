using UnityEngine;
using DG.Tweening;

/// <summary>
/// One reward tile on the achievements screen. It drops into place, shows either the locked shadow
/// and star or the unlocked draggable award, and saves where the award was dragged.
/// </summary>
public class AchieveItem : DirtyObject {

	protected UIButton mShadow;
	protected UILabel mLevel;
	protected GameObject mAward;
	protected GameObject mStar;

	void Awake()
	{
		mAward = WJUtils.FindGameObjectByName (gameObject, "award");
	}

	void Start(){
		mShadow = WJUtils.FindGameObjectByName(gameObject, "shadow").GetComponent<UIButton>();
		mShadow.onClick.Add(new EventDelegate(this, "OnLockRewardClick"));
		DragObject dragAward;
		// Adds DragObject only when missing, so a component set up in the editor is reused.
		if (mAward.GetComponent<DragObject> () == null) {
			dragAward = mAward.AddComponent<DragObject> ();
		}
		dragAward = mAward.GetComponent<DragObject> ();

		dragAward.TouchEffectPositionBy = Vector3.zero;
		dragAward.TouchEffectScaleBy = Vector3.zero;
		dragAward.EffectDuration = 0.15f;
		dragAward.NoTouchEffect = true;
		dragAward.OnTouchBegin +=  (DragObject a)  => {
				dragAward.transform.DOKill();
				dragAward.transform.localScale = Vector3.one;
				// Touch feedback pops the award to 1.1 scale for 0.15s and back; the built-in
				// touch effect is turned off above.
				dragAward.transform.DOScale(Vector3.one + new Vector3(0.1f,0.1f), 0.15f).SetEase(Ease.Linear).SetUpdate(true).OnComplete(()=>{
					dragAward.transform.DOScale(Vector3.one, 0.15f).SetEase(Ease.Linear).SetUpdate(true);
				});
			return false;
		};

		dragAward.OnTouchEnd += OnDragEnd;

        



        mStar = WJUtils.FindGameObjectByName(gameObject, "star");
        mLevel = WJUtils.FindGameObjectByName(mStar, "levelLabel").GetComponent<UILabel>();
        // The level is the text after the first '0' in the object name. A name without '0' throws
        // here.
        mLevel.text = gameObject.name.Split('0')[1];

        Vector3 tempV3 = transform.localPosition;



        // On the first visit the award's authored position is saved; afterwards the stored
        // position is restored.
        if (GameProgressDate.Instance.IsFirstRunAchieveScene())
        {
            GameProgressDate.Instance.SetAwardPosition(gameObject.name, mAward.transform.localPosition.ToString());
        }
        else
        {
            mAward.transform.localPosition = GameUtils.String2Vector3(GameProgressDate.Instance.GetAwardPostion(gameObject.name));
        }

        

        // The tile is lifted 700 units and then drops back to its saved y. Higher levels take
        // longer, for example level 3 lasts 0.5 + 0.3 = 0.8s.
        transform.localPosition = transform.localPosition + new Vector3(0f, 700f, 0);

        transform.DOLocalMoveY(tempV3.y, 0.5f + (0.1f) * float.Parse(mLevel.text)).SetEase(Ease.OutBack).SetUpdate(true);



    }

	protected override void OnDoRefresh ()
	{
		base.OnDoRefresh ();

		bool isLock = false;

		Debug.Log ("GameProgressDate.Instance.IsAchieve(gameObject.name) ======= " + GameProgressDate.Instance.IsAchieve(gameObject.name));

		// Despite the variable name, an achieved reward is the one shown unlocked, with the award
		// visible and the shadow hidden.
		if (GameProgressDate.Instance.IsAchieve (gameObject.name))
			isLock = true;
		
		if (isLock) {
			mShadow.gameObject.SetActive(false);
			mStar.gameObject.SetActive(false);
			mAward.gameObject.SetActive(true);
		} else {
			mShadow.gameObject.SetActive(true);
			mStar.gameObject.SetActive(true);
            mAward.gameObject.SetActive(false);
		}
	}

	protected void OnLockRewardClick()
	{
		Common.PlaySoundEffect ("P052:duang");
	}

	protected bool OnDragEnd(DragObject sender)
	{
		Common.PlaySoundEffect ("P052:down_dada");

		// Every drop stores the new local position under this tile's name, so it is restored on
		// the next visit.
		GameProgressDate.Instance.SetAwardPosition (gameObject.name, sender.transform.localPosition.ToString ());
		return true;
	}
}
