/*
 * Static helper around the Facebook Unity SDK for three flows: fetching the player's friends,
 * posting a score and sharing an image. The public entry points first initialize the SDK if
 * needed, then log in with the read permissions the flow requires, then make the Graph or share
 * call. Login, Graph and share responses each pass through a result handler that reduces them to a
 * success flag and a string (either the raw response or an error text) for the caller's callback.
 * Image sharing uploads through LeanCloud first and returns to the main thread before touching the
 * SDK.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Facebook.Unity;
using System;
using LeanCloud;
using GameFramework;

public static class FBHelper
{
    /// <summary>
    /// Picks the Facebook app id by distribution channel, so the Admob build initializes against a
    /// different app.
    /// </summary>
    static string FBId
    {
        get
        {
            if (GameConfigExtensions.IsAdmobChannel())
            {
                return "YOUR_FACEBOOK_APP_ID_ADMOB";
            }
            return "YOUR_FACEBOOK_APP_ID";
        }
    }

    /// <summary>
    /// Entry point for fetching friends; on success the callback gets true and the raw /me/friends
    /// JSON.
    /// </summary>
    public static void ConnectFB(Action<bool, string> callback)
    {
        if (!Facebook.Unity.FB.IsInitialized)
        {
            // Init reports completion through this lambda; the friend fetch goes ahead only once
            // the SDK reports that it is initialized.
            Facebook.Unity.FB.Init(FBId, true, false, true, false, true, null, "en_US", null, () =>
            {
                if (Facebook.Unity.FB.IsInitialized)
                {
                    ConnectAndGetFriendIds(callback);
                }
            });
        }
        else
        {
            ConnectAndGetFriendIds(callback);
        }
    }

    /// <summary>
    /// Makes sure the session holds the user_friends permission before fetching: it logs in when
    /// there is no session, and asks for the permission again when the current token lacks it.
    /// </summary>
    static void ConnectAndGetFriendIds(Action<bool, string> callback)
    {
        if (!Facebook.Unity.FB.IsLoggedIn)
        {
            LogInWithReadPermissions(new List<string>() { "user_friends" }, (success, result) =>
            {
                if (success)
                {
                    GetFriendIds(callback);
                }
                else
                {
                    callback(false, null);
                }
            });
        }
        else if (Facebook.Unity.AccessToken.CurrentAccessToken != null)
        {
            // The token already grants user_friends, so no login prompt is needed.
            if (Facebook.Unity.AccessToken.CurrentAccessToken.Permissions.Contains("user_friends"))
            {
                GetFriendIds(callback);
            }
            else
            {
                LogInWithReadPermissions(new List<string>() { "user_friends" }, (success, result) =>
                {
                    if (success)
                    {
                        GetFriendIds(callback);
                    }
                    else
                    {
                        callback(false, null);
                    }
                });
            }
        }
    }

    /// <summary>
    /// Graph call to /me/friends; the response goes through GraphResult, which hands the raw JSON
    /// to the callback.
    /// </summary>
    static void GetFriendIds(Action<bool, string> callback)
    {
        Facebook.Unity.FB.API("/me/friends", Facebook.Unity.HttpMethod.GET, result =>
        {
            GraphResult(result, callback);
        });
    }

    public static void DisconnectFB()
    {
        // Logs out only when a session exists, so calling this before init or while logged out
        // does nothing.
        if(Facebook.Unity.FB.IsInitialized && Facebook.Unity.FB.IsLoggedIn)
        {
            Facebook.Unity.FB.LogOut();
        }
    }

    /// <summary>
    /// Posts the player's score to the app's Facebook scores; only a logged-in user has one.
    /// </summary>
    public static void PostScore(int score)
    {
        // No callback is passed, so the Graph response is never observed, and nothing is sent
        // while logged out.
        if (Facebook.Unity.FB.IsInitialized && Facebook.Unity.FB.IsLoggedIn)
        {
            Facebook.Unity.FB.API("/me/scores?score=" + score, Facebook.Unity.HttpMethod.POST, null);
        }
    }

    /// <summary>
    /// Id of the user behind the current access token, or null when there is no token.
    /// </summary>
    public static string UserId
    {
        get
        {
            if (Facebook.Unity.AccessToken.CurrentAccessToken != null)
            {
                return Facebook.Unity.AccessToken.CurrentAccessToken.UserId;
            }
            else
            {
                return null;
            }
        }
    }

    /// <summary>
    /// Entry point for sharing image bytes with a title and a description; width and height are
    /// forwarded to the share page, and the callback may be null.
    /// </summary>
    public static void PostImage(byte[] data, int width, int height, string title, string desc, Action<bool, string> callback)
    {
        if (!Facebook.Unity.FB.IsInitialized)
        {
            Facebook.Unity.FB.Init(FBId, true, false, true, false, true, null, "en_US", null, () =>
            {
                if (Facebook.Unity.FB.IsInitialized)
                {
                    // Unlike ConnectFB, this path also records an app activation right after
                    // initialization.
                    FB.ActivateApp();
                    LoginAndPostImage(data, width, height, title, desc, callback);
                }
            });
        }
        else
        {
            LoginAndPostImage(data, width, height, title, desc, callback);
        }
    }

    /// <summary>
    /// Requests only public_profile and email. Posting goes ahead directly when a session with a
    /// token exists; otherwise a login is made first, and any login failure text is passed to the
    /// callback.
    /// </summary>
    static void LoginAndPostImage(byte[] data, int width, int height, string title, string desc, Action<bool, string> callback)
    {
        List<string> readPermissions = new List<string>() { "public_profile", "email" };
        if (!Facebook.Unity.FB.IsLoggedIn)
        {
            LogInWithReadPermissions(readPermissions, (success, result) =>
            {
                if (success)
                {
                    PostImageToFB(data, width, height, title, desc, callback);
                }
                else
                {
                    if (callback != null)
                    {
                        callback(false, result);
                    }
                }
            });
        }
        else if (Facebook.Unity.AccessToken.CurrentAccessToken != null)
        {
            PostImageToFB(data, width, height, title, desc, callback);
        }
        else
        {
            LogInWithReadPermissions(readPermissions, (success, result) =>
            {
                if (success)
                {
                    PostImageToFB(data, width, height, title, desc, callback);
                }
                else
                {
                    if (callback != null)
                    {
                        callback(false, result);
                    }
                }
            });
        }

    }

    static void PostImageToFB(byte[] data, int width, int height, string title, string desc, Action<bool, string> callback)
    {
        // The file name joins the app identifier with a local timestamp to the minute, so two
        // shares within the same minute get the same name.
        string name = string.Format("{0}_{1}.jpg", Application.identifier, System.DateTime.Now.ToString("yyyyMMddHHmm"));
        var form = new WWWForm();
        form.AddBinaryData("image", data, name);

        // Replace swaps every occurrence of "index" in the configured server address, deriving the
        // share page address from it.
        string baseUrl = ServerConfig.Url.Replace("index", "FBShare");

        // The image is uploaded to LeanCloud storage as JPEG. Its URL is only known after
        // SaveAsync completes, and the continuation may run off the Unity main thread.
        var file = new AVFile(name, data, "image/jpeg");
        file.SaveAsync().ContinueWith(t =>
        {
            if (!t.IsFaulted)
            {
                // The share link is the server page with the title, description, uploaded image
                // URL and image size as query parameters.
                string url = string.Format("{0}?title={1}&desc={2}&image={3}&width={4}&height={5}", baseUrl, title, desc, file.Url, width, height);
                // Loom moves the ShareLink call onto the main thread, since this continuation may
                // be running on a worker thread.
                Loom.DispatchToMainThread(() =>
                {
                    Facebook.Unity.FB.ShareLink(new Uri(url), null, null, null, result =>
                    {
                        HandleResult(result, callback);
                    });
                }, false, true);
            }
            else
            {
                AV.LogException(t.Exception);
                // On upload failure the callback is also marshalled back to the main thread
                // through Loom.
                Loom.DispatchToMainThread(() =>
                {
                    if (callback != null)
                    {
                        callback(false, null);
                    }
                }, false, true);
            }
        });
    }

    /// <summary>
    /// Wraps the SDK login so that every login response goes through LoginResult together with the
    /// permissions that were requested.
    /// </summary>
    static void LogInWithReadPermissions(List<string> permissions, Action<bool, string> callback)
    {
        Facebook.Unity.FB.LogInWithReadPermissions(permissions, result =>
        {
            LoginResult(result, permissions, callback);
        });
    }

    /// <summary>
    /// Checks in order: null result, error text, cancellation, then a non-empty raw response. Only
    /// the last case can succeed, and an empty response counts as a failure.
    /// </summary>
    static void LoginResult(Facebook.Unity.ILoginResult result, List<string> permissions, Action<bool, string> callback)
    {
        if (result == null)
        {
            Debug.Log("login result is null");
            if (callback != null)
            {
                callback(false, "login result is null");
            }
        }
        else if (!string.IsNullOrEmpty(result.Error))
        {
            Debug.Log("Error Response:\n" + result.Error);
            if (callback != null)
            {
                callback(false, result.Error);
            }
        }
        else if (result.Cancelled)
        {
            Debug.Log("Cancelled Response:\n" + result.RawResult);
            if (callback != null)
            {
                callback(false, result.RawResult);
            }
        }
        else if (!string.IsNullOrEmpty(result.RawResult))
        {
            Debug.Log("Success Response:\n" + result.RawResult);
            bool success = true;
            // Success also requires the current token to grant every requested permission, because
            // the user can decline some permissions in the login dialog while the login itself
            // succeeds; e.g. asking for user_friends and getting only public_profile fails with
            // "Requires permission failed".
            if (AccessToken.CurrentAccessToken != null)
            {
                foreach (var permission in permissions)
                {
                    if (!AccessToken.CurrentAccessToken.Permissions.Contains(permission))
                    {
                        success = false;
                        break;
                    }
                }
            }
            else
            {
                success = false;
            }



            if (success)
            {
                if (callback != null)
                {
                    callback(true, result.RawResult);
                }
            }
            else
            {
                Debug.Log("Requires permission failed");
                if (callback != null)
                {
                    callback(false, "Requires permission failed");
                }
            }
        }
        else
        {
            Debug.Log("Empty Response\n");
            if (callback != null)
            {
                callback(false, "Empty Response");
            }
        }
    }

    /// <summary>
    /// Same check ladder as LoginResult, applied to Graph API responses and without the permission
    /// step; success passes the raw JSON to the callback.
    /// </summary>
    static void GraphResult(Facebook.Unity.IGraphResult result, Action<bool, string> callback)
    {
        if (result == null)
        {
            Debug.Log("login result is null");
            if (callback != null)
            {
                callback(false, "login result is null");
            }
        }
        else if (!string.IsNullOrEmpty(result.Error))
        {
            Debug.Log("Error Response:\n" + result.Error);
            if (callback != null)
            {
                callback(false, result.Error);
            }
        }
        else if (result.Cancelled)
        {
            Debug.Log("Cancelled Response:\n" + result.RawResult);
            if (callback != null)
            {
                callback(false, result.RawResult);
            }
        }
        else if (!string.IsNullOrEmpty(result.RawResult))
        {
            Debug.Log("Success Response:\n" + result.RawResult);
            if (callback != null)
            {
                callback(true, result.RawResult);
            }
        }
        else
        {
            Debug.Log("Empty Response\n");
            if (callback != null)
            {
                callback(false, "Empty Response");
            }
        }
    }

    /// <summary>
    /// Same ladder for share-dialog results; a cancelled share reports false along with the raw
    /// response.
    /// </summary>
    static void HandleResult(Facebook.Unity.IShareResult result, Action<bool, string> callback)
    {
        if (result == null)
        {
            Debug.Log("login result is null");
            if (callback != null)
            {
                callback(false, "login result is null");
            }
        }
        else if (!string.IsNullOrEmpty(result.Error))
        {
            Debug.Log("Error Response:\n" + result.Error);
            if (callback != null)
            {
                callback(false, result.Error);
            }
        }
        else if (result.Cancelled)
        {
            Debug.Log("Cancelled Response:\n" + result.RawResult);
            if (callback != null)
            {
                callback(false, result.RawResult);
            }
        }
        else if (!string.IsNullOrEmpty(result.RawResult))
        {
            Debug.Log("Success Response:\n" + result.RawResult);
            if (callback != null)
            {
                callback(true, result.RawResult);
            }
        }
        else
        {
            Debug.Log("Empty Response\n");
            if (callback != null)
            {
                callback(false, "Empty Response");
            }
        }
    }
}
