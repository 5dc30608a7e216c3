// Stand-in for the Play Games plug-in: once activated it is the platform behind UnityEngine's
// Social. There is no Play Games service here: the sign-in answers in the next frame, and succeeds
// unless a test sets signInFails; the leaderboard, the achievements and the reports are printed.
using System;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames
{
    public class PlayGamesPlatform : ISocialPlatform, ILocalUser
    {
        // test: the sign-ins that follow fail.
        public static bool signInFails;

        public static PlayGamesPlatform Instance { get; } = new PlayGamesPlatform();

        public static void Activate()
        {
            Social.Active = Instance;
        }

        public ILocalUser localUser { get { return this; } }
        public bool authenticated { get; private set; }

        public void Authenticate(Action<bool> callback)
        {
            Debug.Log("Play Games: signing in");
            Engine.NextFrame(() =>
            {
                authenticated = !signInFails;
                callback(authenticated);
            });
        }

        public void SignOut() { authenticated = false; }

        public void ShowLeaderboardUI() { Debug.Log("Play Games: leaderboards shown"); }

        public void ShowAchievementsUI() { Debug.Log("Play Games: achievements shown"); }

        public void ReportScore(long score, string board, Action<bool> callback)
        {
            Debug.Log("Play Games: score " + score + " reported to " + board);
            callback(authenticated);
        }

        public void ReportProgress(string achievementID, double progress, Action<bool> callback)
        {
            Debug.Log("Play Games: achievement " + achievementID + " at " + progress + "%");
            callback(authenticated);
        }
    }
}
