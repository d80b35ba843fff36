/*
 * Shows the detail scoreboard for a PvP, scuffle or duel match, using bindable properties for the
 * title, mode flags and result banner, and two collections for friendly and enemy rows. Awake
 * builds the starting rows for the current mode and subscribes to scuffle and duel score messages.
 * Each time the page is brought in, it either broadcasts a refresh request (scuffle, duel) or
 * rereads players from PvpController (1V1, 2V2). A static instance lets other code close the page
 * through DismissIfActive.
 */
using EZData;
using LitJson;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// Each bindable value below pairs a readonly Property or Collection field with an accessor that
/// reads and writes through GetValue and SetValue.
/// </summary>
public class PvpResultDetailPage : MonoBehaviourContext
{
    private readonly Property<string> _privateTitleProperty = new Property<string>();
    public Property<string> TitleProperty
    {
        get
        {
            return this._privateTitleProperty;
        }
    }
    public string Title
    {
        get
        {
            return this.TitleProperty.GetValue();
        }
        set
        {
            this.TitleProperty.SetValue(value);
        }
    }
    /// <summary>
    /// Holds friendly rows in 1V1 and 2V2, every ranked row in scuffle, and the local player's row
    /// in duel.
    /// </summary>
    private readonly Collection<PvpDetailItem> _privateInfoList = new Collection<PvpDetailItem>(false);
    public Collection<PvpDetailItem> InfoList
    {
        get
        {
            return this._privateInfoList;
        }
    }

    /// <summary>
    /// Holds enemy rows in 1V1 and 2V2; in duel it holds the single opponent row, created on the
    /// first duel refresh.
    /// </summary>
    private readonly Collection<PvpDetailItem> _privateInfoListEnemy = new Collection<PvpDetailItem>(false);
    public Collection<PvpDetailItem> InfoListEnemy
    {
        get
        {
            return this._privateInfoListEnemy;
        }
    }


    /// <summary>
    /// The three mode flags are set together, so exactly one is true after InitPlayerInfoItems
    /// whenever one of its branches runs; none is set when no branch matches.
    /// </summary>
    private readonly Property<bool> _privateIs1V1Property = new Property<bool>();
    public Property<bool> Is1V1Property
    {
        get
        {
            return this._privateIs1V1Property;
        }
    }
    public bool Is1V1
    {
        get
        {
            return this.Is1V1Property.GetValue();
        }
        set
        {
            this.Is1V1Property.SetValue(value);
        }
    }
    private readonly Property<bool> _privateIs2V2Property = new Property<bool>();
    public Property<bool> Is2V2Property
    {
        get
        {
            return this._privateIs2V2Property;
        }
    }
    public bool Is2V2
    {
        get
        {
            return this.Is2V2Property.GetValue();
        }
        set
        {
            this.Is2V2Property.SetValue(value);
        }
    }
    private readonly Property<bool> _privateIsScuffleProperty = new Property<bool>();
    public Property<bool> IsScuffleProperty
    {
        get
        {
            return this._privateIsScuffleProperty;
        }
    }
    public bool IsScuffle
    {
        get
        {
            return this.IsScuffleProperty.GetValue();
        }
        set
        {
            this.IsScuffleProperty.SetValue(value);
        }
    }

    /// <summary>
    /// Resized in RefreshScuffleScore to fit the number of scuffle rows.
    /// </summary>
    public UIWidget scuffleBoxBack;

    private readonly Property<bool> _privateShowTapTextProperty = new Property<bool>();
    public Property<bool> ShowTapTextProperty
    {
        get
        {
            return this._privateShowTapTextProperty;
        }
    }
    public bool ShowTapText
    {
        get
        {
            return this.ShowTapTextProperty.GetValue();
        }
        set
        {
            this.ShowTapTextProperty.SetValue(value);
        }
    }


