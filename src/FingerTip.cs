using UnityEngine;
using DG.Tweening;

/// <summary>
/// Finger hint that, after each intervalTime, plays a click, a move or a two-step animation for a
/// computed durationTime.
/// </summary>
public class FingerTip : MonoBehaviour {

		private float intervalTime;
		public float durationTime;

		private string aniName;
		private string aniName2;

		private bool isSpecial;

		private Vector3 startPos;
		private Vector3 endPos;
		private Vector3 clickPos;
		

		private bool isFingerMove = false;
		private bool isTipRunning = false;
		private bool tipRun = false;
		
		private Animation mTipFinger;
		private float currentTime = 0f;

		/// <summary>
		/// Each overload expects a FingerTip already on the GameObject; none of them adds one.
		/// </summary>
		public static FingerTip Generate(GameObject fingerTipGo, string _aniName, bool _isFingerMove, Vector3 _startPos, Vector3 _endPos, float _intervalTime = 3.0f, bool _isSpecial = false){
				FingerTip fingerTipScript = fingerTipGo.GetComponent<FingerTip>();
				fingerTipScript.aniName = _aniName;
				fingerTipScript.isFingerMove = _isFingerMove;
				fingerTipScript.startPos = _startPos;
				fingerTipScript.endPos = _endPos;
				fingerTipScript.IntervalTime = _intervalTime;
				fingerTipScript.isSpecial = _isSpecial;
				return fingerTipScript;
		}

		/// <summary>
		/// Leaves startPos and endPos at their earlier values, so this overload is for hints that
		/// do not move.
		/// </summary>
		public static FingerTip Generate(GameObject fingerTipGo, string _aniName, bool _isFingerMove = false, float _intervalTime = 3.0f, bool _isSpecial = false){
				FingerTip fingerTipScript = fingerTipGo.GetComponent<FingerTip>();
				fingerTipScript.aniName = _aniName;
				fingerTipScript.isFingerMove = _isFingerMove;

				fingerTipScript.IntervalTime = _intervalTime;
				fingerTipScript.isSpecial = _isSpecial;
				return fingerTipScript;
		}

		/// <summary>
		/// Two-clip overload; isSpecial defaults to true, so Update uses aniName2.
		/// </summary>
		public static FingerTip Generate(GameObject fingerTipGo, string _aniName, string _aniName2, Vector3 _startPos, Vector3 _endPos, float _intervalTime = 3.0f, bool _isFingerMove = false, bool _isSpecial = true){
				FingerTip fingerTipScript = fingerTipGo.GetComponent<FingerTip>();
				fingerTipScript.aniName = _aniName;
				fingerTipScript.aniName2 = _aniName2;				
				fingerTipScript.startPos = _startPos;
				fingerTipScript.endPos = _endPos;
				
				fingerTipScript.isFingerMove = _isFingerMove;
				fingerTipScript.IntervalTime = _intervalTime;
				fingerTipScript.isSpecial = _isSpecial;
				return fingerTipScript;
		}

		/// <summary>
		/// Same as the two-clip overload plus a click position; the finger jumps there after the
		/// move.
		/// </summary>
		public static FingerTip Generate(GameObject fingerTipGo, string _aniName, string _aniName2, Vector3 _startPos, Vector3 _endPos, Vector3 _clickPos, float _intervalTime = 3.0f, bool _isFingerMove = true, bool _isSpecial = true){
				FingerTip fingerTipScript = fingerTipGo.GetComponent<FingerTip>();
				fingerTipScript.aniName = _aniName;
				fingerTipScript.aniName2 = _aniName2;				
				fingerTipScript.startPos = _startPos;
				fingerTipScript.endPos = _endPos;
				fingerTipScript.clickPos = _clickPos;

				fingerTipScript.isFingerMove = _isFingerMove;
				fingerTipScript.IntervalTime = _intervalTime;
				fingerTipScript.isSpecial = _isSpecial;
				return fingerTipScript;
		}

		public bool EnableTip{
				get{
						return tipRun;
				}
				set{
						currentTime = 0f;
						tipRun = value;
						if(!value){
								gameObject.GetComponent<UIPanel>().alpha = 0f;
						}else{
								// Clearing isTipRunning lets the move sequences start again on the
								// next cycle.
								isTipRunning = false;
						}
				}
		}

		public string AniName{
				get{
						return aniName;
				}
				set{
						aniName = value;
				}
		}

		public Vector3 StartPos{
				get{
						return startPos;
				}
				set{
						startPos = value;
				}
		}

		public Vector3 EndPos{
				get{
						return endPos;
				}
				set{
						endPos = value;
				}
		}

		public bool IsFingerMove{
				get{
						return isFingerMove;
				}
				set{
						isFingerMove = value;
				}
		}

		public float IntervalTime{
				get{
						return intervalTime;
				}
				set{
						intervalTime = value;
				}
		}

		public bool IsTipRunning{
				get{
						return isTipRunning;
				}
		}

	  	void Start () {
				mTipFinger = gameObject.GetComponent<Animation>();
				mTipFinger.GetComponent<UIPanel>().alpha = 0f;
		}

