// Stand-in for the Google Mobile Ads SDK's rewarded video and ad request, and the custom native ad
// type that CustomNativeEventArgs names. There is no ad network here: a video loads once the SDK
// is initialized, and watching it to the end grants the ad unit's reward (rewardAmount hints). A
// test may make loads fail (noFill) or the viewer close the video early (closedEarly).
using System;
using UnityEngine;

namespace GoogleMobileAds.Api
{
    public class CustomNativeTemplateAd { }

    public class AdRequest
    {
        public class Builder
        {
            public AdRequest Build() { return new AdRequest(); }
        }
    }

    public class RewardBasedVideoAd
    {
        public static double rewardAmount = 5;
        // test: loads fail, or the viewer closes the video before its end.
        public static bool noFill, closedEarly;

        public static RewardBasedVideoAd Instance { get; } = new RewardBasedVideoAd();

        public event EventHandler<EventArgs> OnAdLoaded;
        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
        public event EventHandler<Reward> OnAdRewarded;
        public event EventHandler<EventArgs> OnAdClosed;

        private bool loaded;

        public bool IsLoaded() { return loaded; }

        public void LoadAd(AdRequest request, string adUnitId)
        {
            string failure = MobileAdsClient.Instance.appId == null ? "Mobile Ads is not initialized" : noFill ? "No fill" : null;
            loaded = failure == null;
            if (loaded) OnAdLoaded?.Invoke(this, EventArgs.Empty);
            else OnAdFailedToLoad?.Invoke(this, new AdFailedToLoadEventArgs { Message = failure });
        }

        public void Show()
        {
            if (!loaded) return;
            loaded = false;
            Debug.Log("Ads: rewarded video shown" + (closedEarly ? ", closed early" : ""));
            if (!closedEarly) OnAdRewarded?.Invoke(this, new Reward { Type = "Hints", Amount = rewardAmount });
            OnAdClosed?.Invoke(this, EventArgs.Empty);
        }
    }
}
