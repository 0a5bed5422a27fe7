using UnityEngine;

/// <summary>
/// Trophy popup that freezes game time and pauses looping sound effects and background music until
/// it is closed.
/// </summary>
public class Achievement : PopupBoxBase {
		protected bool mIsAdsVisible;
		protected UIButton mBtnNext;
		protected UIButton mBtnHome;
		public bool isShowHomeBtn;
		private float lastTime;
		private ParticleSystem particle;

		public Achievement ()
		{
		}

		public static void ShowAchievement(bool _isShowHomeBtn){
				Achievement achievement = Create("UI/Prefab/Achievement");
				achievement.isShowHomeBtn = _isShowHomeBtn;
		}

		/// <summary>
		/// Returns the Achievement on the new instance, adding one if the prefab lacks it, so
		/// callers always get a component.
		/// </summary>
		protected static Achievement Create(string prefabName){
				GameObject uiRootGo = GameObject.Find("UI Root/Screen_Center"); 
				GameObject newTips = WJUtils.InstantiatePrefab(prefabName, uiRootGo);
				if(newTips.GetComponent<Achievement>() == null){
						newTips.AddComponent<Achievement>();
				}
				return newTips.GetComponent<Achievement>();
		}

		protected override void SuperAwake(){
				base.SuperAwake();
				Init();
				// Ad visibility is captured before OnBeginShow hides ads, so OnHidedOver can
				// restore them only if they were showing.
				mIsAdsVisible = WJUtils.IsAdsVisible();
				Show(null, PopupMode.None);
		}


		protected override void SuperStart(){
				base.SuperStart();
				Common.PlaySoundEffect("BGM:004");
				// Time.timeScale stays at zero until OnHidedOver sets it back to 1; closing by any
				// other path leaves the game frozen.
				Time.timeScale = 0.0f;
				// Seeds the real-time clock that Update uses to step the particle system while
				// scaled time is stopped.
				lastTime = Time.realtimeSinceStartup;
				//2015-06-11新需求 恭喜获得奖杯 引导语
				Common.PlaySoundEffect("P052:vo-girl-play-more-and-get-more-trophies");

				transform.localPosition = new Vector3(0f,0f,-10f);
				if (isShowHomeBtn) {
						mBtnHome.gameObject.SetActive (true);
				}else{
						mBtnHome.gameObject.SetActive (false);
				}

				// On screens wider than the reference ratio the buttons anchor to the "back" child
				// rather than the popup root.
				float times = CameraUtils.getTimes ();
				if (times > 1.0f) {
						mBtnNext.GetComponent<UIAnchor> ().container = WJUtils.FindGameObjectByName (gameObject, "back");
						mBtnHome.GetComponent<UIAnchor> ().container = WJUtils.FindGameObjectByName (gameObject, "back");
				}else{
					mBtnNext.GetComponent<UIAnchor> ().container = gameObject;
					mBtnHome.GetComponent<UIAnchor> ().container = gameObject;
				}
		}

		/// <summary>
		/// With timeScale at zero the particle system would not advance, so it is stepped manually
		/// by real elapsed time each frame.
		/// </summary>
		void Update(){
			float deltaSmiulate = Time.realtimeSinceStartup - lastTime;

			particle.Simulate (deltaSmiulate, true, false);

			lastTime = Time.realtimeSinceStartup;
		}

		protected override void OnBeginShow(){
				base.OnBeginShow();
				WJUtils.HideAds();
				Debug.Log("achievement hide ads");
		}

		protected override void OnHidedOver(){
				base.OnHidedOver();
				if(mIsAdsVisible){
						Common.ShowAdsLastPos();
				}
				Time.timeScale = 1.0f;
		}

		/// <summary>
		/// Both the next and home buttons call this, so they close the popup the same way.
		/// </summary>
		protected void OnClickClose(){
				Common.PlaySoundEffect("Common:button");
				Singleton<GameProgressDate>.Instance.DisenableFirstRunAchieceScene();
				CancelInvoke("OnClickClose");
				Common.StopSoundEffect("BGM:004");

				// Hiding, music resume and effect resume wait for the one-second fade to black to
				// finish.
				ScreenFade.ShowScreenFade(Color.black, 1.0f, null, (ScreenFade a) =>
				                          {
						Hide(null, true);
						WJSound2D.ResumeBackgroundMusic();

						EffectResume();
				}, 100);
				//退出成就面板
				if(GameObject.Find("PBase").GetComponent<PBaseScene>() != null 
				&& GameObject.Find("PBase").GetComponent<PBaseScene>().QueryCurrentPage() == "P051"){
						GameObject.Find("PBase").GetComponent<P051Scene>().InitAwardPosition();
				}
		}

		/// <summary>
		/// Pauses sounds and resolves child objects; runs in SuperAwake, before SuperStart uses
		/// mBtnNext and mBtnHome.
		/// </summary>
		protected void Init(){
				EffectPause();
				WJSound2D.PauseBackgroundMusic();
				particle = WJUtils.FindGameObjectByName (gameObject, "star_achievement").GetComponent<ParticleSystem> ();

				mBtnNext = WJUtils.FindGameObjectByName(gameObject, "button_next").GetComponent<UIButton>();
				mBtnNext.onClick.Add(new EventDelegate(OnClickClose));
				mBtnHome = WJUtils.FindGameObjectByName(gameObject, "button_home").GetComponent<UIButton>();
				mBtnHome.onClick.Add(new EventDelegate(OnClickClose));
		}

		/// <summary>
		/// Only effects that are currently playing are paused.
		/// </summary>
		protected void EffectPause(){
				if(Common.IsPlaySoundEffect("P020:babybaby_sing")){
						Common.PauseEffect("P020:babybaby_sing");
				}
				if(Common.IsPlaySoundEffect("P020:guitarrock")){
						Common.PauseEffect("P020:guitarrock");
				}
				if(Common.IsPlaySoundEffect("P020:drumbeat")){
						Common.PauseEffect("P020:drumbeat");
				}
				if(Common.IsPlaySoundEffect("P018:baby_snore")){
						Common.PauseEffect("P018:baby_snore");
				}
				if(Common.IsPlaySoundEffect("P009:baby_feelcold")){
						Common.PauseEffect("P009:baby_feelcold");
				}
		}

		/// <summary>
		/// Resumes all five effects without checking whether each one was paused.
		/// </summary>
		protected void EffectResume(){
				Common.ResumeEffect("P020:babybaby_sing");
				Common.ResumeEffect("P020:guitarrock");
				Common.ResumeEffect("P020:drumbeat");
				Common.ResumeEffect("P018:baby_snore");
				Common.ResumeEffect("P009:baby_feelcold");
		}
}
