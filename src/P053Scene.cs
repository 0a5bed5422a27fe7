using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

/// <summary>
/// Reward page: watching a rewarded video grants coins.
/// </summary>
public class P053Scene : PBaseScene
{
    private GameObject mCoinManager;
    private GameEndEffect mGameEnd;
    private ParticleSystem starPs;
    private ParticleSystem fiveStarPs;
    protected override PageNumber GetPageNum()
    {
        return PageNumber.P053;
    }
    protected override void SuperAwake()
    {
        // Set before base.SuperAwake, presumably so the base setup sees the bottom ad position.
        mAdPos = Common.AdsPosition.Bottom;
        base.SuperAwake();
        Initialize();
    }

    protected override void SuperStart()
    {
        base.SuperStart();
        GameStart();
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
        mGameEnd = mGameEndEffect.GetComponent<GameEndEffect>();
        mCoinManager = WJUtils.FindGameObjectByName(mCenter, "CoinManager");
        fiveStarPs = WJUtils.FindComponent<ParticleSystem>(mCenter, "fivestar_p040");
        starPs = Common.ShowParticles("Particles/p053/star_ads",mCenter , -1 , false );
        starPs.transform.localEulerAngles =  new Vector3(-90 ,0, 0);
        UIButton button = WJUtils.FindGameObjectByName(mCenter, "button_play").GetComponent<UIButton>();

        button.onClick.Add(new EventDelegate(delegate ()
        {
            Common.PlaySoundEffect("Common:button");
            // When no video is ready, a connection tip is shown instead.
            if (!WJUtils.IsGetFreeRewardVideoReady(false))
            {
                ConnectTips.ShowConnectTips("Tips_1");
            }
            else
            {
                GameUtils.PlayGetFreeRewardVideo(string.Empty, DelayVideoCloseCallBack);
            }
        }));
    }


    protected void GameStart()
    {
        Common.PlaySoundEffect("P053:vo-girl-watch-video-and-get-coins");
    }

    protected void DelayVideoCloseCallBack()
    {
        // Delay of 0.5 s after the video closes before the coins and effects appear.
        Invoke("VideoCloseCallBack", 0.5f);
    }

    protected void VideoCloseCallBack()
    {
        fiveStarPs.Play();
        // Coins fly out from the play button. 200 is passed as the amount to CreateGold.
        mGameEnd.CreateGold(mCoinManager, WJUtils.FindGameObjectByName(mCenter, "button_play").transform.localPosition, 200, null);
        Common.PlaySoundEffect("P040:yeah");
    }
}
