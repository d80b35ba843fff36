// Stand-in for the Facebook Unity SDK (Facebook.Unity): the SDK initialises, but there is no Facebook sign-in here, so login, Graph calls and shares fail.
using System;
using System.Collections.Generic;

namespace Facebook.Unity
{
    public enum HttpMethod { GET, POST }

    public interface IResult
    {
        string Error { get; }
        bool Cancelled { get; }
        string RawResult { get; }
    }

    public interface ILoginResult : IResult { }

    public interface IGraphResult : IResult { }

    public interface IShareResult : IResult { }

    public class AccessToken
    {
        // Null while nobody is signed in.
        public static AccessToken CurrentAccessToken { get; private set; }

        public string UserId { get; private set; }

        public IEnumerable<string> Permissions { get; private set; }
    }

    public static class FB
    {
        private class Result : ILoginResult, IGraphResult, IShareResult
        {
            /// <summary>
            /// Every result here carries this fixed error and no raw result; the SDK's results
            /// carry the server's answer.
            /// </summary>
            public string Error { get { return "Facebook sign-in is not available"; } }
            public bool Cancelled { get { return false; } }
            public string RawResult { get { return null; } }
        }

        public static bool IsInitialized { get; private set; }

        public static bool IsLoggedIn { get { return AccessToken.CurrentAccessToken != null; } }

        public static void Init(string appId, bool cookie, bool logging, bool status, bool xfbml, bool frictionlessRequests,
            string authResponse, string javascriptSDKLocale, Action<bool> onHideUnity, Action onInitComplete)
        {
            SdkCallbacks.Post(() =>
            {
                IsInitialized = true;
                onInitComplete?.Invoke();
            });
        }

        /// <summary>
        /// Empty here; the SDK's ActivateApp logs an app activation event.
        /// </summary>
        public static void ActivateApp() { }

        public static void LogInWithReadPermissions(IEnumerable<string> permissions, Action<ILoginResult> callback)
        {
            SdkCallbacks.Post(() => callback?.Invoke(new Result()));
        }

        public static void LogOut() { }

        public static void API(string query, HttpMethod method, Action<IGraphResult> callback)
        {
            SdkCallbacks.Post(() => callback?.Invoke(new Result()));
        }

        public static void ShareLink(Uri contentURL, string contentTitle, string contentDescription, Uri photoURL, Action<IShareResult> callback)
        {
            SdkCallbacks.Post(() => callback?.Invoke(new Result()));
        }
    }
}
