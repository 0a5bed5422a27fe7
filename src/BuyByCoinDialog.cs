using UnityEngine;
using DG.Tweening;

/// <summary>
/// Purchase dialog: shows the cost when coins suffice, otherwise a not-enough-coins message.
/// </summary>
public class BuyByCoinDialog : PopupBoxBase {
		protected GameObject mCoinEnough;
		protected UIButton mBuyBtn;
		protected UIButton mCancelBtn1;
		protected UISprite mCoin;
		protected UILabel mCoinNum;

		protected GameObject mCoinNotEnough;
		protected UIButton mCancelBtn2;
		protected UILabel mNotEnoughCoinsText;

		protected UITexture mIcon;

	    public GameObject mCenter;
		public PBasePandaManager mPandaManager;
		public string LockKey;

		public ScrollItemTemplate scrollTem;
		public ScrollItem mScrollItem;
		public bool IsCoinEnough;

		/// <summary>
		/// LockKey, scrollTem, mScrollItem and IsCoinEnough must be set here before Start runs,
		/// because Start reads them.
		/// </summary>
		public static void Popup(string _lockKey, ScrollItem _scrollItem, bool _isCoinEnough){
				GameObject newGameObject = WJUtils.InstantiatePrefab("UI/Prefab/BuyByCoinDialog", GameObject.Find("Screen_Center"));
				BuyByCoinDialog buyByCoinDialog = newGameObject.AddComponent<BuyByCoinDialog>();
				buyByCoinDialog.LockKey = _lockKey;
				buyByCoinDialog.scrollTem = ScrollItemTemplate.Tem(_lockKey);
				buyByCoinDialog.mScrollItem = _scrollItem;
				buyByCoinDialog.IsCoinEnough = _isCoinEnough;

				buyByCoinDialog.Show(0f, null, PopupMode.ScaleOutback);
		}

		public event ED_1Param<int> UpdateCoins;

		void Start(){
				mCenter = GameObject.Find ("UI Root/Screen_Center");
				mPandaManager = WJUtils.FindComponent<PBasePandaManager>(mCenter, "Panda");

				transform.localPosition = Vector3.zero;

				mIcon = WJUtils.FindGameObjectByName(gameObject, "pos_icon").GetComponent<UITexture>();
				mIcon.mainTexture = Resources.Load(Singleton<GameProgressDate>.Instance.GetTextureFilePath() + "/" + scrollTem.filePath + "/" + scrollTem.Icon) as Texture;
				mIcon.MakePixelPerfect();
				mIcon.transform.localScale = GameUtils.String2Vector2(scrollTem.TipsIconScale);

			    mCoinEnough = WJUtils.FindGameObjectByName(gameObject, "CoinEnough");
			    mCoinEnough.SetActive(false);
				mBuyBtn = WJUtils.FindGameObjectByName(mCoinEnough, "button_buy").GetComponent<UIButton>();
				mBuyBtn.onClick.Add(new EventDelegate(this, "OnClickBuy"));

				mCancelBtn1 = WJUtils.FindGameObjectByName(mCoinEnough, "button_cancel").GetComponent<UIButton>();
				mCancelBtn1.onClick.Add(new EventDelegate(this, "OnClickCancle"));

				mCoin = WJUtils.FindGameObjectByName(mCoinEnough, "coin").GetComponent<UISprite>();
				mCoinNum = WJUtils.FindGameObjectByName(mCoin.gameObject, "Num").GetComponent<UILabel>();
				// Costed is turned into the label text by concatenating it with an empty string.
				mCoinNum.text = string.Empty + scrollTem.Costed;

			    mCoinNotEnough = WJUtils.FindGameObjectByName(gameObject, "CoinNotEnough");
			    mCoinNotEnough.SetActive(false);

				mCancelBtn2 = WJUtils.FindGameObjectByName(mCoinNotEnough, "button_cancel").GetComponent<UIButton>();
				mCancelBtn2.onClick.Add(new EventDelegate(this, "OnClickCancle"));

				mNotEnoughCoinsText = WJUtils.FindGameObjectByName(mCoinNotEnough, "notEnoughLabel").GetComponent<UILabel>();
				mNotEnoughCoinsText.text = StringsTemplate.Tem("P019_tips").text;

				// Both panels start inactive; only the one matching IsCoinEnough is shown.
				if(IsCoinEnough){
						mCoinEnough.SetActive(true);
				}else{
						mCoinNotEnough.SetActive(true);
				}
				MoveIn();
		}

		void Destroy(){
				if(mIsShowed){
						PopupCount--;
				}
		}

		private void MoveIn(){
				// Slides up from 600 units below centre over 0.2 seconds.
				transform.localPosition = new Vector3(0f, -600f, 0f);
				transform.DOLocalMoveY(0f, 0.2f).SetEase(Ease.Linear);
		}

		private void MoveOut(){
				transform.DOLocalMoveY(-600f, 0.2f).SetEase(Ease.Linear).OnComplete(
						()=>{
								Hide(null, true);
						});
		}

		void OnClickBuy(){
				Common.PlaySoundEffect ("Common:button");
				Common.PlaySoundEffect ("P019:buyOk");
				// 购买
				Singleton<GameProgressDate>.Instance.ChangeCoins(-scrollTem.Costed);
				Singleton<GameProgressDate>.Instance.PurchasedByCoin(scrollTem.key);
				mScrollItem.CurState = ScrollItem.State.Normal;

		    	//穿衣服
				string partTypeStr = scrollTem.Type;
				PBasePandaManager.E_DressUpType partType = PBasePandaManager.ConversionDressTypeToEnum(partTypeStr);
				// The bought item is put on the panda right away.
				mPandaManager.PutonDress(partType, scrollTem.key);
				
				// Depends on the scroll item sitting exactly three levels below its
				// ScrollContainer in the hierarchy.
				mScrollItem.transform.parent.parent.parent.GetComponent <ScrollContainer>().RefreshCurScrollList();

				// Hide runs only once the slide-out tween finishes.
				MoveOut();
		}

		void OnClickCancle(){
				Common.PlaySoundEffect("Common:button");
				MoveOut();
		}
}
