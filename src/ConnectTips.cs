using UnityEngine;
using DG.Tweening;

/// <summary>
/// Connection notice that drops in from the top, stays for one second, then rises and destroys
/// itself.
/// </summary>
public class ConnectTips : MonoBehaviour {
	
	protected UILabel mTipLabel;
	protected LabelAdapter mTipLabelAd;
	protected string mTipsKey;
	protected Vector3 mTipOriginPos;

	public ConnectTips ()
	{

	}
	
	public static void ShowConnectTips(string tipsKey){
		Create("UI/Prefab/Tips", tipsKey);
	}

	/// <summary>
	/// Reuses an existing "ConnectTips" object under Screen_Top, so repeated calls update one
	/// notice instead of stacking them.
	/// </summary>
	public static ConnectTips Create(string prefabPath, string tipsKey){
		GameObject uiRootGo = GameObject.Find("UI Root/Screen_Top");
		
		GameObject newConnectTips = WJUtils.FindGameObjectByName(uiRootGo, "ConnectTips");
		if(newConnectTips == null){
			newConnectTips = WJUtils.InstantiatePrefab(prefabPath, GameObject.Find("UI Root/Screen_Top"));
			newConnectTips.name = "ConnectTips";
		}

		if(newConnectTips.GetComponent<ConnectTips>() == null){
			newConnectTips.AddComponent<ConnectTips>();
		}
		
		ConnectTips tips = newConnectTips.GetComponent<ConnectTips>();
		tips.mTipsKey = tipsKey;
		if(tips.mTipLabelAd != null){
			tips.mTipLabelAd.StringKey = tipsKey;
			tips.mTipLabelAd.Reset();
		}
		
		return newConnectTips.GetComponent<ConnectTips>();
	}

	protected void Awake(){
		mTipLabel = WJUtils.FindGameObjectByName(gameObject, "TipsLabel").GetComponent<UILabel>();
		mTipLabelAd = WJUtils.FindGameObjectByName(gameObject, "TipsLabel").GetComponent<LabelAdapter>();
		// Captured in Awake before Start moves the object, so it holds the prefab's resting
		// position.
		mTipOriginPos = transform.localPosition;
	}

	protected void Start () {
		// Applies the key set by Create, which runs after Awake but before Start.
		mTipLabelAd.StringKey = mTipsKey;
		mTipLabelAd.Reset();
		
		gameObject.SetActive(true);
		transform.localPosition = new Vector3(0, 100, 0);
		this.transform.DOLocalMoveY(mTipOriginPos.y, 0.5f)
			.OnComplete(()=>{
				// Leaves 100 units above the resting position after a one-second hold.
				this.transform.DOLocalMoveY(mTipOriginPos.y + 100, 0.5f).SetDelay(1.0f).OnComplete(()=>{
					Destroy(this.gameObject);
				});
			});
	}
}
