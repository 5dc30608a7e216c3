/*
 * Tests of the main menu scene, driven through the SceneTest base class. Each test seeds
 * PlayerPrefs, the screen size or the playdate, then calls Start. It then hands Run a series of
 * command strings: waits in seconds, key presses, held buttons, clicks and method calls by path.
 * Finally it checks values read back by path through Get, Text, Shown and Y. Several tests write
 * the engine stubs' static Input, Screen, Application and Localization state directly, so they
 * undo what would otherwise carry over to later tests. Restart is used where a check needs the
 * scene started again after preferences were written.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MainMenuTests : SceneTest
{
    /// <summary>
    /// Casts whatever Get returns for the path, so a path that does not hold a
    /// List&lt;GameObject&gt; fails with InvalidCastException rather than an assertion.
    /// </summary>
    private static List<GameObject> Items(string path) { return (List<GameObject>)Get(path); }

    [Fact]
    public void MainMenuShowsProgressContinueTargetAndCategoryRing()
    {
        // Three completed levels (indices 0 to 2) in Animals1 are why the continue button is
        // expected to point at Animals1 level index 3, the first one not completed.
        PlayerPrefs.SetString("completed", "{\"Animals1\":[0,1,2],\"Daily Puzzle\":[0,1]}");
        PlayerPrefs.SetInt("_percent", 45);
        // Less than a full day since the last play, so the daily reward popup must stay hidden
        // (checked at the end).
        SetDaysAgo("playdate", 0.9);
        Start();
        Run("wait 3");
        Assert.Equal("25%", Text("ProgressRing.percentText"));
        Assert.Equal("Animals1", Get("UIScreenMain.continueBtnCategory"));
        Assert.Equal(3, Get("UIScreenMain.continueBtnLevelIndex"));
        Assert.Equal("45%", Text("CurrentProgress.percentText"));
        Assert.Equal("LogoAppear", Get("Animator[WordGameTitle].state"));
        Assert.All(Items("UIScreenMain.Buttons"), button => Assert.True(button.activeSelf));
        // One expected visibility per progress bar item, in list order, so a change in item count
        // or order breaks this line.
        Assert.Equal(new[] { false, true, false, true, false, true, true, true }, Items("UIScreenMain.ProgressBarItems").Select(item => item.activeSelf));
        Assert.Equal(4, ((Sprite[])Get("UIScreenMain.fluidSpr")).Length);
        Assert.False(Shown("DailyReward.gameObject"));
    }

    [Fact]
    public void DailyRewardPopupOpensAfterTheFadeWhenADayHasPassed()
    {
        // Exactly one day ago makes the reward due; the popup is expected to be absent at 2 s and
        // present by 2.5 s, after the fade.
        SetDaysAgo("playdate", 1);
        Start();
        Run("wait 2");
        Assert.False(Shown("DailyReward.gameObject"));
        Run("wait 0.5");
        Assert.True(Shown("DailyReward.gameObject"));
        Assert.True(Shown("UIScreenMain.Blurbg"));
    }

    [Fact]
    public void BottomButtonsSitByAspectBandAndAdFree()
    {
        Start();
        // Default 1080x1920 (aspect 0.5625) without AdFree gives -250; with AdFree set the same
        // size gives -120.
        Assert.Equal(-250, Y("UIScreenMain.bottombuttons"));
        PlayerPrefs.SetInt("AdFree", 1);
        // Aspects 0.5625, 0.75, 0.5 and 0.4; the last two share -300, so both fall in one band.
        var places = new[] { (1080, 1920, -120f), (1536, 2048, 80f), (1000, 2000, -300f), (800, 2000, -300f) };
        foreach (var (width, height, y) in places)
        {
            Screen.width = width;
            Screen.height = height;
            // The short wait lets the scene notice the new size before Y is read.
            Run("wait 0.05");
            Assert.Equal(y, Y("UIScreenMain.bottombuttons"));
        }
    }

    [Fact]
    public void ContinueStartsTheSavedLevelAndShowsTheGame()
    {
        // Category 1 is expected to be Fruits, and level 2 to be kept as given.
        PlayerPrefs.SetInt("continuecategory", 1);
        PlayerPrefs.SetInt("continuelevel", 2);
        SetDaysAgo("playdate", 0.5);
        Start();
        Run("wait 3", "UIScreenMain.OnContinueButtonClicked");
        Assert.Equal("Fruits", Get("GameManager1.ActiveCategory"));
        Assert.Equal(2, Get("GameManager1.ActiveLevelIndex"));
        Assert.True(Shown("UIScreenGame.gameObject"));
        Assert.False(Shown("UIScreenMain.gameObject"));
        // Continuing rewrites playdate to the current time.
        Assert.True(DateTime.Now - Convert.ToDateTime(PlayerPrefs.GetString("playdate")) < TimeSpan.FromMinutes(1));
    }

    [Fact]
    public void CategoriesHideTheIconsPlayTheLogoAndShowAfterTheFade()
    {
        SetDaysAgo("playdate", 0.5);
        Start();
        // After the category click, the progress items hide at once, the buttons only after 0.5 s,
        // and the categories screen only after a further 1.5 s.
        Run("wait 3", "UIScreenMain.OnCategoryButtonClicked");
        Assert.All(Items("UIScreenMain.ProgressBarItems"), item => Assert.False(item.activeSelf));
        Run("wait 0.5");
        Assert.All(Items("UIScreenMain.Buttons"), button => Assert.False(button.activeSelf));
        Assert.Equal("LogoDisappear", Get("Animator[WordGameTitle].state"));
        Assert.False(Shown("UIScreen[categories].gameObject"));
        Run("wait 1.5");
        Assert.True(Shown("UIScreen[categories].gameObject"));
        Assert.False(Shown("UIScreenMain.gameObject"));
    }

    [Fact]
    public void EscapeOpensTheExitPromptNoClosesItAndYesQuits()
    {
        SetDaysAgo("playdate", 0.5);
        Start();
        // Escape is pressed after the 3 s intro; the main screen is expected to shrink to at most
        // 0.9 while the prompt is open.
        Run("wait 3", "key Escape", "wait 1");
        Assert.True(Shown("ExitGame.gameObject"));
        Assert.True(Shown("UIScreenMain.Blurbg"));
        Assert.True(Scale <= 0.9f);
        Run("ExitGame.No", "wait 1");
        Assert.False(Shown("ExitGame.gameObject"));
        Assert.False(Shown("UIScreenMain.Blurbg"));
        Assert.True(Scale >= 1 && ((Vector3)Get("UIScreenMain.MainScreen.localScale")).z >= 1);
        bool quit = false;
        Action onQuit = () => quit = true;
        // Application.quitting is static, so the handler is removed right after use to keep it out
        // of later tests; the stub's Quit raises this event.
        Application.quitting += onQuit;
        Run("key Escape", "ExitGame.Yes");
        Application.quitting -= onQuit;
        Assert.True(quit);
    }

    [Fact]
    public void DailyRewardGrantsTheStreakDaysHintsOncePerDay()
    {
        Start();
        Run("wait 3");
        // Seven streak rewards, then 2 again, so the eighth claim wraps back to the first day.
        foreach (int reward in new[] { 2, 5, 8, 10, 14, 18, 20, 2 })
        {
            // Reset before each claim so a day has always passed and the claim is due.
            SetDaysAgo("playdate", 1);
            int before = Hints;
            Run("UIScreenController.Show dailyrewardpopup false false true", "DailyReward.onClaim");
            Assert.Equal(before + reward, Hints);
            Assert.Equal("+" + reward, Text("HintPopup.hintText"));
        }
        Assert.False(Shown("DailyReward.gameObject"));
        Assert.False(Shown("UIScreenMain.Blurbg"));
        Run("wait 1");
        Assert.True(Scale >= 1);
        Assert.True(DateTime.Now - Convert.ToDateTime(PlayerPrefs.GetString("playdate")) < TimeSpan.FromMinutes(1));
        Run("UIScreenController.Show dailyrewardpopup false false true", "DailyReward.onClaim");
        // 2+5+8+10+14+18+20+2 = 79, so hints started at 0, and a second claim on the same day must
        // add nothing.
        Assert.Equal(79, Hints);
    }

    [Fact]
    public void DailyPuzzleStartsWhenDueThenCountsDownToTheNext()
    {
        SetDaysAgo("playdate", 0.5);
        Start();
        // Playdate under a day old keeps the reward popup from covering the menu before the click.
        Run("wait 3", "DailyPuzzle.onClick");
        Assert.True(Shown("UIScreen[dailypuzzlepopup].gameObject"));
        Run("click PlayDailyPuzzle");
        Assert.Equal(GameManager1.dailyPuzzleId, Get("GameManager1.ActiveCategory"));
        Assert.Equal(0, Get("GameManager1.ActiveCategoryNew"));
        // After the daily puzzle is played, the next one is due at the coming midnight.
        Assert.Equal(DateTime.Today.AddDays(1), Get("GameManager1.NextDailyPuzzleAt"));
        Assert.True(Shown("UIScreenGame.gameObject"));
        Restart();
        Run("wait 3", "DailyPuzzle.onClick");
        Assert.Equal("You have Completed\nToday's Puzzle.", Text("DailyPuzzleButton.infoText1"));
        // hh in a TimeSpan format string reads hours 0 to 23, so the countdown must be shorter
        // than a day to parse.
        var left = TimeSpan.ParseExact(Text("DailyPuzzleButton.timeText"), "hh\\:mm\\:ss", null);
        // The label must match the time left to midnight within 5 seconds either way.
        Assert.InRange((DateTime.Today.AddDays(1) - DateTime.Now - left).TotalSeconds, -5, 5);
        Assert.False(((Button)Get("Button[PlayDailyPuzzle]")).interactable);
        Run("DailyPuzzleButton.OkClicked");
        Assert.False(Shown("UIScreen[dailypuzzlepopup].gameObject"));
        Assert.True((bool)Get("UIScreenMain.inmainscreen"));
        Run("UIScreenController.Show dailypuzzlecomplete false false true");
        Assert.True(Shown("DailyPuzzleComplete.gameObject") && Shown("UIScreenMain.Blurbg"));
        Run("DailyPuzzleComplete.OnClose");
        Assert.False(Shown("DailyPuzzleComplete.gameObject") || Shown("UIScreenMain.Blurbg"));
    }

    [Fact]
    public void CategoryRingCountsUpResumesOnTheNextStartAndEmptiesForALowerTarget()
    {
        // A target of 60% with no saved ring state makes the ring count up from zero.
        PlayerPrefs.SetInt("_percent", 60);
        SetDaysAgo("playdate", 0.5);
        Start();
        Assert.Equal("Animals", Text("CurrentProgress.categoryText"));
        Run("wait 1");
        // Partway after 1 s: neither still at the start nor yet at the target.
        Assert.InRange(int.Parse(Text("CurrentProgress.percentText").TrimEnd('%')), 2, 58);
        Run("wait 3");
        Assert.Equal("60%", Text("CurrentProgress.percentText"));
        // The finished ring is saved as _percentc 60, _z1c 0 and _z2c 144.
        Assert.Equal(new[] { 60, 0, 144 }, new[] { "_percentc", "_z1c", "_z2c" }.Select(key => PlayerPrefs.GetInt(key)));
        Restart();
        // With saved state matching the target, the ring shows 60% at once on restart, with no
        // count-up.
        Assert.Equal("60%", Text("CurrentProgress.percentText"));
        Assert.Equal(0, ((Vector3)Get("CurrentProgress.firstHalf.localEulerAngles")).z);
        // A target below the saved 60% makes the ring go down to 20, ending with halves at 108 and
        // 180.
        PlayerPrefs.SetInt("_percent", 20);
        Restart();
        Run("wait 4");
        Assert.Equal("20%", Text("CurrentProgress.percentText"));
        Assert.Equal(new[] { 108f, 180f }, new[] { "first", "second" }.Select(half => ((Vector3)Get("CurrentProgress." + half + "Half.localEulerAngles")).z));
        Assert.Equal(new[] { 20, 108, 180 }, new[] { "_percentc", "_z1c", "_z2c" }.Select(key => PlayerPrefs.GetInt(key)));
    }

    [Fact]
    public void LocalizedTextsFollowTheLanguageAndKeepTheirTextWhenUntranslated()
    {
        Start();
        try
        {
            // Localization is static, so the finally block puts English back for the other tests.
            Run("Localization.ChangeLanguage spanish");
            Assert.Equal("Jugar", Text("Text[PlayLabel]"));
            Assert.Equal("Puzle diario", Text("Text[DailyPuzzleLabel]"));
            // An unknown language leaves the Spanish labels in place.
            Run("Localization.ChangeLanguage klingon");
            Assert.Equal("Jugar", Text("Text[PlayLabel]"));
            var label = (LocalizedText)Get("LocalizedText[PlayLabel]");
            // An unknown key keeps the label's current text.
            label.SetValue("no_such_key");
            Assert.Equal("Jugar", Text("Text[PlayLabel]"));
            // A disabled label keeps its Spanish text through the language change, while the
            // enabled CategoriesLabel follows it to English.
            label.enabled = false;
            Run("Localization.ChangeLanguage english");
            Assert.Equal("Jugar", Text("Text[PlayLabel]"));
            Assert.Equal("Categories", Text("Text[CategoriesLabel]"));
        }
        finally
        {
            Localization.ChangeLanguage("english");
        }
    }

    [Fact]
    public void ThirtyIdleMinutesSetTheSleepTimeoutToZero()
    {
        Start();
        // Set to -2 after Start so that only the idle timer can change it.
        Screen.sleepTimeout = -2;
        for (int minute = 0; minute < 29; minute++) Engine.Frame(60);
        // The key press restarts the idle count, so 29 more Engine.Frame(60) calls keep -2, and
        // two more, 31 after the press, bring 0.
        Run("key Space");
        for (int minute = 0; minute < 29; minute++) Engine.Frame(60);
        Assert.Equal(-2, Screen.sleepTimeout);
        Engine.Frame(60);
        Engine.Frame(60);
        Assert.Equal(0, Screen.sleepTimeout);
    }

    [Fact]
    public void ObjectsArePlacedByTheScreensAspectBand()
    {
        // Aspect 0.75 places the title at 760 and the daily puzzle at -380.
        Screen.width = 1536;
        Screen.height = 2048;
        Start();
        Assert.Equal(760, Y("AspectRatioController"));
        Assert.Equal(-380, Y("DailyPuzzle"));
        // Reset before the new Start so the scene is placed again; the height stays 2048, giving
        // aspect about 0.488 with 880 and 0.
        Engine.Reset();
        Screen.width = 1000;
        Start();
        Assert.Equal(880, Y("AspectRatioController"));
        Assert.Equal(0, Y("DailyPuzzle"));
    }

    [Fact]
    public void HoldingUpAndDownMovesTheBlurWithinItsLimits()
    {
        Start();
        // Holding Up for 25 stops the blur at 20; Down for 1 takes about 1 off; Down for 30 stops
        // it at 0.
        Run("hold Up 25");
        Assert.Equal("_blurSizeXY=20", Get("Renderer[BlurPlane].material").ToString());
        Assert.Contains(GUI.texts, text => text.EndsWith("Current value: 20"));
        Run("hold Down 1");
        Assert.InRange(float.Parse(Get("Renderer[BlurPlane].material").ToString().Split('=')[1]), 18.9f, 19.1f);
        Run("hold Down 30");
        Assert.Equal("_blurSizeXY=0", Get("Renderer[BlurPlane].material").ToString());
    }

    [Fact]
    public void FpsLabelShowsTheSmoothedFrameTime()
    {
        Start();
        Run("wait 2");
        // 16.7 ms is 1000 / 60, so the smoothed frame time matches 60 frames a second.
        Assert.Contains("16.7 ms (60 fps)", GUI.texts);
    }

    [Fact]
    public void AnimatorControllerPlaysItsAnimationAtLerpVal()
    {
        Start();
        // The LiquidFill animator is expected to report its fill at 0.5 right after Start.
        Assert.Equal("Fill at 0.5", Get("Animator[LiquidFill]").ToString());
    }
}
