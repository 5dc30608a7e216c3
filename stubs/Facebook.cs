// Stand-in for the Facebook SDK (Facebook.Unity): init, app events, login, share and app requests.
// There is no Facebook here: a login signs in one account made up for this device, and the
// dialogs answer at once. They succeed unless a test sets FB.nextAnswer.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Facebook.Unity
{
    public delegate void InitDelegate();
    public delegate void HideUnityDelegate(bool isUnityShown);
    public delegate void FacebookDelegate<T>(T result) where T : IResult;

    public interface IResult
    {
        string Error { get; }
        string RawResult { get; }
        bool Cancelled { get; }
    }

    public interface ILoginResult : IResult { }
    public interface IAppRequestResult : IResult { }
    public interface IAppInviteResult : IResult { }

    public interface IShareResult : IResult
    {
        string PostId { get; }
    }

    public enum Answer { Success, Cancelled, Failed }

    public class AccessToken
    {
        public static AccessToken CurrentAccessToken { get; internal set; }
        public string UserId { get; internal set; }
        public IEnumerable<string> Permissions { get; internal set; }
    }

    public static class FB
    {
        // test: how the dialogs that follow end.
        public static Answer nextAnswer = Answer.Success;
        /// <summary>
        /// The id is drawn anew each time the program starts, so logins in different runs get
        /// different ids, whereas Facebook keeps a user's id.
        /// </summary>
        private static readonly string userId = new System.Random().NextInt64(100000000000000, 999999999999999).ToString();

        public static bool IsInitialized { get; private set; }
        public static bool IsLoggedIn { get { return AccessToken.CurrentAccessToken != null; } }

        /// <summary>
        /// This stub answers at once and never calls onHideUnity, whereas the SDK calls back when
        /// its initialization finishes and calls onHideUnity when it hides or shows the game.
        /// </summary>
        public static void Init(InitDelegate onInitComplete, HideUnityDelegate onHideUnity)
        {
            IsInitialized = true;
            onInitComplete();
        }

        public static void ActivateApp() { Debug.Log("Facebook: app activated"); }

        public static void LogOut() { AccessToken.CurrentAccessToken = null; }

        public static void LogInWithReadPermissions(IEnumerable<string> permissions, FacebookDelegate<ILoginResult> callback) { LogIn(permissions, callback); }

        public static void LogInWithPublishPermissions(IEnumerable<string> permissions, FacebookDelegate<ILoginResult> callback) { LogIn(permissions, callback); }

        private static void LogIn(IEnumerable<string> permissions, FacebookDelegate<ILoginResult> callback)
        {
            if (nextAnswer == Answer.Success)
            {
                var granted = IsLoggedIn ? AccessToken.CurrentAccessToken.Permissions : new string[0];
                AccessToken.CurrentAccessToken = new AccessToken { UserId = userId, Permissions = granted.Union(permissions).ToList() };
            }
            callback(new Result("{\"user_id\":\"" + userId + "\"}"));
        }

        public static void ShareLink(Uri contentURL, string contentTitle, string contentDescription, Uri photoURL, FacebookDelegate<IShareResult> callback)
        {
            Debug.Log("Facebook: share " + contentURL.AbsoluteUri);
            callback(new Result("{\"posted\":true,\"id\":\"" + Guid.NewGuid().ToString("N") + "\"}"));
        }

        /// <summary>
        /// Only the message and callback are used here, whereas the SDK passes the recipients,
        /// filters, limits, data and title on to its request dialog.
        /// </summary>
        public static void AppRequest(string message, IEnumerable<string> to, IEnumerable<object> filters, IEnumerable<string> excludeIds, int? maxRecipients, string data, string title, FacebookDelegate<IAppRequestResult> callback)
        {
            Debug.Log("Facebook: app request \"" + message + "\"");
            callback(new Result("{\"request\":\"" + Guid.NewGuid().ToString("N") + "\"}"));
        }

        private class Result : ILoginResult, IShareResult, IAppRequestResult, IAppInviteResult
        {
            public Result(string successAnswer)
            {
                Cancelled = nextAnswer == Answer.Cancelled;
                Error = nextAnswer == Answer.Failed ? "The request failed" : null;
                RawResult = nextAnswer == Answer.Success ? successAnswer : Cancelled ? "{\"cancelled\":true}" : "{\"error\":\"" + Error + "\"}";
                PostId = nextAnswer == Answer.Success ? JsonUtility.FromJson<Answered>(successAnswer).id : null;
            }

            public string Error { get; }
            public string RawResult { get; }
            public bool Cancelled { get; }
            public string PostId { get; }
        }

        private class Answered
        {
            public string id;
        }
    }
}
