/*
 * Provides Play Games sign-in and social features behind the ISocial interface, using the Prime31
 * plugin. Construct subscribes to the plugin's authentication events and keeps the object alive
 * across scenes, and Release removes those subscriptions. Authenticate answers at once when
 * already signed in. Otherwise it stores one pending callback, which the first authentication
 * event to fire invokes and then clears.
 */
using System;
using System.Collections.Generic;
using Prime31;
using UnityEngine;

public class GooglePlaySocialManager : MonoSingletonAC<GooglePlaySocialManager>, 
    ISocial
{
 private Action<bool, string> _signCallback;

 public bool EditorAuthed = false;
 public string EditorSocialId = "<editor-social-id>";
 
 protected override void Construct()
 {
   Prime31.GPGManager.authenticationSucceededEvent += SignInSucceededEvent;
   Prime31.GPGManager.authenticationFailedEvent += SignInFailedEvent;
   
   DontDestroyOnLoad(gameObject);

   EditorSocialId = Identifys.DeviceId;
 }

 public void Authenticate(Action<bool, string> callback)
 {
   if (Authed())
   {
     callback(true, GetUserId());
   }
   else
   {
     // Only one callback is held, so a second call made before an authentication event replaces
     // the first.
     _signCallback = callback;
    
     Prime31.PlayGameServices.authenticate();
   }
 }

 public bool Authed()
 {
   return Prime31.PlayGameServices.isSignedIn();
 }

 public void Logout()
 {
   Prime31.PlayGameServices.signOut();
 }

 public string GetUserId()
 {
   if (Authed())
   {
     var userId = Prime31.PlayGameServices.getLocalPlayerInfo().playerId;
     
     Debug.Log("Google Account : " + userId);
     
     // Returns the MD5 hash of the Play Games player id rather than the raw id, or an empty string
     // when signed out.
     return EncryptUtils.Md5(userId);
   }
   else
   {
     return string.Empty;
   }
 }

 public void ShowAchievement()
 {
   Prime31.PlayGameServices.showAchievements();
 }

 public void ReportAchievement(string achievementId, float percent = 100)
 {
   if(Prime31.PlayGameServices.isSignedIn())
     Prime31.PlayGameServices.unlockAchievement(achievementId,true);
 }

 public void LoadFriends(Action<bool, List<string>> callback)
 {
 }

 public void ShowLeaderboards()
 {
   if (Authed())
   {
     PlayGameServices.showLeaderboards();
   }
   else
   {
     // When signed out this only starts authentication; it sets no pending callback.
     PlayGameServices.authenticate();
   }
 }

 private void SignInSucceededEvent(string playerId)
 {
   Debug.Log("SignInSucceededEvent");
   
   if (_signCallback != null)
   {
     _signCallback(true, GetUserId());
     _signCallback = null;
   }
 }

 private void SignInFailedEvent(string error)
 {
   Debug.Log("SignInFailedEvent : " + error);
   
   if (_signCallback != null)
   {
     _signCallback(false, string.Empty);
     _signCallback = null;
   }
 }
 
 public override void Release()
 {
   Prime31.GPGManager.authenticationSucceededEvent -= SignInSucceededEvent;
   Prime31.GPGManager.authenticationFailedEvent -= SignInFailedEvent;
   
   _signCallback = null;
 }
}
