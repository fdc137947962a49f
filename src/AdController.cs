using UnityEngine;

/// <summary>
/// Ads, on GameMaster's child "AdController". Goes through the simulated network DummyAd, which
/// reports a watched reward video back here by SendMessage("OnRewardVideoRewarded").
/// </summary>
public class AdController : MonoBehaviour
{
    // 底部横幅广告占位
    public GameObject banner;

    public static AdController instance;

    void Awake()
    {
        instance = this;
    }

    // 插屏广告
    public void ShowInterstitial()
    {
        DummyAd.instance.ShowInterstitial();
    }

    // 激励视频
    public void ShowRewardVideo()
    {
        DummyAd.instance.ShowRewardVideo();
    }

    public bool HasRewardVideo()
    {
        return DummyAd.instance != null;
    }

    public void ShowBanner(bool show)
    {
        banner.SetActive(show);
    }

    // 激励视频看完，发放奖励
    private void OnRewardVideoRewarded()
    {
        Debug.Log("AdController-OnRewardVideoRewarded()");
        CurrencyController.CreditBalance(GameConst.REWARD_VIDEO_BONUS);
        TalkingDataUtil.OnEventRewardVideoWatched();
    }
}