    /// <summary>
    /// Must carry a UIPlayTween component, because PlayResultTitle plays it.
    /// </summary>
    public UILabel resultLabel;
    private readonly Property<bool> _privateVisableResultTitleProperty = new Property<bool>();
    public Property<bool> VisableResultTitleProperty
    {
        get
        {
            return this._privateVisableResultTitleProperty;
        }
    }
    public bool VisableResultTitle
    {
        get
        {
            return this.VisableResultTitleProperty.GetValue();
        }
        set
        {
            this.VisableResultTitleProperty.SetValue(value);
        }
    }
    private readonly Property<Color> _privateResultTitleColorProperty = new Property<Color>();
    public Property<Color> ResultTitleColorProperty
    {
        get
        {
            return this._privateResultTitleColorProperty;
        }
    }
    public Color ResultTitleColor
    {
        get
        {
            return this.ResultTitleColorProperty.GetValue();
        }
        set
        {
            this.ResultTitleColorProperty.SetValue(value);
        }
    }
    private readonly Property<string> _privateResultTitleTextProperty = new Property<string>();
    public Property<string> ResultTitleTextProperty
    {
        get
        {
            return this._privateResultTitleTextProperty;
        }
    }
    public string ResultTitleText
    {
        get
        {
            return this.ResultTitleTextProperty.GetValue();
        }
        set
        {
            this.ResultTitleTextProperty.SetValue(value);
        }
    }
    /// <summary>
    /// Set in Awake and cleared in OnDestroy; DismissIfActive reaches the page through it.
    /// </summary>
    static PvpResultDetailPage _inst;
    public static PvpResultDetailPage inst
    {
        get
        {
            return _inst;
        }
    }   
    /// <summary>
    /// Row tint for players PhotonDataMgr reports as disconnected; other rows use full white.
    /// </summary>
    Color grayColor = new Color(1.0f, 1.0f, 1.0f, 0.5f);
    Color whiteColor = new Color(1.0f, 1.0f, 1.0f, 1.0f);

    /// <summary>
    /// Row background sprite names, chosen by whether the row is on the local player's side.
    /// </summary>
    string sprite_friend = "VS_score_blue";
    string sprite_enemy = "VS_score_orange";
    /// <summary>
    /// True only between OnEnable and OnDisable, so DismissIfActive leaves a disabled page alone.
    /// </summary>
    bool isActive;
    
    /// <summary>
    /// Rows are built here once, and later refreshes only update or append rows, so the mode read
    /// at Awake decides which collections get populated.
    /// </summary>
    void Awake()
    {
        Messenger<List<ScufflePlaneRecord>>.AddListener("RefreshScuffleScore", RefreshScuffleScore);
        Messenger<DuelScoreData, string>.AddListener("RefreshDuelScore", RefreshDuelScore);
        InitPlayerInfoItems();

        _inst = this;    
    }
    void OnDestroy()
    {
        // Removes the two listeners Awake added and clears the static instance so DismissIfActive
        // no longer reaches this page.
        Messenger<List<ScufflePlaneRecord>>.RemoveListener("RefreshScuffleScore", RefreshScuffleScore);
        Messenger<DuelScoreData, string>.RemoveListener("RefreshDuelScore", RefreshDuelScore);
        _inst = null;
    }

    void OnEnable()
    {
        isActive = true;
    }

    void OnDisable()
    {
        isActive = false;
    }

