/*
 * Exercises the in-app store: opening and closing it over the main or game screen, the
 * fifteen-minute wait between rewarded videos, and the hints a watched video grants. It also
 * covers hint packs and ad removal through UnityPurchasing, where SetPaidForTest decides whether
 * payment goes through. VideoButtonOn reads whether the video button is interactable, found
 * through its Button[...] path.
 */
using System;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;
using GoogleMobileAds.Api;
using Xunit;

public class StoreTests : SceneTest
{
    private static bool VideoButtonOn { get { return ((Button)Get("Button[ButtonVideo]")).interactable; } }

    [Fact]
    public void StoreOpensOverTheMainOrGameScreenAndClosesBackToIt()
    {
        SetDaysAgo("playdate", 0.5);
        Start();
        // The waits give the main screen time to reach its final scale before it is checked.
        Run("wait 3", "UIScreenMain.OnInAppClicked", "wait 1");
        Assert.True(Shown("InAppPurchase.gameObject") && Shown("UIScreenMain.Blurbg") && Shown("UIScreenMain.gameObject"));
        Assert.True(Scale <= 0.9f);
        Run("InAppPurchase.OnClosing", "wait 1");
        Assert.False(Shown("InAppPurchase.gameObject") || Shown("UIScreenMain.Blurbg"));
        Assert.True(Scale >= 1);
        Assert.True((bool)Get("UIScreenMain.inmainscreen"));
        Run("UIScreenMain.OnContinueButtonClicked", "UIScreenGame.OnInAppClicked", "InAppPurchase.OnClosing");
        Assert.True(UIScreenGame.ingamescreen);
        Assert.False((bool)Get("UIScreenMain.inmainscreen"));
    }

    [Fact]
    public void VideoWaitsFifteenMinutesCountingDown()
    {
        // Stored as ticks 11 min 54.2 s ago, which leaves 3 min 5.8 s of the 15. The expected
        // 03:05 means the remainder is cut off, not rounded.
        PlayerPrefs.SetString("RewardedVideo", DateTime.Now.AddMinutes(-11).AddSeconds(-54.2).Ticks.ToString());
        Start();
        Run("UIScreenMain.OnInAppClicked");
        Assert.False(VideoButtonOn);
        Assert.Equal("03:05", Text("InAppPurchase.timeText"));
        Assert.False(Shown("InAppPurchase.icon"));
        // 15.1 minutes ago is past the wait, so reopening the store enables the video button and
        // hides the countdown.
        PlayerPrefs.SetString("RewardedVideo", DateTime.Now.AddMinutes(-15.1).Ticks.ToString());
        Run("InAppPurchase.OnClosing", "UIScreenMain.OnInAppClicked");
        Assert.True(VideoButtonOn);
        Assert.True(Shown("InAppPurchase.icon"));
        Assert.False(Shown("InAppPurchase.timeText.gameObject"));
    }

    [Fact]
    public void HintPacksAreGrantedOnlyWhenPaid()
    {
        Start();
        // The trailing number is passed as the pack's index, 0 to 3 in the order 20, 50, 150, 500.
        Run("UIScreenMain.OnInAppClicked", "InAppPurchase.OnPurchaseClick20 0");
        Assert.Equal(0, Hints);
        Assert.Contains("PurchaseFailureReason: PaymentDeclined", log.ToString());
        UnityPurchasing.SetPaidForTest(true);
        int total = 0;
        foreach (int pack in new[] { 20, 50, 150, 500 })
        {
            // Hints add up across packs, giving 20, 70, 220 and then 720, checked after each one.
            Run("InAppPurchase.OnPurchaseClick" + pack + " " + Array.IndexOf(new[] { 20, 50, 150, 500 }, pack));
            total += pack;
            Assert.Equal(total, Hints);
            Assert.Equal("+" + pack, Text("HintPopup.hintText"));
        }
    }

    [Fact]
    public void RemoveAdsIsGrantedOnlyWhenPaid()
    {
        Start();
        Run("UIScreenMain.OnInAppClicked", "InAppPurchase.OnPurchaseRemoveAd");
        Assert.False(PlayerPrefs.HasKey("AdFree"));
        UnityPurchasing.SetPaidForTest(true);
        Run("InAppPurchase.OnPurchaseRemoveAd", "wait 0.05");
        Assert.Equal(1, PlayerPrefs.GetInt("AdFree"));
        Assert.False(((Button)Get("Button[RemoveAdsButton]")).interactable);
        Assert.Equal(-120, Y("UIScreenMain.bottombuttons"));
        Assert.Equal(360, Y("UIScreenMain.HomeScreenButton"));
    }

    [Fact]
    public void WatchedVideoGrantsHintsAndStartsTheWait()
    {
        Start();
        Run("UIScreenMain.OnInAppClicked", "InAppPurchase.OnWatchVideoClick");
        Assert.Equal(5, Hints);
        Assert.True(Shown("HintPopup.gameObject"));
        Assert.Equal("+5", Text("HintPopup.hintText"));
        Run("InAppPurchase.OnClosing", "UIScreenMain.OnInAppClicked");
        Assert.False(VideoButtonOn);
        // The optional leading space and the 14:5x pattern allow for a few seconds passing since
        // the video was watched.
        Assert.Matches("^ ?14:5[0-9]$", Text("InAppPurchase.timeText"));
        // First a video that both closes early and has no fill, then one with no fill alone;
        // neither grants hints, so the total stays 5.
        RewardBasedVideoAd.closedEarly = RewardBasedVideoAd.noFill = true;
        Run("InAppPurchase.OnWatchVideoClick");
        RewardBasedVideoAd.closedEarly = false;
        Run("InAppPurchase.OnWatchVideoClick");
        Assert.Equal(5, Hints);
        Assert.Contains("Rewarded video failed to load: No fill", log.ToString());
    }
}