		void Update () {
				if(tipRun){

						mTipFinger.gameObject.SetActive(true);
						mTipFinger.enabled = true;
						// durationTime is worked out again every frame from clip lengths, so a
						// clip must exist for every name used.
						if(!isSpecial){
								if(AniName == null){
										durationTime = 0.5f + gameObject.GetComponent<Animation>().GetClip("HandIn").length + 0.4f;
								}else if(isFingerMove ){
										// Moving case: click clip, plus 0.8 seconds, plus HandIn,
										// plus 0.4 seconds; e.g. 1.0 + 0.8 + 0.5 + 0.4 = 2.7
										// seconds.
										durationTime = gameObject.GetComponent<Animation>().GetClip(AniName).length + 0.8f+ gameObject.GetComponent<Animation>().GetClip("HandIn").length + 0.4f;
								}else{
										durationTime = gameObject.GetComponent<Animation>().GetClip(AniName).length;
								}
						}else{
								if(isFingerMove){
										durationTime = 0.5f + gameObject.GetComponent<Animation>().GetClip("HandIn").length + 0.4f + gameObject.GetComponent<Animation>().GetClip(aniName2).length;
								}else{
										durationTime = gameObject.GetComponent<Animation>().GetClip(aniName).length + gameObject.GetComponent<Animation>().GetClip(aniName2).length + 0.3f;
								}
						}
						
						if(currentTime >= IntervalTime){//整个循环时间周期
								if(currentTime >= IntervalTime + durationTime){
										currentTime = 0f;

										// isTipRunning stops each move sequence from restarting
										// within one display window.
										if(isTipRunning){
												isTipRunning = false;
										}
										mTipFinger.GetComponent<UIPanel>().alpha = 0f;
								}else{//有点击动画的处理
										mTipFinger.GetComponent<UIPanel>().alpha = 1f;
										if(!isSpecial){
												// A click without a move is played again every frame
												// during the window.
												if(AniName != null && !IsFingerMove){
														isTipRunning = true;
														mTipFinger.Play(AniName);
												}else if(AniName != null  && IsFingerMove && !isTipRunning){
														isTipRunning = true;
														mTipFinger.transform.position = StartPos;
														mTipFinger.Play("HandIn");
														float HandInLen = gameObject.GetComponent<Animation>().GetClip("HandIn").length;

														GameObject hand = WJUtils.FindGameObjectByName(gameObject, "Hand");


														// The move starts 0.2 seconds after HandIn ends; the
														// click clip plays once the finger arrives.
														mTipFinger.transform.DOMove(EndPos, 0.5f).SetEase(Ease.OutSine).SetDelay(HandInLen + 0.2f).OnPlay(()=>{
																hand.SetActive(true);
														}).OnComplete(()=>{
																mTipFinger.Play(AniName);
														});
												}else if(AniName == null && IsFingerMove && !isTipRunning){
														isTipRunning = true;
														transform.position = StartPos;
														GameObject hand = WJUtils.FindGameObjectByName(gameObject, "Hand");
														
														hand.gameObject.SetActive(true);
														mTipFinger.Play("HandIn");

														float HandInLen= gameObject.GetComponent<Animation>().GetClip("HandIn").length;
														transform.DOMove(EndPos, 0.5f).SetEase(Ease.OutSine).SetDelay(HandInLen + 0.2f).OnComplete(()=>{
																hand.SetActive(false);
														});


												}
										}else{
												if(aniName != null && aniName2 != null && !isTipRunning && !IsFingerMove){
														isTipRunning = true;
														transform.position = startPos;
														mTipFinger.Play(aniName);
														// The second step waits for the HandClick clip
														// length, not aniName's length.
														DOTween.To(()=>mTipFinger.GetComponent<UIPanel>().alpha, x=> mTipFinger.GetComponent<UIPanel>().alpha= x, 0f, 0.1f).SetDelay(gameObject.GetComponent<Animation>().GetClip("HandClick").length).OnComplete(()=>{
																mTipFinger.Play(aniName);
																DOTween.To(()=>mTipFinger.GetComponent<UIPanel>().alpha, x=> mTipFinger.GetComponent<UIPanel>().alpha= x, 0f, 0.1f).OnComplete(()=>{
																		transform.position = endPos;
																		mTipFinger.Play(aniName2);
																});
														});
												}
												if(aniName == null && aniName2 != null && !isTipRunning && IsFingerMove){
														isTipRunning = true;
														mTipFinger.transform.position = StartPos;
														mTipFinger.Play("HandIn");

														float HandInLen= gameObject.GetComponent<Animation>().GetClip("HandIn").length;

														GameObject hand = WJUtils.FindGameObjectByName(gameObject, "Hand");

														mTipFinger.transform.DOMove(EndPos, 0.5f).SetEase(Ease.OutSine).SetDelay(HandInLen + 0.2f).OnPlay(()=>{
																hand.SetActive(true);
														}).OnComplete(()=>{
																// The finger jumps to clickPos after reaching
																// EndPos, so the click can play away from the move's
																// end point.
																mTipFinger.transform.position = clickPos;
																mTipFinger.Play(aniName2);
														});
												}
										}

										
										
								}
						}

						
						// Uses real frame time every frame, so timing does not depend on frame
						// rate.
						currentTime += Time.deltaTime;
				}
		}
}