    /// <summary>
    /// Closes the page by the same path as a tap, but only when an instance exists and is enabled;
    /// otherwise nothing happens.
    /// </summary>
    public static void DismissIfActive()
    {
        if (_inst != null
            && _inst.isActive)
        {
            _inst.OnTapClose();
        }
    }
    void InitPlayerInfoItems()
    {
        // This branch needs both the PvP flag and a live PvpController. Without the controller, a
        // 1V1 or 2V2 mode matches none of the checks below and the lists stay empty.
        if (MonoSingleton<BeforeGameInfo>.inst.PvpMode && PvpController.Exist)
        {
            // Any PvP mode other than PHOTON_VER_1V1 is shown as 2V2.
            Is1V1 = (MonoSingleton<BeforeGameInfo>.inst.GameMode == GameModes.PHOTON_VER_1V1);
            Is2V2 = !Is1V1;
            IsScuffle = false;
            var Players = PvpController.Inst.GetAllBattlePlayer();

            var enemyDead = 0;
            var friendDead = 0;
            foreach (var one in Players)
            {
                var item = new PvpDetailItem()
                {
                    UserID = one.id,
                    Name = one.alias,
                    Score = 0,
                    Dead = one.deadNum,
                    StateColor = whiteColor,
                };
                // Keeps the player record on the row; RefreshPvpScore later matches rows to
                // players by UserID.
                item.bindInfoPack = one;
                var local = MonoSingleton<GameInfo>.inst;
                // A row goes to the friendly list when the player's camp equals the local GameInfo
                // camp, and to the enemy list otherwise.
                if (one.camp == local.camp)
                {
                    friendDead += one.deadNum;
                    item.BackSprite = sprite_friend;
                    InfoList.Add(item);
                }
                else
                {
                    enemyDead += one.deadNum;
                    item.BackSprite = sprite_enemy;
                    InfoListEnemy.Add(item);
                }
            }
            // The title puts enemy deaths first, then friendly deaths: with enemies dead 3 times
            // and friends once, it reads 3:1.
            Title = enemyDead + ":" + friendDead;
        }
        else if (MonoSingleton<BeforeGameInfo>.inst.GameMode == GameModes.SCUFFLE)
        {
            // Scuffle starts with no rows; RefreshScuffleScore appends them.
            Title = MonoSingleton<LanguageManager>.inst.GetValue("Detail");
            Is1V1 = false;
            Is2V2 = false;
            IsScuffle = true;
        }
        else if (MonoSingleton<BeforeGameInfo>.inst.GameMode == GameModes.DUEL)
        {
            Is1V1 = true;
            Is2V2 = false;
            IsScuffle = false;
            Title = "0:0";
            // Duel starts with one blank local row and a 0:0 title, because RefreshDuelScore reads
            // InfoList item 0 without checking the count.
            var item = new PvpDetailItem()
            {
                UserID = string.Empty,
                Name = string.Empty,
                Score = 0,
                Dead = 0,
                StateColor = whiteColor,
            };
            InfoList.Add(item);
        }
    }

    /// <summary>
    /// Grows InfoList to the number of records but never removes rows, so when a later list is
    /// shorter, the extra old rows keep their previous values.
    /// </summary>
    void RefreshScuffleScore(List<ScufflePlaneRecord> datas)
    {
        int curCount = InfoList.Count;
        // Box height is 100 plus 50 per record, so 4 records give 300.
        int allHeight = 100;
        if (curCount < datas.Count)
        {
            for (int j = 0; j < datas.Count - curCount; ++j)
            {
                var newItem = new PvpDetailItem();
                InfoList.Add(newItem);
            }
        }

        for (int i = 0; i < datas.Count; ++i)
        {
            var item = InfoList.GetItem(i);
            var newData = datas[i]; 
            // The local player's alias is shown as is; every other alias goes through
            // LocalizeUtils.GetEnemyPlaneName.
            if (newData.Alais == UserProfile.inst.UserAlias)
            {
                item.Name = newData.Alais;
            }
            else
            {
                item.Name = LocalizeUtils.GetEnemyPlaneName(newData.Alais);
            }           
            item.Dead = newData.Deaths;
            item.Score = newData.Kills;
            item.StateColor = Color.white;
            // Only the record whose Id equals the local profile id, as a string, gets the friendly
            // sprite.
            if (newData.Id == UserProfile.inst.id.ToString())
            {
                item.BackSprite = sprite_friend;
            }
            else
            {
                item.BackSprite = sprite_enemy;
            }
            allHeight += 50;
        }
        scuffleBoxBack.height = allHeight;
    }

