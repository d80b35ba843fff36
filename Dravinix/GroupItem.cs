/*
 * Shows one group-recruitment entry in a chat list and handles taps on its avatar and its join
 * button. SetUp copies a DisplayGroup into the bound properties. It also keeps the group, the
 * creator's id and the creator's name for the tap handlers, and mirrors the layout to the left or
 * right depending on whether the local user created the group. OnTapAvatar opens a player bubble
 * for other creators. OnTapJoin checks the mode lock and any current group, blocks input while the
 * join request runs, then opens the group room page or shows a tip and drops the group from
 * PhotonPlugin's display list. SetUp must run before either tap handler, because both read the
 * fields it sets.
 */
using Photon;
using UIBinding;
using UnityEngine;
using Dravinix;
using VelviVo;
using System.Threading.Tasks;

public class GroupItem : MonoBehaviourContext
{
    public RectTransform RectTransform;
    public ChatHeaderInfoLayout Layout;

    private int playerId;
    private string alias;
    private PhotonPlugin.DisplayGroup _group;

    protected readonly Property<string> _privateMessageProperty = new Property<string>();
    public string Message
    {
        set { _privateMessageProperty.SetValue(value); }
        get { return _privateMessageProperty.GetValue(); }
    }

    /// <summary>
    /// Write-only. Hiding moves the item 5000 units left of its parent's origin and then
    /// deactivates it. Showing only reactivates it and does not restore the position.
    /// </summary>
    public bool Visible
    {
        set
        {
            if (!value)
            {
                gameObject.transform.localPosition = Vector3.left * 5000;
            }
            gameObject.SetActive(value);
        }
    }
    private readonly Property<string> _privateUserAvatarProperty = new Property<string>();
    public string UserAvatar {
        get { return _privateUserAvatarProperty.GetValue(); }
        set { _privateUserAvatarProperty.SetValue(value); }
    }

    private readonly Property<string> _privateMemeberInfoProperty = new Property<string>();
    public string MemeberInfo {
        get { return _privateMemeberInfoProperty.GetValue(); }
        set { _privateMemeberInfoProperty.SetValue(value); }
    }
    private readonly Property<string> _privateTeamAvatarProperty = new Property<string>();
    public string TeamAvatar {
        get { return _privateTeamAvatarProperty.GetValue(); }
        set { _privateTeamAvatarProperty.SetValue(value); }
    }

    private readonly BoolProperty _privateIsLeftProperty = new BoolProperty();
    public bool IsLeft {
        get { return _privateIsLeftProperty.GetValue(); }
        set { _privateIsLeftProperty.SetValue(value); }
    }

    private readonly BoolProperty _privateJoinVisibleProperty = new BoolProperty();
    public bool JoinVisible {
        get { return _privateJoinVisibleProperty.GetValue(); }
        set { _privateJoinVisibleProperty.SetValue(value); }
    }

    public RectTransform BKGRect;
    public RectTransform AvatarRect;
    public ButtonLayoutGroup ButtonLayoutGroup;

    private readonly BoolProperty _privateIsVipProperty = new BoolProperty();
    public bool IsVip {
        get { return _privateIsVipProperty.GetValue(); }
        set { _privateIsVipProperty.SetValue(value); }
    }

    /// <summary>
    /// A null group still makes the item visible and clears _group, which turns OnTapJoin into a
    /// no-op. The bound properties, playerId and alias keep whatever the previous group set.
    /// </summary>
    public void SetUp(PhotonPlugin.DisplayGroup group)
    {
        _group = group;

        Visible = true;

        if (group != null)
        {
            Layout.Set(group.CreatorTeamName, group.CreatorName, group.CreateAt);
            UserAvatar = group.CreatorAvatar;
            // Builds two lines: the localized recruit text with the mode's display name, then a
            // newline, then the GroupTag2 label with a colon appended after it, followed by the
            // group's own message.
            Message = LanguageManager.GetValue("RecruitGroup", Dravinix.LocalizeUtils.GetGameModeName(group.GameMode)) + "\n"
                + LanguageManager.GetAddColonValue("GroupTag2", AppendPos.Rear)
                + group.GameMsg;
            TeamAvatar = group.CreatorTeamAvatar;
            alias = group.CreatorName;
            playerId = group.CreatId;
            // For example, 3 players in a group of 5 shows "3/5".
            MemeberInfo = group.PlayerCount + "/" + group.MaxPlayerCount;
            // IsLeft is true when someone else created the group, and false for the local user's
            // own group.
            IsLeft = group.CreatId != Singleton<UserProfile>.Inst.id;
            IsVip = group.IsVip;

            if (IsLeft)
            {
                // Left layout: the avatar is pinned to the top-left corner, 58 units right and 76
                // down. BKGRect receives -40 then -20, the reverse of the right-hand branch, so
                // the two layouts mirror each other.
                AvatarRect.anchorMax = new Vector2(0, 1);
                AvatarRect.anchorMin = new Vector2(0, 1);
                AvatarRect.anchoredPosition = new Vector2(58, -76);
                BKGRect.Set(-40, -20, -20, -20);
                ButtonLayoutGroup.childAlignment = TextAnchor.MiddleLeft;
            }
            else
            {
                // Right layout: the avatar is pinned to the top-right corner, 58 units left and 76
                // down, and the buttons align right.
                AvatarRect.anchorMax = Vector2.one;
                AvatarRect.anchorMin = Vector2.one;
                AvatarRect.anchoredPosition = new Vector2(-58, -76);
                BKGRect.Set(-20, -40, -20, -20);
                ButtonLayoutGroup.childAlignment = TextAnchor.MiddleRight;
            }
        }
    }

