/*
 * Lets members of a Photon group room pick the match setup (main mode, sub mode, game time,
 * terrain), shows the seats for the chosen mode, and runs the room's chat. OnCreate builds the
 * option lists and hooks change handlers onto the bound index properties. A change made through a
 * public setter arrives with a false force flag, and the handler then checks whether the mode is
 * allowed. A blocked choice is reverted with a forced set, which every handler ignores. An allowed
 * choice is pushed to PhotonPlugin when the local user is the master and is saved in the local
 * profile. OnBringIn loads the group's current mode into the pickers and subscribes to group,
 * disconnect and leave events, which OnDismiss and OnDestroy remove; Update drives the
 * right-button label, the matching pop page and the chat cooldown that OnTapSend starts.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Threading.Tasks;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using UIBinding;
using Photon;

namespace VelviVo
{
    using Dravinix;
public partial class GroupRoomPage : AbstractPage
{
    #region protected
    /// <summary>
    /// Each pair below keeps a bound value in a property object behind a wrapper whose setter
    /// passes false as the second argument; the OnChange handlers hooked in OnCreate treat that
    /// argument as a force flag and act only when it is false.
    /// </summary>
    private readonly Property<string> _privateTitleProperty = new Property<string>();
    public string Title 
    { 
        get { return _privateTitleProperty.GetValue(); } 
        set { _privateTitleProperty.SetValue(value, false); } 
    }

    /// <summary>
    /// Index into _mainModeNames; -1 means no main mode is selected, and the handlers do nothing
    /// for a negative index.
    /// </summary>
    private readonly IntProperty _privateMainModeIndexProperty = new IntProperty(-1);
    public int MainModeIndex 
    { 
        get { return _privateMainModeIndexProperty.GetValue(); } 
        set { _privateMainModeIndexProperty.SetValue(value, false); } 
    }


    /// <summary>
    /// Filled in OnCreate in the order of _mainModeNames, so option i always describes
    /// _mainModeNames[i].
    /// </summary>
    private readonly Property<List<OptionData>> _privateMainModeOptionProperty = new Property<List<OptionData>>(
        new List<OptionData>());
    public List<OptionData> MainModeOption 
    { 
        get { return _privateMainModeOptionProperty.GetValue(); } 
        set { _privateMainModeOptionProperty.SetValue(value, false); } 
    }

    /// <summary>
    /// Index into the _mainSubModeDict list of the currently selected main mode; -1 means no sub
    /// mode is selected.
    /// </summary>
    private readonly IntProperty _privateSubModeIndexProperty = new IntProperty(-1);
    public int SubModeIndex 
    { 
        get { return _privateSubModeIndexProperty.GetValue(); } 
        set { _privateSubModeIndexProperty.SetValue(value, false); } 
    }


    /// <summary>
    /// Replaced with a freshly built list each time an allowed main mode is chosen.
    /// </summary>
    private readonly Property<List<OptionData>> _privateSubModeOptionProperty = new Property<List<OptionData>>(
        new List<OptionData>());
    public List<OptionData> SubModeOption 
    { 
        get { return _privateSubModeOptionProperty.GetValue(); } 
        set { _privateSubModeOptionProperty.SetValue(value, false); } 
    }

    /// <summary>
    /// Index into _gameTimes, so 0, 1 and 2 select 300, 480 and 600; -1 selects nothing.
    /// </summary>
    private readonly IntProperty _privateGameTimeIndexProperty = new IntProperty(-1);
    public int GameTimeIndex 
    { 
        get { return _privateGameTimeIndexProperty.GetValue(); } 
        set { _privateGameTimeIndexProperty.SetValue(value, false); } 
    }


    private readonly Property<List<OptionData>> _privateGameTimeOptionProperty = new Property<List<OptionData>>(
        new List<OptionData>());
    public List<OptionData> GameTimeOption 
    { 
        get { return _privateGameTimeOptionProperty.GetValue(); } 
        set { _privateGameTimeOptionProperty.SetValue(value, false); } 
    }

    /// <summary>
    /// Holds the TerrainName value itself as a number, because the options are built for values 0
    /// to 5 in order and the handler casts the index back through byte.
    /// </summary>
    private readonly IntProperty _privateTerrainIndexProperty = new IntProperty(-1);
    public int TerrainIndex 
    { 
        get { return _privateTerrainIndexProperty.GetValue(); } 
        set { _privateTerrainIndexProperty.SetValue(value, false); } 
    }


    private readonly Property<List<OptionData>> _privateTerrainOptionProperty = new Property<List<OptionData>>(
        new List<OptionData>());
    public List<OptionData> TerrainOption 
    { 
        get { return _privateTerrainOptionProperty.GetValue(); } 
        set { _privateTerrainOptionProperty.SetValue(value, false); } 
    }

    /// <summary>
    /// Text typed into the chat box; OnTapSend filters and sends it, then empties it.
    /// </summary>
    private readonly Property<string> _privateMessageProperty = new Property<string>();
    public string Message 
    { 
        get { return _privateMessageProperty.GetValue(); } 
        set { _privateMessageProperty.SetValue(value, false); } 
    }

    private readonly Property<string> _privateRightButtonTextProperty = new Property<string>();
    public string RightButtonText 
    { 
        get { return _privateRightButtonTextProperty.GetValue(); } 
        set { _privateRightButtonTextProperty.SetValue(value, false); } 
    }

    /// <summary>
    /// The whole chat log of the current group, rebuilt from msgBuilder on every incoming line.
    /// </summary>
    private readonly Property<string> _privateMsgsProperty = new Property<string>();
    public string Msgs 
    { 
        get { return _privateMsgsProperty.GetValue(); } 
        set { _privateMsgsProperty.SetValue(value, false); } 
    }
    #endregion

    /// <summary>
    /// Tweened to the bottom whenever a chat line arrives.
    /// </summary>
    public ScrollRect ScrollRect;

    /// <summary>
    /// Seats on the left side; UpdatePage gives them actor slots 0 and 2, while the right side gets
    /// slots 1 and 3.
    /// </summary>
    private readonly Collection<GroupRoomItem> _privateLeftList = new Collection<GroupRoomItem>();
    public Collection<GroupRoomItem> LeftList 
    { 
        get { return _privateLeftList; } 
    }

    private readonly Collection<GroupRoomItem> _privateRightList = new Collection<GroupRoomItem>();
    public Collection<GroupRoomItem> RightList 
    { 
        get { return _privateRightList; } 
    }

    /// <summary>
    /// UpdatePage creates one seat per MaxPlayerCount of the group here, with the slot equal to the
    /// seat index.
    /// </summary>
    private readonly Collection<GroupRoomItem> _privateCenterList = new Collection<GroupRoomItem>();    // 自由飞行模式用的
    public Collection<GroupRoomItem> CenterList 
    { 
        get { return _privateCenterList; } 
    }

    /// <summary>
    /// Set by UpdatePage: "VS" for practice modes, empty for free flight, and "Icon_Handshake" for
    /// any mode outside the free category.
    /// </summary>
    private readonly Property<string> _privateCenterIconProperty = new Property<string>();
    public string CenterIcon 
    { 
        get { return _privateCenterIconProperty.GetValue(); } 
        set { _privateCenterIconProperty.SetValue(value, false); } 
    }

    /// <summary>
    /// Set by the sub-mode handler when the chosen mode is PHOTON_FREE_FLIGHT; UpdateMode reads it
    /// to decide whether to sync game time and terrain.
    /// </summary>
    private readonly BoolProperty _privateIsFreeFightProperty = new BoolProperty();
    public bool IsFreeFight 
    { 
        get { return _privateIsFreeFightProperty.GetValue(); } 
        set { _privateIsFreeFightProperty.SetValue(value, false); } 
    }

    /// <summary>
    /// Recomputed by Update from the time since the last send; OnTapSend refuses to send while it
    /// is false.
    /// </summary>
    private readonly BoolProperty _privateCanSendProperty = new BoolProperty();
    public bool CanSend 
    { 
        get { return _privateCanSendProperty.GetValue(); } 
        set { _privateCanSendProperty.SetValue(value, false); } 
    }

    private readonly Property<string> _privateSendTipProperty = new Property<string>();
    public string SendTip 
    { 
        get { return _privateSendTipProperty.GetValue(); } 
        set { _privateSendTipProperty.SetValue(value, false); } 
    }

    /// <summary>
    /// False only for PHOTON_FREE_FLIGHT, true for every other mode while the group has not
    /// matched.
    /// </summary>
    private readonly BoolProperty _privateIsHorizontalLayoutProperty = new BoolProperty();
    public bool IsHorizontalLayout 
    { 
        get { return _privateIsHorizontalLayoutProperty.GetValue(); } 
        set { _privateIsHorizontalLayoutProperty.SetValue(value, false); } 
    }

    /// <summary>
    /// Chat log builders keyed by group id, so lines from one group are never appended to another
    /// group's log.
    /// </summary>
    private readonly Dictionary<string, StringBuilder> msgBuilder = new Dictionary<string, StringBuilder>();
    /// <summary>
    /// The order here fixes the meaning of MainModeIndex and of the MainModeOption entries.
    /// </summary>
    private readonly List<string> _mainModeNames = new List<string> {"VS", "ACT", "FREE"};
    /// <summary>
    /// Filled once by SetUpModeDict; each list's order fixes the meaning of SubModeIndex for that
    /// main mode.
    /// </summary>
    private readonly Dictionary<string, List<GameMode>> _mainSubModeDict = new Dictionary<string, List<GameMode>>();
    private readonly List<int> _gameTimes = new List<int> { 300, 480, 600 };
    /// <summary>
    /// True while the page is shown after OnBringIn; OnTapQuit clears it so a voluntary leave is
    /// not reported as a kick.
    /// </summary>
    private bool isKickRoom = false;
    /// <summary>
    /// Set when the user leaves the group by quitting or being kicked; the next OnBringIn consumes
    /// it and wipes the chat logs.
    /// </summary>
    private bool isNeedRecordChat = false;
    /// <summary>
    /// The most recent mode that passed the unlock check; used to restore the pickers when a new
    /// choice is refused.
    /// </summary>
    private GameMode _lastSelectMode = GameMode.Invalid;
    /// <summary>
    /// The group's mode as last read from PhotonPlugin.Group in OnBringIn or OnGroupUpdateEvent;
    /// UpdateMode and UpdatePage lay the page out from it.
    /// </summary>
    private GameMode _gameMode;
    /// <summary>
    /// Dictionary.Add throws on a duplicate key, so this must run only once, which OnCreate does
    /// before any handler can read the map.
    /// </summary>
    private void SetUpModeDict()
    {
        _mainSubModeDict.Add("VS", new List<GameMode> { GameMode.PHOTON_VER_2V2, GameMode.PHOTON_VER_4V4 });
        _mainSubModeDict.Add("ACT", new List<GameMode> { GameMode.PHOTON_ACT_BDB, GameMode.PHOTON_ACT_TSC, GameMode.PHOTON_ACT_CFB });
        _mainSubModeDict.Add("FREE", new List<GameMode> { GameMode.PHOTON_FREE_FLIGHT, GameMode.PHOTON_PRACTICE_1V1, GameMode.PHOTON_PRACTICE_2V2 });
    }

    public override void OnCreate()
    {
        Title = LanguageManager.GetValue("GroupRoom");

        SetUpModeDict();
        
        // Chat is subscribed for the page's whole life and removed only in OnDestroy, so lines
        // that arrive while the page is dismissed are still recorded.
        PhotonPlugin.OnChatEvent += OnChatEvent;

        foreach (string modeName in _mainModeNames)
        {
            MainModeOption.Add(new OptionData(LocalizeUtils.GetMainGameModeName(modeName))
            {
                Sprite = UIDataUtils.GetMainModeIcon(modeName)
            });
        }

        // Builds six options for terrain values 0 through 5, so TerrainIndex equals the
        // TerrainName value it shows.
        for (byte i = 0; i <= 5; i++)
        {
            TerrainOption.Add(new OptionData(LocalizeUtils.GetTerrainName((TerrainName) i)));
        }

        for (int i = 0; i < _gameTimes.Count; i++)
        {
            GameTimeOption.Add(new OptionData(TimeFormatter.ConvertToTimeIgnoreHours(_gameTimes[i])));
        }

        // Handles a user's main-mode pick: check the category is open, otherwise warn and revert,
        // then rebuild the sub-mode list and auto-select its first unlocked mode.
        _privateMainModeIndexProperty.OnChange += (forceChange) =>
        {
            if (forceChange == true)
            {
                return;
            }
            if (MainModeIndex >= 0)
            {
                if (SubModeIndex == 0)
                {
                    SubModeIndex = -1;
                }

                // 判断主模式能否进
                string mainModeName = _mainModeNames[MainModeIndex];
                if (mainModeName == "ACT")
                {
                    int matchCode;
                    // Each match code picks its own warning; any other code reverts without a tip.
                    if (GameFuncMgr.HasAnyGroupActModeOpen(out matchCode) == false)
                    {
                        if (matchCode == 1)
                        {
                            TipsMar.Inst.Create("ModeLocked", TipsType.Warning);
                        }
                        else if (matchCode == 2)
                        {
                            TipsMar.Inst.Create("EventClosedChooseModeAgain", TipsType.Warning);
                        }
                        else if (matchCode == 3)
                        {
                            TipsMar.Inst.Create("PvpMatchFailedTip", TipsType.Warning);
                        }
                        // The revert is forced, so this handler returns at once instead of
                        // re-running; the index comes from _lastSelectMode's category, for example
                        // "FREE" (index 2) when the last allowed mode was free flight.
                        _privateMainModeIndexProperty.SetValue(GetAvaliableMainModeIndex(MainModeIndex), true);
                        return;
                    }
                }
                else if (mainModeName == "VS")
                {
                    // Versus modes also need the player's reputation profile to allow battling.
                    if (ProfileMgr.ReputationProfile.CanBattle() == false)
                    {
                        TipsMar.Inst.Create("PvpMatchFailedTip", TipsType.Warning);
                        _privateMainModeIndexProperty.SetValue(GetAvaliableMainModeIndex(MainModeIndex), true);
                        return;
                    }
                }

                mainModeName = _mainModeNames[MainModeIndex];
                List<OptionData> _subModeData = new List<OptionData>();
                for (int i = 0; i < _mainSubModeDict[mainModeName].Count; i++)
                {
                    GameMode mode = _mainSubModeDict[mainModeName][i];
                    _subModeData.Add(new OptionData(LocalizeUtils.GetGameModeName(mode))
                    {
                        Sprite = UIDataUtils.GetGameModeIcon(mode)
                    });
                }
                SubModeOption = _subModeData;
                // Clearing first fires nothing useful because the handler ignores negative
                // indexes; the second assignment applies the first unlocked entry found by
                // scanning from index 0, or stays -1 when none is unlocked.
                SubModeIndex = -1;
                SubModeIndex = GetAvaliableSubModeIndex(-1);
            }
        };

        // Handles a sub-mode pick: refuse locked modes, then record the mode, push it to the group
        // as master, and register this user's planes for it.
        _privateSubModeIndexProperty.OnChange += (forceChange) =>
        {
            if (forceChange == true)
            {
                return;
            }
            if (MainModeIndex >= 0)
            {
                string mainModeName = _mainModeNames[MainModeIndex];
                if (SubModeIndex >= 0)
                {
                    // MainModeIndex must still match the list that SubModeOption was built from,
                    // since the sub index is read against that main mode's list.
                    GameMode mode = _mainSubModeDict[mainModeName][SubModeIndex];

                    int matchCode;
                    if (GameFuncMgr.IsGameModeUnlocked(mode, out matchCode) == false)
                    {
                        if (matchCode == 1)
                        {
                            TipsMar.Inst.Create("ModeLocked", TipsType.Warning);
                        }
                        else if (matchCode == 2)
                        {
                            TipsMar.Inst.Create("EventClosedChooseModeAgain", TipsType.Warning);
                        }
                        else if (matchCode == 3)
                        {
                            TipsMar.Inst.Create("PvpMatchFailedTip", TipsType.Warning);
                        }
                        // A non-negative argument looks up _lastSelectMode in this main mode's
                        // list, giving -1 when the last allowed mode belongs to another main mode;
                        // the forced set keeps this handler from running again.
                        int subModeIndex = GetAvaliableSubModeIndex(SubModeIndex);
                        _privateSubModeIndexProperty.SetValue(subModeIndex, true);
                        return;
                    }

                    // Only modes that passed the unlock check are recorded, so later reverts
                    // always land on an allowed mode.
                    _lastSelectMode = mode;
                    IsFreeFight = mode == GameMode.PHOTON_FREE_FLIGHT;

                    // Only the master changes the group's mode; other members pass straight on to
                    // their plane list.
                    if (PhotonPlugin.IsMasterUser())
                    {
                        PhotonPlugin.ChangeGameMode(mode);
                        if (IsFreeFight)
                        {
                            // These two assignments use the public setters, so their own handlers
                            // run next and push the time and terrain to the group; a configured
                            // time missing from _gameTimes gives -1, which that handler ignores.
                            GameTimeIndex = _gameTimes.IndexOf(CfgDataCollection.GetGameModeTimeCfgData(true).GetGameTime(mode));
                            TerrainIndex = (byte)Utils.GenerateRandomTerrain(mode);
                        }
                    }

                    // Every member, master or not, sends its plane list for the new mode and saves
                    // the mode as its last team choice.
                    List<int> _planes = SelectPlaneManager.GetPlaneList(mode, 0, PlaneCategory.None);
                    PhotonPlugin.ChangePlanes(_planes.ToArray(), mode);
                    ProfileMgr.LocalUserProfile.SetInt("LastSelectTeamMode", (int)mode);
                }
            }
        };

        // Pushes the chosen duration in seconds to the group when master; every member saves it to
        // the profile.
        _privateGameTimeIndexProperty.OnChange += (forceChange) =>
        {
            if (forceChange == true)
            {
                return;
            }
            Debug.Log("GameTime Change : " + GameTimeIndex);
            if (GameTimeIndex >= 0)
            {
                if (PhotonPlugin.IsMasterUser())
                {
                    PhotonPlugin.ChangeGameTime(_gameTimes[GameTimeIndex]);
                }
                ProfileMgr.LocalUserProfile.SetInt("LastSelectGameTime", _gameTimes[GameTimeIndex]);
            }
        };
        
        // Pushes the chosen terrain to the group when master; every member saves the index to the
        // profile.
        _privateTerrainIndexProperty.OnChange += (forceChange) =>
        {
            if (forceChange == true)
            {
                return;
            }
            Debug.Log("Terrain Change : " + TerrainIndex);
            if (TerrainIndex >= 0)
            {
                if (PhotonPlugin.IsMasterUser())
                {
                    PhotonPlugin.ChangeTerrain((TerrainName)(byte)TerrainIndex);
                }
                ProfileMgr.LocalUserProfile.SetInt("LastSelectTerrain", TerrainIndex);
            }
        };
    }

    /// <summary>
    /// Derives the main index from _lastSelectMode's category, checked as free, then PvP, then act;
    /// a mode in no category leaves the name null, and IndexOf returns -1.
    /// </summary>
    private int GetAvaliableMainModeIndex(int first)
    {
        string mainModeName = null;
        if (GameModeHelper.IsFreeMode(_lastSelectMode))
        {
            mainModeName = "FREE";
        }
        else if (GameModeHelper.IsPVPMode(_lastSelectMode))
        {
            mainModeName = "VS";
        }
        else if (GameModeHelper.IsActMode(_lastSelectMode))
        {
            mainModeName = "ACT";
        }

        int index = _mainModeNames.IndexOf(mainModeName);
        return index;
    }

    /// <summary>
    /// With -1, scans forward from index 0, wrapping modulo the list size, until an unlocked mode
    /// is found and records it as the last selection; if no mode in the list is unlocked it
    /// returns -1.
    /// </summary>
    private int GetAvaliableSubModeIndex(int first)
    {
        // MainModeIndex must be non-negative here, or the list lookup throws.
        string mainModeName = _mainModeNames[MainModeIndex];
        int index = 0;
        if (first == -1)
        {
            index = first;
            GameMode mode;
            int matchCode;
            bool unlocked;
            int tries = 0;
            do
            {
                // Trace for ACT with three modes: index goes -1, then 0, 1, 2 modulo 3; if BDB is
                // locked and TSC unlocked, the loop stops at 1, while three locked tries end it
                // with -1.
                index++;
                index = index % _mainSubModeDict[mainModeName].Count;
                mode = _mainSubModeDict[mainModeName][index];
                unlocked = GameFuncMgr.IsGameModeUnlocked(mode, out matchCode);
                tries++;
            } while (unlocked == false && tries < _mainSubModeDict[mainModeName].Count);
            if (unlocked == false)
            {
                return -1;
            }
            _lastSelectMode = _mainSubModeDict[mainModeName][index];
        }
        else
        {
            // Any other argument ignores its value and returns the position of _lastSelectMode in
            // this main mode's list.
            index = _mainSubModeDict[mainModeName].IndexOf(_lastSelectMode);
        }
        return index;
    }
    

    /// <summary>
    /// Appends one coloured line to the current group's log and shows the whole log; the first line
    /// of a group has no leading newline, and {2} puts a non-breaking space after the colon.
    /// </summary>
    private void OnChatEvent(string nickName, string textContent)
    {
        if (msgBuilder.ContainsKey(PhotonPlugin.Group.Id))
        {
            msgBuilder[PhotonPlugin.Group.Id].AppendFormat("\n<color=#5AD6FFFF>{0}</color>:{2}<color=#FFFFFF>{1}</color>", nickName, textContent, "\u00A0");
        }
        else
        {
            msgBuilder.Add(PhotonPlugin.Group.Id, new StringBuilder().AppendFormat("<color=#5AD6FFFF>{0}</color>:{2}<color=#FFFFFF>{1}</color>", nickName, textContent, "\u00A0"));
        }

        Msgs = msgBuilder[PhotonPlugin.Group.Id].ToString();
        // A vertical normalized position of 0 is the bottom of a ScrollRect, so the view slides to
        // the newest line over half a second.
        ScrollRect.DOVerticalNormalizedPos(0, 0.5f);
    }

    public override void OnDestroy()
    {
        base.OnDestroy();
        // Chat was subscribed in OnCreate, so it is removed here rather than in OnDismiss.
        PhotonPlugin.OnChatEvent -= OnChatEvent;
        // A page gone with its scene (the match's battle loads) without being dismissed leaves the group's events too.
        PhotonPlugin.OnGroupUpdateEvent -= OnGroupUpdateEvent;
        PhotonPlugin.OnDisconnectedFromPhotonEvent -= OnDisconnectedFromPhotonEvent;
        PhotonPlugin.OnLeaveGroupEvent -= OnLeaveGroupEvent;
    }


    /// <summary>
    /// Runs each time the page is shown: optionally wipes old chat, loads the group's mode into the
    /// pickers, lays out seats, subscribes to group events and sends this user's loadout.
    /// </summary>
    public override void OnBringIn()
    {
        if (isNeedRecordChat)
        {
            msgBuilder.Clear();
            Msgs = string.Empty;
            // Flips the flag back to false, so the wipe happens once per leave.
            isNeedRecordChat = !isNeedRecordChat;
        }
        // From now on a leave event counts as being kicked, unless OnTapQuit clears this first.
        isKickRoom = true;
        PageHepler.ActiveCamera3D(false);
        // Both fields take the group's mode, so a refused pick before any local choice reverts to
        // the group's mode.
        _lastSelectMode = _gameMode = PhotonPlugin.Group.GameMode;
        // UpdateMode must run before UpdatePage so the pickers and IsFreeFight match _gameMode
        // when the seats are laid out.
        UpdateMode();
        UpdatePage();

        
        PhotonPlugin.OnGroupUpdateEvent += OnGroupUpdateEvent;
        PhotonPlugin.OnDisconnectedFromPhotonEvent += OnDisconnectedFromPhotonEvent;
        PhotonPlugin.OnLeaveGroupEvent += OnLeaveGroupEvent;

        // Sent after the handlers are attached, so the group gets this user's weapons and, when
        // every plane slot is filled, its planes.
        UpdateProperties();
    }

    /// <summary>
    /// Sends the four active weapon ids as a pruned list and also one by one; planes are sent only
    /// when NeedChoosePlane finds no empty slot.
    /// </summary>
    private void UpdateProperties()
    {
        // 武器
        int missileId = ProfileMgr.LocalUserProfile.GetActiveWeapon(WeaponType.Missile);
        int missileId_Gr = ProfileMgr.LocalUserProfile.GetActiveWeapon(WeaponType.MissileGr);
        int cannonId = ProfileMgr.LocalUserProfile.GetActiveWeapon(WeaponType.Cannon);
        int decoyId = ProfileMgr.LocalUserProfile.GetActiveWeapon(WeaponType.Decoy);
        List<int> weapons = new List<int> { missileId, missileId_Gr, cannonId, decoyId };
        PhotonPlugin.ChangeWeapons(ProfileMgr.WeaponProfile.PruneJsonContent(weapons), missileId, cannonId, decoyId, missileId_Gr);

        List<int> _planes;
        if (NeedChoosePlane(out _planes) == false)
        {
            PhotonPlugin.ChangePlanes(_planes.ToArray(), _gameMode);
        }
    }

    /// <summary>
    /// Returns true when any plane id in the list for _gameMode is 0, meaning an unchosen slot;
    /// planeIds is filled in either case.
    /// </summary>
    private bool NeedChoosePlane(out List<int> planeIds)
    {
        bool needChoose = false;
        planeIds = SelectPlaneManager.GetPlaneList(_gameMode, 0, PlaneCategory.None);
        foreach (var id in planeIds)
        {
            if (id == 0)
            {
                needChoose = true;
                break;
            }
        }
        return needChoose;
    }

    private void UpdateMode()
    {
        // The checks run in turn and the last match wins; a mode in no category keeps "VS".
        string mainModeName = "VS";
        if (GameModeHelper.IsPVPMode(_gameMode))
        {
            mainModeName = "VS";
        }
        if (GameModeHelper.IsActMode(_gameMode))
        {
            mainModeName = "ACT";
        }
        if (GameModeHelper.IsFreeMode(_gameMode))
        {
            mainModeName = "FREE";
        }
        // These go through the public setters, the same path a user's pick takes, and a mode
        // missing from the category's list gives SubModeIndex -1.
        MainModeIndex = _mainModeNames.IndexOf(mainModeName);
        SubModeIndex = _mainSubModeDict[mainModeName].IndexOf(_gameMode);
        if(IsFreeFight)
        {
            SetGameTimeAndTerrain();
        }
    }
    
    /// <summary>
    /// Copies the group's game time and terrain into the pickers; a group time not in _gameTimes
    /// falls back to index 0, so 480 selects index 1 but 450 selects 300.
    /// </summary>
    private void SetGameTimeAndTerrain()
    {
        var index = _gameTimes.IndexOf(PhotonPlugin.Group.GameTime);
        GameTimeIndex = index < 0 ? 0 : index;
        TerrainIndex = (byte)PhotonPlugin.Group.TerrainName;

        if (PhotonPlugin.IsMasterUser())
        {
            // The master sends both values in one call so the group gets a consistent pair.
            PhotonPlugin.ChangeGameTimeAndTerrain(_gameTimes[GameTimeIndex], (TerrainName)(byte)TerrainIndex);
        }
    }

    /// <summary>
    /// Returns whether the time or terrain picker may open; only the master may change them.
    /// </summary>
    public bool OnTapTimeOrTerrain()
    {
        if (!PhotonPlugin.IsMasterUser())
        {
            TipsMar.Inst.Create("NoPermissionToChangeMode", TipsType.Warning);
            return false;
        }
        return true;
    }

    /// <summary>
    /// Returns whether the mode picker may open: the master may change modes only while fewer than
    /// two actors are in the group, and a missing group or actor array also counts as alone.
    /// </summary>
    public bool OnTapMode()
    {
        if (PhotonPlugin.IsMasterUser())
        {
            if (PhotonPlugin.Group != null && PhotonPlugin.Group.ActorsProperties != null && 
                PhotonPlugin.Group.ActorsProperties.Length >= 2)
            {
                TipsMar.Inst.Create("CanNotChangeWhenHaveOtherPlayer", TipsType.Warning);
                return false;
            }
            return true;
        }
        else
        {
            TipsMar.Inst.Create("NoPermissionToChangeMode", TipsType.Warning);
            return false;
        }
    }

    /// <summary>
    /// Members other than the master mirror the master's mode into their pickers; the master's
    /// pickers already hold it, and every member redraws the seats.
    /// </summary>
    private void OnGroupUpdateEvent()
    {
        _gameMode = PhotonPlugin.Group.GameMode;
        if (!PhotonPlugin.IsMasterUser())
        {
            UpdateMode();
        }

        UpdatePage();
    }

    /// <summary>
    /// Losing the connection shows a dialog whose only button returns to the main page.
    /// </summary>
    private void OnDisconnectedFromPhotonEvent()
    {
        ConfirmPage.Show("ConnectFailed", "ConnectFailedMsg", "Back", () => 
        { 
            PageMgr.ShowBasePage("MainPage");
        }, false, false);
    }

    /// <summary>
    /// Returns to the main page; while isKickRoom is still set the leave was not the user's own
    /// quit, so the kicked tip is shown and the chat is marked for wiping.
    /// </summary>
    private void OnLeaveGroupEvent()
    {
        PageMgr.ShowBasePage("MainPage");
        if (isKickRoom)
        {
            TipsMar.Inst.Create("RoomOwnerKickedYou", TipsType.Warning);
            isNeedRecordChat = true;
        }
    }

    private void UpdatePage()
    {
        if(PhotonPlugin.Group != null)
        {
            // Once the group has matched, the layout is left as it is.
            if (PhotonPlugin.Group.MatchSuccess)
            {
                return;
            }

            if (_gameMode == GameMode.PHOTON_FREE_FLIGHT)
            {
                IsHorizontalLayout = false;
            }
            else
            {
                IsHorizontalLayout = true;
            }

            if (GameModeHelper.IsFreeMode(_gameMode))
            {
                if (GameModeHelper.IsPracticeMode(_gameMode))
                {
                    CenterIcon = "VS";
                }
                else
                {
                    CenterIcon = string.Empty;
                }
            }
            else
            {
                CenterIcon = "Icon_Handshake";
            }

            // One seat per side: the left seat takes slot 0 and the right slot 1, a second seat
            // already in a list is hidden, and the right seat cannot be edited in 1v1 practice.
            if (_gameMode == GameMode.PHOTON_VER_2V2 || _gameMode == GameMode.PHOTON_PRACTICE_1V1)
            {
                GroupRoomItem firstCharacterInList = UIBindingHelper.GetItem<GroupRoomItem>(0, LeftList);
                firstCharacterInList.Init(0, true);
                if (LeftList.Count == 2)
                {
                    LeftList.GetItem(1).Visible = false;
                }

                bool canModify = _gameMode == GameMode.PHOTON_PRACTICE_1V1 ? false : true;
                GroupRoomItem firstCharacterInRightList = UIBindingHelper.GetItem<GroupRoomItem>(0, RightList);
                firstCharacterInRightList.Init(1, canModify);
                if (RightList.Count == 2)
                {
                    RightList.GetItem(1).Visible = false;
                }
            }
            
            // Two seats per side, with left slots 0 and 2 and right slots 1 and 3; the right seats
            // cannot be edited in 2v2 practice.
            if (_gameMode == GameMode.PHOTON_VER_4V4 || _gameMode == GameMode.PHOTON_ACT_BDB ||
                _gameMode == GameMode.PHOTON_ACT_CFB || _gameMode == GameMode.PHOTON_ACT_TSC ||
                _gameMode == GameMode.PHOTON_PRACTICE_2V2)
            {
                GroupRoomItem firstCharacterInLeftList = UIBindingHelper.GetItem<GroupRoomItem>(0, LeftList);
                GroupRoomItem secondCharacterInLeftList = UIBindingHelper.GetItem<GroupRoomItem>(1, LeftList);
                firstCharacterInLeftList.Init(0, true);
                secondCharacterInLeftList.Init(2, true);

                bool canModify = _gameMode == GameMode.PHOTON_PRACTICE_2V2 ? false : true;
                GroupRoomItem firstCharacterInRightList = UIBindingHelper.GetItem<GroupRoomItem>(0, RightList);
                GroupRoomItem secondCharacterInRightList = UIBindingHelper.GetItem<GroupRoomItem>(1, RightList);
                firstCharacterInRightList.Init(1, canModify);
                secondCharacterInRightList.Init(3, canModify);
            }

            if (_gameMode == GameMode.PHOTON_FREE_FLIGHT)
            {
                for (int i = 0; i < PhotonPlugin.Group.MaxPlayerCount; i++)
                {
                    UIBindingHelper.GetItem<GroupRoomItem>(i, CenterList).Init(i, true);
                }
            }

            // Practice modes are free modes but still use the facing layout; only free flight
            // falls through to the grid.
            if (GameModeHelper.IsPVPMode(_gameMode) || GameModeHelper.IsActMode(_gameMode) || GameModeHelper.IsPracticeMode(_gameMode))
            {
                UpdateHorizontalMode();
            }
            else
            {
                UpdateGridLayoutMode();
            }
        }
    }

    // Two sides face each other: the free-flight seats of the centre grid are hidden.
    private void UpdateHorizontalMode()
    {
        for (int i = 0; i < CenterList.Count; i++)
        {
            CenterList.GetItem(i).Visible = false;
        }
    }

    // Free flight seats everyone in the centre grid: the seats of both sides are hidden.
    private void UpdateGridLayoutMode()
    {
        for (int i = 0; i < LeftList.Count; i++)
        {
            LeftList.GetItem(i).Visible = false;
        }
        for (int i = 0; i < RightList.Count; i++)
        {
            RightList.GetItem(i).Visible = false;
        }
    }

    /// <summary>
    /// Undoes OnBringIn: turns the 3D camera back on and drops the group event handlers, while the
    /// chat handler stays until OnDestroy.
    /// </summary>
    public override void OnDismiss()
    {
        PageHepler.ActiveCamera3D(true);
        PhotonPlugin.OnGroupUpdateEvent -= OnGroupUpdateEvent;
        PhotonPlugin.OnDisconnectedFromPhotonEvent -= OnDisconnectedFromPhotonEvent;
        PhotonPlugin.OnLeaveGroupEvent -= OnLeaveGroupEvent;
    }

    /// <summary>
    /// Marks this user as not ready and returns to the main page only if that request reports
    /// success; the continuation runs on the captured UI synchronization context.
    /// </summary>
    public void OnTapReturn()
    {
        PhotonClient.ChangeOpinionAsync(false).ContinueWith((t) =>
        {
            if(t.Result)
            {
                PageMgr.ShowBasePage("MainPage");
            }
        }, TaskScheduler.FromCurrentSynchronizationContext());
    }

    /// <summary>
    /// The master's tip says the group is dismissed when it is alone and that it quit otherwise;
    /// the main page is shown after a successful leave, or at once when there is no group.
    /// </summary>
    public void OnTapQuit()
    {
        if (PhotonPlugin.Group != null)
        {
            if (PhotonPlugin.IsMasterUser())
            {
                if (PhotonPlugin.Group.PlayerCount == 1)
                {
                    TipsMar.Inst.Create("GroupDismissed", TipsType.Common);
                }
                else
                {
                    TipsMar.Inst.Create("YouQuitGroup", TipsType.Common);
                }
            }
            PhotonClient.LeaveGroupAsync().ContinueWith((t) =>
            {
                if (t.Result)
                {
                    PageMgr.ShowBasePage("MainPage");
                }
            }, TaskScheduler.FromCurrentSynchronizationContext());
        }
        else
        {
            PageMgr.ShowBasePage("MainPage");
        }

        // Set right after the leave request starts, so OnLeaveGroupEvent, when it runs after this,
        // shows no kicked tip while the chat is still marked for wiping.
        isKickRoom = false;
        isNeedRecordChat = true;
    }

    /// <summary>
    /// Every member must choose all planes first; the master then starts the game and any other
    /// member toggles ready.
    /// </summary>
    public void OnTapRightButton()
    {
        List<int> _planes;
        if (NeedChoosePlane(out _planes))
        {
            TipsMar.Inst.Create("ChoosePlaneFirst", TipsType.Warning);
            return;
        }
        
        if (PhotonPlugin.Group == null)
        {
            return;
        }

        var mode = PhotonPlugin.Group.GameMode;

        if (PhotonPlugin.IsMasterUser())
        {
            // Free modes start at once, but practice needs a full group; for other modes an act
            // mode must be inside its open time before matchmaking starts.
            if (PhotonPlugin.Group.AllReady())
            {
                if (GameModeHelper.IsFreeMode(mode))
                {
                    if (GameModeHelper.IsPracticeMode(mode) && 
                        PhotonPlugin.Group.PlayerCount < GameModeHelper.GetGroupMaxPlayerCount(mode))
                    {
                        TipsMar.Inst.Create("GroupIsNotFull", TipsType.Warning);
                        return;
                    }
                    PhotonPlugin.StartDirectly();
                }
                else
                {
                    if (GameModeHelper.IsActMode(mode) && CfgDataCollection.GetACTModeOpenTimeCfgData(true).IsModeOpen(mode) == false)
                    {
                        TipsMar.Inst.Create("EventClosedChooseModeAgain", TipsType.Warning);
                        return;
                    }
                    PhotonClient.StartMatchAsync();
                }
            }
            else
            {
                TipsMar.Inst.Create("NotAllReady", TipsType.Warning);
            }
        }
        else
        {
            if (PhotonPlugin.Group.IsReady(Identifys.UserId))
            {
                PhotonClient.ChangeOpinionAsync(false);
            }
            else
            {
                PhotonClient.ChangeOpinionAsync(true);
            }
        }
    }
    
    /// <summary>
    /// While a group exists, refreshes the right-button label by role and ready state, shows or
    /// hides the matching pop page, and updates the chat cooldown.
    /// </summary>
    private void Update()
    {
        if (PhotonPlugin.Group != null)
        {
            if (PhotonPlugin.IsMasterUser())
            {
                RightButtonText = LanguageManager.GetValue("Start");
            }
            else
            {
                if (PhotonPlugin.Group.IsReady(Identifys.UserId))
                {
                    RightButtonText = LanguageManager.GetValue("UnReady");
                }
                else
                {
                    RightButtonText = LanguageManager.GetValue("Ready");
                }
            }

            if (PhotonPlugin.Group.IsMatching || PhotonPlugin.Group.MatchSuccess)
            {
                // The matching pop page is shown only for modes that go through matchmaking, and
                // only if it is not already active.
                if (!GameModeHelper.IsFreeMode(PhotonPlugin.Group.GameMode) && 
                    !GameModeHelper.IsPracticeMode(PhotonPlugin.Group.GameMode) &&
                    !PageMgr.IsPageActice("PopPage_MatchingPage"))
                {
                    PageMgr.ShowPopPage("PopPage_MatchingPage", PageParam.Hash("AutoStart", false));
                }
            }
            else
            {
                if (PageMgr.IsPageActice("PopPage_MatchingPage"))
                {
                    PageMgr.Hide("PopPage_MatchingPage");
                }
            }

            // With a 2-second interval and a send at 10.0, at 10.7 the gap is 0.7, so Ceil(1.3) =
            // 2 is shown and sending is blocked until 12.0.
            float time = Time.realtimeSinceStartup - _lastSendTime;
            if (time < _chatInterval)
            {
                SendTip = TimeFormatter.FormatTime(Mathf.Ceil(_chatInterval - time), TimeFormatter.TimeUnitType.t3);
                CanSend = false;
            }
            else
            {
                SendTip = LanguageManager.GetValue("Send");
                CanSend = true;
            }
        }
        
        
    }

    /// <summary>
    /// Maximum length passed to InputFilter.Filter for outgoing chat.
    /// </summary>
    private readonly int chatWordLimit = 120;
    public void OnTapSend()
    {
        if (!string.IsNullOrEmpty(Message))
        {
            if (CanSend)
            {
                // The text is filtered and cut to chatWordLimit before it goes to the group.
                PhotonPlugin.ChatInGroup(InputFilter.Filter(Message, chatWordLimit));
                Message = string.Empty;
                // Starts the cooldown that Update counts down; the tip shows the full interval at
                // once instead of waiting for the next refresh.
                _lastSendTime = Time.realtimeSinceStartup;
                SendTip = TimeFormatter.FormatTime(_chatInterval, TimeFormatter.TimeUnitType.t3);
            }
            else
            {
                TipsMar.Inst.Create("messageTooOften");
            }
        }
        else
        {
            TipsMar.Inst.Create("MessageIsNull");
        }
    }

    private int _chatInterval = 2; // 聊天间隔最少2s
    /// <summary>
    /// Zero until the first send, so the cooldown blocks only during the first interval after
    /// startup.
    /// </summary>
    private float _lastSendTime;
}

}
