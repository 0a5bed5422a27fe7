/*
 * Drives the panda's look through the stages of a cleaning game by switching child objects on and
 * off, fading UI widgets and placing the flexed feet. Initialize must run first, during the
 * wake-up step, because every stage method works on the body parts it looks up. The game calls the
 * stage methods in order: PandaGameStart, PandaDustCollectFloor, PandaDity, PandaClean,
 * PandaGameEnd. PandaGameStart also starts two foot-twitch loops, one per foot. Each loop waits a
 * random time, blinks its foot's texture and then schedules itself again, so it runs until the
 * object is gone.
 */
using System;
using UnityEngine;
using DG.Tweening;
using UnityEngine.Rendering;

public class P017PandaManager : PBasePandaManager
{
        /// <summary>
        /// Parts found once in Initialize and shared by every stage method. mFoot2 is the parent
        /// that the four foot objects below are searched under.
        /// </summary>
        private GameObject mArms;       
        private GameObject mEyeBrows;        
        private GameObject mFoot;       
        private GameObject mFoot2;
        private GameObject mLeftFoot;
        private GameObject mRightFoot;
        private GameObject mLeftFootFlex;
        private GameObject mRightFootFlex;

        protected override void SuperAwake()
        {
                base.SuperAwake();
                // Runs after the base wake-up step, because the lookups search the inherited mBody
                // and mEyes objects.
                Initialize();
        }

        protected override void SuperStart()
        {
                base.SuperStart();
        }

        protected override void SuperDestroy()
        {
                base.SuperDestroy();
        }

        protected void Initialize()
        {
                mArms = WJUtils.FindGameObjectByName(mBody, "Arms");
                mEyeBrows = WJUtils.FindGameObjectByName(mEyes, "EyeBrows");
                mFoot = WJUtils.FindGameObjectByName(mBody, "Foot");
                // mFoot2 must be found before the next four lookups, since they search inside it.
                mFoot2 = WJUtils.FindGameObjectByName(mBody, "Foot_2");
                mLeftFoot = WJUtils.FindGameObjectByName(mFoot2, "LeftFoot");
                mRightFoot = WJUtils.FindGameObjectByName(mFoot2, "RightFoot");
                mLeftFootFlex = WJUtils.FindGameObjectByName(mFoot2, "LeftFootFlex");
                mRightFootFlex = WJUtils.FindGameObjectByName(mFoot2, "RightFootFlex");
        }

        public void PandaGameStart()
        {
                // Hides every eyebrow variant so that only EyeBrows_02 shows after the next line.
                foreach (Transform child in mEyeBrows.transform)
                {
                        child.gameObject.SetActive(false);
                }
                WJUtils.FindGameObjectByName(mEyeBrows, "EyeBrows_02").SetActive(true);
                WJUtils.FindGameObjectByName(mEyes, "EyeLidsDown").SetActive(true);
                mArms.SetActive(false);
                WJUtils.FindGameObjectByName(mBody, "ArmsBack").SetActive(true);
                
                PandaBlinkClose();
                PandaMouth(WJUtils.FindGameObjectByName(mMouthes, "MouthDaze"), WJUtils.FindGameObjectByName(mMouthes, "MouthClose"), true);

                // Each call starts one more self-repeating twitch chain per foot, so calling this
                // twice doubles the twitching.
                PandaFootFlex();
        }

        public void PandaDustCollectFloor()
        {
                // Swaps the feet by alpha rather than by active state: the mFoot widget goes fully
                // clear and the mFoot2 widget fully opaque.
                mFoot.GetComponent<UIWidget>().alpha = 0;
                mFoot2.GetComponent<UIWidget>().alpha = 1;
                WJUtils.FindGameObjectByName(mBody, "ArmsBack").SetActive(false);
                mArms.SetActive(true);
        }

        public void PandaDity()
        {
                StopPandaMouthBlink();
                WJUtils.FindGameObjectByName(mEyes, "EyesClose_01").SetActive(true);
                BodyPartChange(WJUtils.FindGameObjectByName(mMouthes, "MouthClose"));
                // Hides the plain feet so that only the flex poses set below show.
                mLeftFoot.SetActive(false);
                mRightFoot.SetActive(false);
                // The right foot mirrors the left: x is negated, and the 180 degree Y turn flips
                // it, so the same -20 degree Z tilt reads as a mirrored tilt.
                mLeftFootFlex.transform.localPosition = new Vector3(-123, -67);
                mLeftFootFlex.transform.localEulerAngles = new Vector3(0, 0, -20);
                mRightFootFlex.transform.localPosition = new Vector3(123, -67);
                mRightFootFlex.transform.localEulerAngles = new Vector3(0, 180, -20);
        }

