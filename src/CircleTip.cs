using UnityEngine;

/// <summary>
/// Circle hint that shows for durationTime on its first run after enabling, then every intervalTime
/// for durationTime.
/// </summary>
public class CircleTip : MonoBehaviour {

		public float intervalTime;
		public float durationTime;

		private bool isFirstRun;
		private bool tipRun;
		
		private Animation mTipCircle;
		private float currentTime = 0f;

		public bool EnableTip{
				get{
						return tipRun;
				}
				set{
						// Restarts the cycle timer so a toggled hint begins its timing from zero.
						currentTime = 0f;
						tipRun = value;
						if(!value){
								mTipCircle.GetComponent<UIPanel>().alpha = 0f;
						}
				}
		}

	  	void Start () {
				mTipCircle = gameObject.GetComponent<Animation>();
				mTipCircle.GetComponent<UIPanel>().alpha = 0f;
		}

		void OnEnable(){
				isFirstRun = true;
		}
		
		void Update () {
				if(tipRun){
						mTipCircle.gameObject.SetActive(true);
						mTipCircle.enabled = true;
						if(isFirstRun){
								// The first cycle plays immediately, with no interval before it.
								if(currentTime >= durationTime){
										isFirstRun = false;
										currentTime = 0f;
										mTipCircle.GetComponent<UIPanel> ().alpha = 0f;
								}else{
										mTipCircle.GetComponent<UIPanel> ().alpha = 1f;
										mTipCircle.Play ("CircleTip");
								}
						}else{
								if(currentTime >= intervalTime){
										if(currentTime >= intervalTime + durationTime){
												currentTime = 0f;
												mTipCircle.GetComponent<UIPanel> ().alpha = 0f;
										}else{
												mTipCircle.GetComponent<UIPanel> ().alpha = 1f;
												mTipCircle.Play ("CircleTip");
										}
								}
						}

						// Uses real frame time every frame, so timing follows seconds
						// regardless of frame rate.
						currentTime += Time.deltaTime;
				}
		}
}