    /// <summary>
    /// Reuses row 0 for the local player and creates the single enemy row on the first call, then
    /// writes both sides' kills and deaths.
    /// </summary>
    void RefreshDuelScore(DuelScoreData scoreData,string playerName)
    {
        var item = InfoList.GetItem(0);
        item.Name = playerName;
        item.Score = scoreData.kills;
        item.Dead = scoreData.killedTimes;
        item.BackSprite = sprite_friend;
        item.StateColor = Color.white;

        PvpDetailItem enemyItem = null;
        if (InfoListEnemy.Count == 0)
        {
            enemyItem = new PvpDetailItem();
            InfoListEnemy.Add(enemyItem);
        }
        else
        {
            enemyItem = InfoListEnemy.GetItem(0);
        }
        
        enemyItem.Name = Dravinix.LocalizeUtils.GetEnemyPlaneName(scoreData.enemyPlane);
        enemyItem.Score = scoreData.enemyKills;
        enemyItem.Dead = scoreData.enemyKilledTimes;
        enemyItem.BackSprite = sprite_enemy;
        enemyItem.StateColor = Color.white;

        // Uses the same death-based order as the PvP title: enemyKilledTimes 2 and killedTimes 1
        // give 2:1.
        Title = scoreData.enemyKilledTimes + ":" + scoreData.killedTimes;
    }

    /// <summary>
    /// Updates existing rows in place from PvpController's current players. Players without a row
    /// are ignored, and the death totals count only players matched to a row.
    /// </summary>
    void RefreshPvpScore()
    {
        if (MonoSingleton<BeforeGameInfo>.inst.PvpMode && PvpController.Exist)
        {
            var Players = PvpController.Inst.GetAllBattlePlayer();

            var enemyDead = 0;
            var friendDead = 0;

            // The index runs over friendly rows first, then enemy rows, and each row is compared
            // against every player.
            for (int i = 0; i < InfoList.Count + InfoListEnemy.Count; ++i)
            {
                foreach (var one in Players)
                {
                    PvpDetailItem item = null;
                    if (i < InfoList.Count)
                    { 
                        item = InfoList.GetItem(i);
                    }
                    else
                    {
                        item = InfoListEnemy.GetItem(i - InfoList.Count);
                    }

                    if (item != null && item.UserID == one.id)
                    {
                        item.Score = one.killNum;
                        item.Dead = one.deadNum;
                        var local = MonoSingleton<GameInfo>.inst;
                        if (one.camp == local.camp)
                        {
                            friendDead += one.deadNum;
                            item.BackSprite = sprite_friend;
                        }
                        else
                        {
                            enemyDead += one.deadNum;
                            item.BackSprite = sprite_enemy;
                        }
                        if (MonoBehaviourSingleton<PhotonDataMgr>.inst.IsDisconnectedPlayer(one.id))
                        {
                            item.StateColor = grayColor;
                        }
                        else
                        {
                            item.StateColor = Color.white;
                        }
                    }
                }
            }
            Title = enemyDead + ":" + friendDead;
        }
    }

    public void OnTapClose()
    {
        MonoSingleton<PageController>.inst.ClickFirstMask();
    }

    /// <summary>
    /// Scuffle and duel only broadcast a request here, so their rows change only if a
    /// RefreshScuffleScore or RefreshDuelScore message later reaches the Awake listeners. The 1V1
    /// and 2V2 modes refresh immediately.
    /// </summary>
    public void OnBringInPvpResultDetailPage(bool isBlook)
    {
        if (MonoSingleton<BeforeGameInfo>.inst.GameMode == GameModes.SCUFFLE)
        {
            Messenger.Broadcast("RequestRefreshScuffleScore");
        }
        else if (MonoSingleton<BeforeGameInfo>.inst.GameMode == GameModes.DUEL)
        {
            Messenger.Broadcast("RequestRefreshDuelScore");
        }
        else if (MonoSingleton<BeforeGameInfo>.inst.GameMode == GameModes.PHOTON_VER_1V1
            || MonoSingleton<BeforeGameInfo>.inst.GameMode == GameModes.PHOTON_VER_2V2)
        {
            RefreshPvpScore();
        }

        // Tap hint visibility follows isBlook on every call.
        if (isBlook)
        {
            ShowTapText = true;
        }
        else
        {
            ShowTapText = false;
        }
    }

    public void PlayResultTitle(string text,Color color)
    {
        VisableResultTitle = true;
        ResultTitleColor = color;
        ResultTitleText = text;
        resultLabel.GetComponent<UIPlayTween>().Play(true);
    }
}
