/*
 * Drives the friend leaderboard page. FriendLeaderboardModel is the data-bound context, and its
 * Facebook button either connects or disconnects. A connect fetches the friend list, hashes the
 * friend ids, binds the account on the server and requests the friends leaderboard.
 * ButtonClickable blocks repeat clicks while a connect is pending. FriendLeaderboardPageLogic
 * creates the model and reconnects on create when the profile is already marked connected. While
 * enabled, it listens for "UpdateLeaderboardFriend" to fill the table rows, hide extras,
 * reposition the grid and spring the scroll view.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using EZData;
using MiniJSON;

public class FriendLeaderboardModel : Context
{
    private readonly Collection<LeaderboardItemModel> _privateTable = new Collection<LeaderboardItemModel>(false);
    private readonly Property<string> _privateSocialSpriteProperty = new Property<string>();
    private readonly Property<string> _privateSocialTipProperty = new Property<string>();
    private readonly Property<string> _privateFBConnectStatusProperty = new Property<string>();
    private readonly Property<string> _privateFBButtonSpriteProperty = new Property<string>();
    private readonly Property<bool> _privateButtonClickableProperty = new Property<bool>();

    public Collection<LeaderboardItemModel> Table
    {
        get { return this._privateTable; }
    }

    public Property<string> SocialSpriteProperty
    {
        get { return this._privateSocialSpriteProperty; }
    }

    public string SocialSprite
    {
        get { return SocialSpriteProperty.GetValue(); }
        set { SocialSpriteProperty.SetValue(value); }
    }

    public Property<string> SocialTipProperty
    {
        get { return this._privateSocialTipProperty; }
    }

    public string SocialTip
    {
        get { return SocialTipProperty.GetValue(); }
        set { SocialTipProperty.SetValue(value); }
    }

    public Property<string> FBConnectStatusProperty
    {
        get { return this._privateFBConnectStatusProperty; }
    }

    public string FBConnectStatus
    {
        get { return FBConnectStatusProperty.GetValue(); }
        set { FBConnectStatusProperty.SetValue(value); }
    }

    public Property<string> FBButtonSpriteProperty
    {
        get { return this._privateFBButtonSpriteProperty; }
    }

    public string FBButtonSprite
    {
        get { return FBButtonSpriteProperty.GetValue(); }
        set { FBButtonSpriteProperty.SetValue(value); }
    }

    public Property<bool> ButtonClickableProperty
    {
        get { return this._privateButtonClickableProperty; }
    }

    public bool ButtonClickable
    {
        get { return ButtonClickableProperty.GetValue(); }
        set { ButtonClickableProperty.SetValue(value); }
    }

    /// <summary>
    /// Clicks are ignored while a connect is pending; the stored FBConnected flag decides between
    /// disconnect and connect.
    /// </summary>
    public void ClickFB()
    {
        if (ButtonClickable)
        {
            if (MonoSingleton<LocalUserProfileManager>.inst.FBConnected)
            {
                DisconnectFB();
            }
            else
            {
                ConnectFB();
            }
        }
    }

    /// <summary>
    /// The local flag is cleared and the unbind request sent before FBHelper disconnects; the UI
    /// switches to disconnected at once.
    /// </summary>
    public void DisconnectFB()
    {
        MonoSingleton<LocalUserProfileManager>.inst.FBConnected = false;
        
        MonoSingleton<Client>.inst.RequestWithoutMask("UnBindFaceBook");
        
        RefreshConnectStatus(false);
        FBHelper.DisconnectFB();
    }

    public void ConnectFB()
    {
        // The button stays disabled until the callback runs; both the success and the failure
        // branch enable it again.
        ButtonClickable = false;
        FBHelper.ConnectFB((success, result) =>
        {
            if (success)
            {
                List<string> frds = new List<string>();
                // The result is read as JSON with a "data" list of user objects; if that list is
                // absent, frds stays empty.
                Dictionary<string, object> jsonDict = Json.Deserialize(result) as Dictionary<string, object>;
                if (jsonDict != null && jsonDict.ContainsKey("data"))
                {
                    List<object> dataList = jsonDict["data"] as List<object>;
                    if (dataList != null)
                    {
                        foreach (var item in dataList)
                        {
                            Dictionary<string, object> userDict = item as Dictionary<string, object>;
                            // The player's own id is skipped, and friend ids are collected as MD5
                            // hashes.
                            if (userDict != null && userDict["id"].ToString() != FBHelper.UserId)
                            {
                                frds.Add(Utils.Md5Sum(userDict["id"].ToString()));
                            }
                        }
                    }
                }

                MyDebug.Debug.Log(FBHelper.UserId);
                if (!string.IsNullOrEmpty(FBHelper.UserId))
                {
                    // The bind is sent only when a user id is known, and that id is MD5-hashed
                    // too.
                    MonoSingleton<Client>.inst.RequestWithoutMask("BindFaceBook", Utils.Md5Sum(FBHelper.UserId));
                }
                RefreshConnectStatus(true);
                MonoSingleton<LocalUserProfileManager>.inst.FBConnected = true;

                Singleton<LeaderboardManager>.inst.GetFriendsLeaderboard(frds);

                ButtonClickable = true;

                FBHelper.PostScore(UserProfile.inst.VSPoint);
            }
            else
            {
                ConfirmDialogPage.Show("Error", "ConnectToFBFailed", "Ok", null);
                RefreshConnectStatus(false);
                MonoSingleton<LocalUserProfileManager>.inst.FBConnected = false;
                ButtonClickable = true;
            }
        });
    }

    /// <summary>
    /// Label text comes from the LanguageManager keys "Connected" and "Connect", paired with the
    /// blue or the gray button sprite.
    /// </summary>
    public void RefreshConnectStatus(bool isConnected)
    {
        if (isConnected)
        {
            FBConnectStatus = MonoBehaviourSingleton<LanguageManager>.inst.GetValue("Connected");
            FBButtonSprite = "H_BTN_Blue";
        }
        else
        {
            FBConnectStatus = MonoBehaviourSingleton<LanguageManager>.inst.GetValue("Connect");
            FBButtonSprite = "H_BTN_Gray";
        }
    }
}

public class FriendLeaderboardPageLogic : LeaderboardPageLogic
{
    FriendLeaderboardModel model;

    void Awake()
    {
        // The model is built and set as the view context in Awake, before OnCreate writes to it.
        model = new FriendLeaderboardModel();
        View.SetContext(model);
    }

    public override void OnCreate(Hashtable data)
    {
        model.SocialTip = MonoBehaviourSingleton<LanguageManager>.inst.GetValue("FriendHint");

        // For a profile already marked connected, the status shows connected at once and ConnectFB
        // runs again to refresh the friends. The button stays unclickable until its callback.
        if (MonoSingleton<LocalUserProfileManager>.inst.FBConnected)
        {
            model.RefreshConnectStatus(true);
            model.ConnectFB();
        }
        else
        {
            model.ButtonClickable = true;
            model.RefreshConnectStatus(false);
        }
    }

    public override void OnBringIn(Hashtable data)
    {
    }

    /// <summary>
    /// The listener is tied to enable and disable, so a disabled page gets no updates.
    /// </summary>
    void OnEnable()
    {
        Messenger<List<Leaderboard>>.AddListener("UpdateLeaderboardFriend", UpdateLeaderboardFriend);
    }

    void OnDisable()
    {
        Messenger<List<Leaderboard>>.RemoveListener("UpdateLeaderboardFriend", UpdateLeaderboardFriend);
    }

    void UpdateLeaderboardFriend(List<Leaderboard> friends)
    {
        // StartCoroutine cannot run on an inactive object, hence the activeInHierarchy check.
        if (gameObject.activeInHierarchy)
        {
            StartCoroutine(UpdatePage_Coroutine(friends));
        }
    }

    IEnumerator UpdatePage_Coroutine(List<Leaderboard> friends)
    {
        // Yielding a plain value such as 2 waits a single frame.
        yield return 2;

        int index = 0;
        // Rows are fetched or created per index by GetLeaderboardItem. With 3 friends and 5
        // existing rows, rows 0 to 2 are filled and rows 3 and 4 are hidden.
        while (index < friends.Count)
        {
            LeaderboardItemModel item = GetLeaderboardItem(model.Table, index);
            DisplayLeaderboardItem(item, friends[index], index);
            index++;
        }
        for (int i = friends.Count; i < model.Table.Count; ++i)
        {
            var item = model.Table.GetItem(i);
            item.Visible = false;
        }

        yield return 2;

        // The frame waits let the row changes apply before the grid repositions. Then the scroll
        // view springs to offset (0,137,0) with strength 13.
        grid.repositionNow = true;

        yield return 2;

        SpringPanel.Begin(scrollView.gameObject, new Vector3(0, 137f, 0), 13f);
    }
}