    public void OnTapAvatar()
    {
        // Tapping your own avatar does nothing. Otherwise the bubble receives the creator id and
        // name stored by SetUp.
        if (playerId != Singleton<UserProfile>.Inst.id)
        {
            BubbleManager.Inst.Show("ChatPlayerBubble",
                BubbleDirection.Right,
                PageParam.Hash
                (
                    "playerId", playerId,
                    "userAlias", alias
                ));
        }
    }

    public void OnTapJoin()
    {
        if (_group != null)
        {
            int type;
            // type selects the tip: 1 shows ModeLocked, 2 shows EventClosedChooseModeAgain and 3
            // shows PvpMatchFailedTip. Any other value returns without a tip.
            if (!GameFuncMgr.IsGameModeUnlocked(_group.GameMode, out type))
            {
                if(type == 1){
                    MonoSingleton<TipsMar>.Inst.Create("ModeLocked", TipsType.Warning);
                }else if(type == 2){
                    MonoSingleton<TipsMar>.Inst.Create("EventClosedChooseModeAgain", TipsType.Warning);
                }else if(type == 3){
                    MonoSingleton<TipsMar>.Inst.Create("PvpMatchFailedTip", TipsType.Warning);
                }
                return;
            }
            // A non-null PhotonPlugin.Group means the user is already in a group, so joining
            // another is refused.
            if (PhotonPlugin.Group != null)
            {
                MonoSingleton<TipsMar>.Inst.Create("JoinRoomFailedTip3", TipsType.Warning);
                return;
            }

            // Input stays blocked until the continuation re-enables it, which it does before
            // checking the result.
            PageHepler.InputEnabled = false;
            // FromCurrentSynchronizationContext runs the continuation on the context that called
            // OnTapJoin, where the page and tip calls are made.
            PhotonHelper.JoinGroupMatch(_group.GroupId, _group.GameMode)
                        .ContinueWith(t =>
                                      {
                                          PageHepler.InputEnabled = true;
                                          if (t.Result.Success)
                                          {
                                              PageMgr.ShowBasePage("GroupRoomPage");
                                          }
                                          else
                                          {
                                              if (t.Result.Code == Photon.LoadBalancing.MasterServer.Group.GroupResultCode.GroupNotExist)
                                              {
                                                  MonoSingleton<TipsMar>.Inst.Create("JoinRoomFailedTip2", TipsType.Warning);
                                              }
                                              else if (t.Result.Code == Photon.LoadBalancing.MasterServer.Group.GroupResultCode.GroupIsFull)
                                              {
                                                  MonoSingleton<TipsMar>.Inst.Create("JoinRoomFailedTip1", TipsType.Warning);
                                              }
                                              else if (t.Result.Code == Photon.LoadBalancing.MasterServer.Group.GroupResultCode.GroupIsMatching)
                                              {
                                                  MonoSingleton<TipsMar>.Inst.Create("JoinRoomFailedTip4", TipsType.Warning);
                                              }
                                              // Every failure code removes this group from the
                                              // displayed groups by id, including codes that show
                                              // no tip.
                                              PhotonPlugin.RemoveDisplayGroup(_group.GroupId);
                                          }
                                      }, TaskScheduler.FromCurrentSynchronizationContext());
        }
    }
}