        public void PandaClean()
        {
                // Fades the closed-eye sprite out over time instead of hiding it at once.
                FadeOut(WJUtils.FindGameObjectByName(mEyes, "EyesClose_01"), 1, 0.5f, null);
                BodyPartChange(WJUtils.FindGameObjectByName(mMouthes, "MouthSmile"));
                WJUtils.FindGameObjectByName(mEyes, "EyeLidsDown").SetActive(false);
                WJUtils.FindGameObjectByName(mMouthes, "MouthClose").SetActive(false);
                PandaMouth(WJUtils.FindGameObjectByName(mMouthes, "MouthSmile"), WJUtils.FindGameObjectByName(mMouthes, "MouthSmileClose"), true);
        }

        public void PandaGameEnd()
        {
                // Brings back the plain feet that PandaDity hid. The flex poses move to a mirrored
                // 53 degree tilt at (±115, -63).
                mLeftFoot.SetActive(true);
                mRightFoot.SetActive(true);
                mFoot.GetComponent<UIWidget>().alpha = 0;
                mFoot2.GetComponent<UIWidget>().alpha = 1;
                mLeftFootFlex.transform.localPosition = new Vector3(-115, -63);
                mLeftFootFlex.transform.localEulerAngles = new Vector3(0, 0, 53);
                mRightFootFlex.transform.localPosition = new Vector3(115, -63);
                mRightFootFlex.transform.localEulerAngles = new Vector3(0, 180, 53);
                BodyPartChange(WJUtils.FindGameObjectByName(mEyeBrows, "EyeBrows_01"));
                WJUtils.FindGameObjectByName(mEyes, "EyeLidsDown").SetActive(true);
                WJUtils.FindGameObjectByName(mArms, "RightArm").SetActive(false);
                WJUtils.FindGameObjectByName(mArms, "HandGood").SetActive(true);
        }

        #region Panda Foot Flex
        private void PandaFootFlex()
        {
                PandaLeftFootFlex();
                PandaRightFootFlex();
        }

        private void PandaLeftFootFlex()
        {
                // The int overload of Random.Range excludes its upper bound, so the delay is a
                // whole number of seconds from 0 to 9.
                float footFlexTime = UnityEngine.Random.Range(0, 10);
                // Invoke looks the method up by its name string, so renaming
                // PandaLeftFootFlexDelay would silently stop the twitch.
                this.Invoke("PandaLeftFootFlexDelay", footFlexTime);
        }

        private void PandaLeftFootFlexDelay()
        {
                // Fades the foot texture's alpha to 0 over 0.1 s, and the two Yoyo loops fade it
                // back in, about 0.2 s in total. The completion callback then schedules the next
                // twitch.
                DOTween.ToAlpha(() => mLeftFoot.GetComponent<UITexture>().color, x => mLeftFoot.GetComponent<UITexture>().color = x, 0, 0.1f).SetLoops(2, LoopType.Yoyo).OnComplete(() =>
                {
                        PandaLeftFootFlex();
                        // Forces the colour back to opaque white after each twitch, which also
                        // resets any RGB tint on the texture.
                        mLeftFoot.GetComponent<UITexture>().color = new Color(1, 1, 1, 1);
                });
        }

        private void PandaRightFootFlex()
        {
                float footFlexTime = UnityEngine.Random.Range(0, 10);
                this.Invoke("PandaRightFootFlexDelay", footFlexTime);
        }

        private void PandaRightFootFlexDelay()
        {
                // Works like the left-foot twitch, on its own random schedule, so the two feet
                // twitch independently.
                DOTween.ToAlpha(() => mRightFoot.GetComponent<UITexture>().color, x => mRightFoot.GetComponent<UITexture>().color = x, 0, 0.1f).SetLoops(2, LoopType.Yoyo).OnComplete(() =>
                {
                        PandaRightFootFlex();
                        mRightFoot.GetComponent<UITexture>().color = new Color(1, 1, 1, 1);
                });
        }
        #endregion

        
}
