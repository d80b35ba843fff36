// Stand-in for the legacy Facebook SDK (global FB, FBResult): the SDK initialises, but there is no Facebook sign-in here, so login and Graph calls fail.
using System;
using UnityEngine;

namespace Facebook
{
    public enum HttpMethod { POST }
}

public class FBResult
{
    public string Error { get; private set; }
    public string Text { get; private set; }

    public FBResult(string error)
    {
        Error = error;
    }
}

public static class FB
{
    private const string NotSignedIn = "Facebook sign-in is not available";

    public static bool IsInitialized { get; private set; }

    public static bool IsLoggedIn { get { return false; } }

    public static void Init(Action onInitComplete, Action<bool> onHideUnity)
    {
        SdkCallbacks.Post(() =>
        {
            IsInitialized = true;
            onInitComplete?.Invoke();
        });
    }

    public static void ActivateApp() { }

    public static void Login(string scope, Action<FBResult> callback)
    {
        SdkCallbacks.Post(() => callback?.Invoke(new FBResult(NotSignedIn)));
    }

    public static void API(string query, Facebook.HttpMethod method, Action<FBResult> callback, WWWForm formData)
    {
        SdkCallbacks.Post(() => callback?.Invoke(new FBResult(NotSignedIn)));
    }
}
