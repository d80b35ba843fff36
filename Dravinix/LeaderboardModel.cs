/*
 * Leaderboard page context exposing bindable strings for Facebook connect status, social account
 * and friend hint. It also holds a toggle that logs in or out of Facebook through the leaderboard
 * manager.
 */
using EZData;

public class LeaderboardModel : CommonModel
{	
    private readonly Property<string> _privateFBConnectStatusProperty = new Property<string>();
    public Property<string> FBConnectStatusProperty
    {
        get { return _privateFBConnectStatusProperty; }
    }
    public string FBConnectStatus
    {
        get { return FBConnectStatusProperty.GetValue(); }
        set { FBConnectStatusProperty.SetValue(value); }
    }

    private readonly Property<string> _privateSocialAccountProperty = new Property<string>();
    public Property<string> SocialAccountProperty
    {
        get { return _privateSocialAccountProperty; }
    }
    public string SocialAccount
    {
        get { return SocialAccountProperty.GetValue(); }
        set { SocialAccountProperty.SetValue(value); }
    }

    private readonly Property<string> _privateFriendHintProperty = new Property<string>();
    public Property<string> FriendHintProperty
    {
        get { return _privateFriendHintProperty; }
    }
    public string FriendHint
    {
        get { return FriendHintProperty.GetValue(); }
        set { FriendHintProperty.SetValue(value); }
    }
	
    /// <summary>
    /// When logged in, it logs out, sets the label to Connect and clears Table2. Otherwise it logs
    /// in and sets the label to Disconnect at once, before any login result arrives. When the SDK
    /// is not ready, FB.Init calls ClickFB again once initialised.
    /// </summary>
    public void ClickFB()
    {        
        if (FB.IsInitialized)
        {
            if (FB.IsLoggedIn)
            {
                LeaderboardManager.inst.FaceBookLogout();
                FBConnectStatus = LanguageManager.inst.GetValue("Connect");
                Table2.Clear();
            }
            else
            {
                LeaderboardManager.inst.FaceBookLogin();
                FBConnectStatus = LanguageManager.inst.GetValue("Disconnect");
            }
        }
        else
        {
            FB.Init(ClickFB, null);
        }
    }
}
