using System;
using UnityEngine;
using GoogleMobileAds.Api;

/// <summary>
/// The rewarded video: initializes the ads SDK, keeps a video loaded, and grants its reward in
/// hints when it is watched to the end.
/// </summary>
public class AdManager : MonoBehaviour
{
    public static AdManager instance;
    public string appId = "YOUR_ADMOB_APP_ID";
    public string rewardedVideoId = "YOUR_REWARDED_VIDEO_ID";
    private RewardBasedVideoAd rewardBasedVideo;

    void Awake()
    {
        instance = this;
    }

    void Start()
    {
        MobileAds.Initialize(appId);
        rewardBasedVideo = RewardBasedVideoAd.Instance;
        rewardBasedVideo.OnAdFailedToLoad += HandleRewardBasedVideoFailedToLoad;
        rewardBasedVideo.OnAdRewarded += HandleRewardBasedVideoRewarded;
        rewardBasedVideo.OnAdClosed += HandleRewardBasedVideoClosed;
        RequestRewardBasedVideo();
    }

    void OnDestroy()
    {
        if (rewardBasedVideo == null)
            return;
        rewardBasedVideo.OnAdFailedToLoad -= HandleRewardBasedVideoFailedToLoad;
        rewardBasedVideo.OnAdRewarded -= HandleRewardBasedVideoRewarded;
        rewardBasedVideo.OnAdClosed -= HandleRewardBasedVideoClosed;
    }

    private void RequestRewardBasedVideo()
    {
        rewardBasedVideo.LoadAd(new AdRequest.Builder().Build(), rewardedVideoId);
    }

    public void watchVideo()
    {
        if (rewardBasedVideo.IsLoaded())
        {
            rewardBasedVideo.Show();
        }
        else
        {
            Debug.Log("Rewarded video is not loaded");
        }
    }

    public void HandleRewardBasedVideoFailedToLoad(object sender, AdFailedToLoadEventArgs args)
    {
        Debug.Log("Rewarded video failed to load: " + args.Message);
    }

    public void HandleRewardBasedVideoRewarded(object sender, Reward args)
    {
        int hints = (int)args.Amount;
        GameManager1.Instance.AddHint(hints);
        // InAppPurchase reads this to keep the next video 15 minutes away.
        PlayerPrefs.SetString("RewardedVideo", DateTime.Now.Ticks.ToString());
        UIScreenController.Instance.Show("hintpopup", false, false, true, Tween.TweenStyle.EaseOut, null, hints);
    }

    public void HandleRewardBasedVideoClosed(object sender, EventArgs args)
    {
        RequestRewardBasedVideo();
    }
}
