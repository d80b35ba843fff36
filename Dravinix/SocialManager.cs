/*
 * Single entry point for social platform calls, holding one ISocial backend chosen lazily. Each
 * public method first runs InitSocial if no backend is set, which assigns the Google Play manager
 * singleton, and then forwards the call.
 */
using System;
using System.Collections.Generic;

public class SocialManager : Singleton<SocialManager>
{
    private ISocial _social;

    public void InitSocial()
    {
        if(_social != null)
            return;

        _social = GooglePlaySocialManager.Inst;
    }

    #region common

    public void Authenticate(Action<bool,string> callback)
    {
        // If no backend is available the callback still fires, with false and a message, so
        // callers are not left waiting.
        if (_social == null)
            InitSocial();

        if (_social != null)
        {
            _social.Authenticate(callback);
        }
        else
        {
            callback(false,"social plugin not integrated");
        }
            
    }

    public void Logout()
    {
        if (_social == null)
            InitSocial();

        if (_social != null)
        {
            _social.Logout();
        }
        else
        {}
    }

    public void LoadFriends(Action<bool, List<string>> callback)
    {
        if (_social == null)
            InitSocial();

        if (_social != null)
        {
            _social.LoadFriends(callback);
        }
        else
        {
            callback(false,null);
        }
    }
    
    public void ShowAchievement()
    {
        if (_social == null)
            InitSocial();

        if (_social != null)
        {
            _social.ShowAchievement();
        }
        else
        {}
    }
    
    public void ReportAchievement(string achievementId, float percent = 100)
    {
        if (_social == null)
            InitSocial();

        if (_social != null)
        {
            _social.ReportAchievement(achievementId, percent);
        }
        else
        {}
    }
    
    public string GetUserId()
    {
        if (_social == null)
            InitSocial();

        if (_social != null)
            return _social.GetUserId();

        // Returns null here, whereas the Play Games backend returns an empty string when signed
        // out.
        return null;
    }

    /// <summary>
    /// The id of the signed-in social account, as GetUserId gives it.
    /// </summary>
    public string GetAuthedID()
    {
        return GetUserId();
    }

    public bool Authed()
    {
        if (_social == null)
            InitSocial();

        if (_social != null)
            return _social.Authed();
        
        return false;
    }

    #endregion
}
