/*
 * Drives the Facebook and Play Games paths through the scene. It covers linking, inviting and
 * sharing on Facebook, with each reply chosen by FB.nextAnswer. It also covers leaderboard and
 * achievement calls, with sign-in made to fail or pass by PlayGamesPlatform.signInFails, and the
 * native screenshot share. Results are read from hints, PlayerPrefs, button texts, the server
 * record and the lines written to log.
 */
using System;
using System.Buffers.Binary;
using System.IO;
using System.Linq;
using Facebook.Unity;
using GooglePlayGames;
using UnityEngine;
using Xunit;

public class SocialTests : SceneTest
{
    [Fact]
    public void FacebookLinkGrantsTenHintsAndUploadsUnderTheFacebookIdOnce()
    {
        Start();
        Assert.Equal("Link +10", Text("FaceBookController.FBButtonText"));
        Assert.Equal("+10", Text("FaceBookController.plus2Text"));
        Assert.False(Shown("FaceBookController.fbButtonShare"));
        // A cancelled login stores no FBLINK key, so the next click still tries to link.
        FB.nextAnswer = Answer.Cancelled;
        Run("FaceBookController.OnFbButtonClick");
        Assert.False(PlayerPrefs.HasKey("FBLINK"));
        FB.nextAnswer = Answer.Success;
        // Adding 3 first shows that the link bonus adds to existing hints: 3 plus 10 gives 13, and
        // 13 is what the upload under the Facebook id carries.
        Run("GameManager1.AddHint 3", "FaceBookController.OnFbButtonClick");
        string fbId = AccessToken.CurrentAccessToken.UserId;
        Assert.Equal("Invite +5", Text("FaceBookController.FBButtonText"));
        Assert.Equal("+2", Text("FaceBookController.plus2Text"));
        Assert.True(Shown("FaceBookController.fbButtonShare"));
        Assert.Equal(13, Hints);
        Assert.Equal("+10", Text("HintPopup.hintText"));
        Assert.Equal(fbId, PlayerPrefs.GetString("FBID"));
        Assert.Equal(1, PlayerPrefs.GetInt("FBConfigure"));
        Assert.Equal(fbId, LevelSaving.userID);
        Assert.Contains("\"hints\":\"13\"", ServerRecord(fbId));
        // Clearing PlayerPrefs and setting back only the link keys makes the restart take its 13
        // hints from the server record under the Facebook id.
        PlayerPrefs.UseFile(null);
        PlayerPrefs.SetInt("FBLINK", 1);
        PlayerPrefs.SetString("FBID", fbId);
        Restart();
        Assert.Equal(13, Hints);
    }

    [Fact]
    public void FacebookInviteGrantsFiveHintsOnceWhenSent()
    {
        PlayerPrefs.SetInt("FBLINK", 1);
        Start();
        // Only the Success replies count as sent invites. The first one grants 5, and the second
        // grants nothing more, so the total stays 5.
        foreach (var answer in new[] { Answer.Cancelled, Answer.Failed, Answer.Success, Answer.Success })
        {
            FB.nextAnswer = answer;
            Run("FaceBookController.OnFbButtonClick");
        }
        Assert.Equal(5, Hints);
        Assert.Equal("+5", Text("HintPopup.hintText"));
    }

    [Fact]
    public void FacebookShareLogsInFirstThenSharesTheCategory()
    {
        Start();
        // Sharing with no link logs in first and grants the 10 link hints. Continuing to the game
        // screen sets the category that the later share names.
        Run("FaceBookController.FacebookShare", "UIScreenMain.OnContinueButtonClicked");
        Assert.Equal(1, PlayerPrefs.GetInt("FBLINK"));
        FB.nextAnswer = Answer.Cancelled;
        Run("FaceBookController.FacebookShare");
        Assert.Equal(10, Hints);
        // A cancelled share added nothing, while this sent one adds 2, taking the hints from 10 to
        // 12.
        FB.nextAnswer = Answer.Success;
        Run("FaceBookController.FacebookShare");
        Assert.Equal(12, Hints);
        Assert.Equal("+2", Text("HintPopup.hintText"));
        Assert.Contains("&desc=I%20just%20completed%20Animals%20in%20Word%20Tonic.", log.ToString());
    }

    [Fact]
    public void LeaderboardSignsInDropsCallsMeanwhileAndRetriesAfterAFailure()
    {
        Start();
        PlayGamesPlatform.signInFails = true;
        // Both calls made while sign-in fails are dropped rather than kept, so score 5 never
        // appears once sign-in works.
        LeaderboardHandler.ShowLeaderboard();
        LeaderboardHandler.PostScore(5);
        Run("wait 0.05");
        Assert.Contains("Could Not Authenticate user", log.ToString());
        Assert.DoesNotContain("leaderboards shown", log.ToString());
        PlayGamesPlatform.signInFails = false;
        // After a failed sign-in, the next call tries to sign in again.
        LeaderboardHandler.PostScore(42);
        Run("wait 0.05");
        LeaderboardHandler.ShowLeaderboard();
        // The trailing space stops this from matching a longer score such as 52.
        Assert.DoesNotContain("score 5 ", log.ToString());
        Assert.Contains("Play Games: score 42 reported to " + LeaderboardHandler.leaderboardId, log.ToString());
        Assert.Contains("Play Games: leaderboards shown", log.ToString());
    }

    [Fact]
    public void EachAchievementUnlockReportsItsOwnId()
    {
        Start();
        Run("AchievementHandler.ShowAchievements", "wait 0.05");
        Assert.Contains("Play Games: achievements shown", log.ToString());
        // Sorting by MetadataToken puts the Unlock methods in declaration order. The loop pairs
        // them by position with the fields Achievemnt1 to Achievemnt21.
        var unlocks = typeof(AchievementHandler).GetMethods().Where(m => m.Name.StartsWith("Unlock")).OrderBy(m => m.MetadataToken).ToList();
        Assert.Equal(21, unlocks.Count);
        for (int i = 0; i < unlocks.Count; i++)
        {
            // Only log text written after this point is searched, so each unlock must report its
            // own id.
            int from = log.ToString().Length;
            unlocks[i].Invoke(null, null);
            string id = (string)typeof(AchievementHandler).GetField("Achievemnt" + (i + 1)).GetValue(null);
            Assert.Contains("Play Games: achievement " + id + " at 100%", log.ToString().Substring(from));
        }
    }

    [Fact]
    public void ScreenshotIsSharedWithTheStoreLink()
    {
        Start();
        Run("MainSceneController.CallNativeShare");
        byte[] png = File.ReadAllBytes(Path.Combine(Application.temporaryCachePath, "WordTonicShareImage.png"));
        // PNG stores width and height as big-endian 32-bit values at bytes 16 and 20, so the
        // screenshot must be 1080 by 1920, the screen size set in SceneTest.
        Assert.Equal(new[] { 1080, 1920 }, new[] { 16, 20 }.Select(at => BinaryPrimitives.ReadInt32BigEndian(png.AsSpan(at))));
        Assert.Contains("subject \"Word Tonic\", text \"Help me find this Word - \n " + StaticClass.nativeShareLink + "\"", log.ToString());
        Run("MainSceneController.ShowLeaderboard", "MainSceneController.ShowAchievements");
        Assert.Contains("Play Games: leaderboards shown", log.ToString());
        Assert.Contains("Play Games: achievements shown", log.ToString());
    }
}
