// Stand-in for the Unity engine's Social API: it hands each call on to the active social
// platform. Until a platform is activated there is none, so sign-in fails and nothing is shown.
using System;
using UnityEngine.SocialPlatforms;

namespace UnityEngine.SocialPlatforms
{
    public interface ILocalUser
    {
        bool authenticated { get; }
        void Authenticate(Action<bool> callback);
    }

    public interface ISocialPlatform
    {
        ILocalUser localUser { get; }
        void ShowLeaderboardUI();
        void ReportScore(long score, string board, Action<bool> callback);
        void ReportProgress(string achievementID, double progress, Action<bool> callback);
    }
}

namespace UnityEngine
{
    public static class Social
    {
        /// <summary>
        /// Sign-in here always reports false, unlike the Unity editor, whose default local platform
        /// signs the user in.
        /// </summary>
        public static ISocialPlatform Active { get; set; } = new NoPlatform();
        public static ILocalUser localUser { get { return Active.localUser; } }
        public static void ShowLeaderboardUI() { Active.ShowLeaderboardUI(); }
        public static void ReportScore(long score, string board, Action<bool> callback) { Active.ReportScore(score, board, callback); }
        public static void ReportProgress(string achievementID, double progress, Action<bool> callback) { Active.ReportProgress(achievementID, progress, callback); }

        private class NoPlatform : ISocialPlatform, ILocalUser
        {
            public ILocalUser localUser { get { return this; } }
            public bool authenticated { get { return false; } }

            public void Authenticate(Action<bool> callback)
            {
                Debug.Log("Social: no social platform is active");
                callback(false);
            }

            public void ShowLeaderboardUI() { Debug.Log("Social: no social platform is active"); }
            public void ReportScore(long score, string board, Action<bool> callback) { callback(false); }
            public void ReportProgress(string achievementID, double progress, Action<bool> callback) { callback(false); }
        }
    }
}
