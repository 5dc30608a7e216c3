/*
 * Shows the leaderboard and reports scores through Unity's Social API. Activate makes Google Play
 * Games the backend of that API, so it should run before the other calls. When the local user is
 * not signed in, ShowLeaderboard and PostScore start authentication and repeat their action in its
 * callback. Both methods share the mWaitingForAuth flag, so only one sign-in is in progress at a
 * time.
 */
using UnityEngine;
using GooglePlayGames;
using GooglePlayGames.BasicApi;

public class LeaderboardHandler
{
    public static string leaderboardId = "YOUR_LEADERBOARD_ID";
    /// <summary>
    /// Set from the start of an Authenticate call until its callback runs; while it is set, both
    /// public methods return at once and the request is dropped, not queued.
    /// </summary>
    private static bool mWaitingForAuth;

    public static void Activate()
    {
        PlayGamesPlatform.Activate();
    }

    public static void ShowLeaderboard()
    {
        if (mWaitingForAuth)
        {
            return;
        }

        Debug.Log("Checking user authentication");
        if (Social.localUser.authenticated)
        {
            Debug.Log("User is Authenticated. Show Leaderboard");
            Social.ShowLeaderboardUI();
        }
        else
        {
            Debug.Log("User not Authenticated. Authenticating");
            mWaitingForAuth = true;
            Social.localUser.Authenticate((bool success) =>
            {
                mWaitingForAuth = false;
                if (success)
                {
                    Social.ShowLeaderboardUI();
                }
                else
                {
                    Debug.Log("Could Not Authenticate user");
                }
            });
        }
    }

    public static void PostScore(int score)
    {
        if (mWaitingForAuth)
        {
            return;
        }

        Debug.Log("Checking user authentication");
        if (Social.localUser.authenticated)
        {
            // The result only goes to the log; a failed post is not retried.
            Social.ReportScore(score, leaderboardId, (bool success) =>
            {
                Debug.Log("Score post status: " + success);
            });
        }
        else
        {
            Debug.Log("User not Authenticated. Authenticating");
            mWaitingForAuth = true;
            Social.localUser.Authenticate((bool success) =>
            {
                mWaitingForAuth = false;
                if (success)
                {
                    // The lambda captures score from the outer call, so a score posted before
                    // sign-in still reaches leaderboardId if authentication succeeds.
                    Social.ReportScore(score, leaderboardId, (bool status) =>
                    {
                        Debug.Log("Score post status: " + status);
                    });
                }
                else
                {
                    Debug.Log("Could Not Authenticate user");
                }
            });
        }
    }
}
