/*
 * Drives the in-battle score page, choosing a layout from the current game mode and filling
 * FightScoreItem rows for it. Awake registers the static instance, subscribes to the scuffle and
 * duel score messages and builds the initial rows. PvP uses a left list for the local camp and a
 * right list for the other, while scuffle and duel use the centre list. On each bring-in, Refresh
 * either broadcasts a request whose answer comes back through the subscribed handlers, or reads
 * PvP counts directly from PvpController. OnDestroy removes both listeners and clears the
 * instance.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Collections;
using EZData;

public class FightScorePage : BasePage
{
    /// <summary>
    /// Set in Awake and cleared in OnDestroy, so Inst is null before the page wakes and after it is
    /// destroyed. If two pages wake, the later one wins.
    /// </summary>
    private static FightScorePage _inst;

    [SerializeField]
    private UIPlayTween resultTitleTween;
    
    /// <summary>
    /// Row backgrounds: blueColor marks the local player's side or row, and redColor marks the
    /// opposing ones.
    /// </summary>
    public Color blueColor = Color.white;
    
    public Color redColor = Color.red;

    private readonly Property<string> _privateResultTitleProperty = new Property<string>();

    private readonly Property<Color> _privateResultTitleColorProperty = new Property<Color>();

    private readonly Property<bool> _privateShowTapTextProperty = new Property<bool>();

    /// <summary>
    /// Rows are added by InitFightScoreItems and RefreshScuffleScore and never removed by this
    /// class; later refreshes rewrite them in place.
    /// </summary>
    private readonly Collection<FightScoreItem> _privateLeftItemList = new Collection<FightScoreItem>(false);

    private readonly Collection<FightScoreItem> _privateRightItemList = new Collection<FightScoreItem>(false);

    private readonly Collection<FightScoreItem> _privateCenterItemList = new Collection<FightScoreItem>(false);

    /// <summary>
    /// IsSingleList1 selects the centre-list layout for scuffle and duel, and IsDoubleList1 the
    /// two-column PvP layout. InitFightScoreItems sets at most one of them to true.
    /// </summary>
    private readonly Property<bool> _privateIsSingleList1Property = new Property<bool>();

    private readonly Property<bool> _privateIsDoubleList1Property = new Property<bool>();
    
    public Property<string> ResultTitleProperty
    {
        get { return _privateResultTitleProperty; }
    }

    public string ResultTitle
    {
        get
        {
            return this.ResultTitleProperty.GetValue();
        }
        set
        {
            this.ResultTitleProperty.SetValue(value);
        }
    }

    public Property<Color> ResultTitleColorProperty
    {
        get { return _privateResultTitleColorProperty; }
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

    public Property<bool> ShowTapTextProperty
    {
        get { return _privateShowTapTextProperty; }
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

    public Collection<FightScoreItem> LeftItemList
    {
        get { return _privateLeftItemList; }
    }
    
    public Collection<FightScoreItem> RightItemList
    {
        get { return _privateRightItemList; }
    }

    public Collection<FightScoreItem> CenterItemList
    {
        get { return _privateCenterItemList; }
    }

    public Property<bool> IsSingleList1Property
    {
        get { return _privateIsSingleList1Property; }
    }

    public bool IsSingleList1
    {
        get
        {
            return this.IsSingleList1Property.GetValue();
        }
        set
        {
            this.IsSingleList1Property.SetValue(value);
        }
    }
    
    public Property<bool> IsDoubleList1Property
    {
        get { return _privateIsDoubleList1Property; }
    }

    public bool IsDoubleList1
    {
        get
        {
            return this.IsDoubleList1Property.GetValue();
        }
        set
        {
            this.IsDoubleList1Property.SetValue(value);
        }
    }

    public static FightScorePage Inst
    {
        get
        {
            return _inst;
        }
    }

    void Awake()
    {
        _inst = this;
        // These listeners receive the answers to the Request broadcasts sent from Refresh.
        // OnDestroy removes them with the same names and delegates.
        Messenger<List<ScufflePlaneRecord>>.AddListener("RefreshScuffleScore", RefreshScuffleScore);
        Messenger<DuelScoreData, string>.AddListener("RefreshDuelScore", RefreshDuelScore);
        
        // Rows are built once here, from the mode known at wake time. Later bring-ins only update
        // them, so a different mode needs a new page instance.
        InitFightScoreItems();
    }

    void OnDestroy()
    {
        Messenger<List<ScufflePlaneRecord>>.RemoveListener("RefreshScuffleScore", RefreshScuffleScore);
        Messenger<DuelScoreData, string>.RemoveListener("RefreshDuelScore", RefreshDuelScore);
        _inst = null;
    }

    public override void OnCreate(Hashtable param)
    {
    }
    
    public override void OnBringIn(Hashtable param)
    {
        base.OnBringIn(param);
        bool isBlock = false;
        // param must not be null, because ContainsKey is called on it. A "block" entry must hold a
        // bool or the cast throws; a missing entry means false.
        if (param.ContainsKey("block"))
        {
            isBlock = (bool)param["block"];
        }
        
        Refresh(isBlock);
    }
        
    /// <summary>
    /// Scuffle and duel scores are only requested here, and their rows change later when the
    /// matching message reaches RefreshScuffleScore or RefreshDuelScore. PvP counts are read
    /// synchronously. Other modes change only the tap-text flag.
    /// </summary>
    void Refresh(bool isBlock)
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

        ShowTapText = isBlock;
    }
    
    public void SetResultTitle(string text, Color color)
    {
        ResultTitle = text;
        ResultTitleColor = color;
        resultTitleTween.Play(true);
    }
    
    void InitFightScoreItems()
    {
        // PvP needs both the mode flag and a live PvpController. If either check fails, the
        // scuffle and duel branches are tried instead.
        if (MonoSingleton<BeforeGameInfo>.inst.PvpMode && PvpController.Exist)
        {
            IsDoubleList1 = true;
            List<PlayerInfo> allPlayers = PvpController.Inst.GetAllBattlePlayer();
            int killCnt = 0;
            int deadCnt = 0;
            foreach (var playerInfo in allPlayers)
            {
                FightScoreItem scoreItem = new FightScoreItem
                {
                    TeamName = playerInfo.teamName,
                    TeamAvatar = playerInfo.teamAvatar,
                    HasTeam = !string.IsNullOrEmpty(playerInfo.teamName),
                    Level = playerInfo.level,
                    UserID = playerInfo.id,
                    Name = playerInfo.alias,
                    KillCnt = 0,
                    KillPlaneCnt = 0,
                    KillShipCnt = 0,
                };
                // Players in the local GameInfo camp go to the left list and all others to the
                // right, so with two camps each side shows one team.
                if (playerInfo.camp == MonoBehaviourSingleton<GameInfo>.inst.camp)
                {
                    deadCnt += playerInfo.deadNum;
                    LeftItemList.Add(scoreItem);
                }
                else
                {
                    killCnt += playerInfo.deadNum;
                    RightItemList.Add(scoreItem);
                }
            }
        }
        else if (MonoSingleton<BeforeGameInfo>.inst.GameMode == GameModes.SCUFFLE)
        {
            IsSingleList1 = true;
        }
        else if (MonoSingleton<BeforeGameInfo>.inst.GameMode == GameModes.DUEL)
        {
            IsSingleList1 = true;
            // Duel uses exactly two placeholder rows: index 0 for the local player and index 1 for
            // the enemy. RefreshDuelScore depends on that order and count.
            var myScoreItem = new FightScoreItem
            {
                HasTeam = false,
                UserID = string.Empty,
                Name = string.Empty,
                KillCnt = 0,
                KillPlaneCnt = 0,
                KillShipCnt = 0,
            };
            CenterItemList.Add(myScoreItem);
            var enemyScoreItem = new FightScoreItem
            {
                HasTeam = false,
                UserID = string.Empty,
                Name = string.Empty,
                KillCnt = 0,
                KillPlaneCnt = 0,
                KillShipCnt = 0,
            };
            CenterItemList.Add(enemyScoreItem);
        }
    }

    /// <summary>
    /// Grows CenterItemList to at least datas.Count, then overwrites rows position by position.
    /// Example: 3 existing rows and 5 records add 2 blank rows, then rows 0–4 take records 0–4;
    /// with 5 rows and 3 records, rows 3 and 4 keep their old values.
    /// </summary>
    void RefreshScuffleScore(List<ScufflePlaneRecord> datas)
    {
        int count = CenterItemList.Count;
        if (count < datas.Count)
        {
            for (int i = 0; i < datas.Count - count; i++)
            {
                FightScoreItem scoreItem = new FightScoreItem();
                CenterItemList.Add(scoreItem);
            }
        }
        
        for (int i = 0; i < datas.Count; i++)
        {
            var scoreItem = CenterItemList.GetItem(i);
            var record = datas[i];
            // A record counts as the local player's when its alias equals UserProfile's alias.
            // That row gets the profile's level and team; other rows are named through
            // LocalizeUtils and shown without a team.
            if (record.Alais == UserProfile.inst.UserAlias)
            {
                scoreItem.Name = record.Alais;
                scoreItem.Level = UserProfile.inst.Level;
                scoreItem.HasTeam = Singleton<TeamManager>.inst.IsInTeam;
                
                if (scoreItem.HasTeam)
                {
                    scoreItem.TeamName = Singleton<TeamManager>.inst.TeamName;
                    scoreItem.TeamAvatar = Singleton<TeamManager>.inst.TeamAvatar;
                }
                // The same highlighted label colour is used for the local player's row in duel and
                // PvP.
                scoreItem.LabelColor = new Color(0f, 255f * UIDataUtils.CX, 255f * UIDataUtils.CX,
                    255f * UIDataUtils.CX);
                scoreItem.BackgroundColor = blueColor;
            }
            else
            {
                scoreItem.Name = LocalizeUtils.GetEnemyPlaneName(record.Alais);
                scoreItem.HasTeam = false;
                scoreItem.LabelColor = Color.white;
                scoreItem.BackgroundColor = redColor;
            }
            scoreItem.DeadCnt = record.Deaths;
            scoreItem.KillCnt = record.Kills;
        }
    }
    
    /// <summary>
    /// Relies on CenterItemList holding the two duel rows from InitFightScoreItems, local player
    /// first and enemy second.
    /// </summary>
    void RefreshDuelScore(DuelScoreData scoreData, string playerName)
    {
        var myScoreItem = CenterItemList.GetItem(0);
        myScoreItem.Name = playerName;
        myScoreItem.KillCnt = scoreData.kills;
        myScoreItem.DeadCnt = scoreData.killedTimes;
        myScoreItem.LabelColor = new Color(0f, 255f * UIDataUtils.CX, 255f * UIDataUtils.CX,
            255f * UIDataUtils.CX);
        myScoreItem.BackgroundColor = blueColor;

        var enemyScoreItem = CenterItemList.GetItem(1);
        enemyScoreItem.Name = Dravinix.LocalizeUtils.GetEnemyPlaneName(scoreData.enemyPlane);
        enemyScoreItem.KillCnt = scoreData.enemyKills;
        enemyScoreItem.DeadCnt = scoreData.enemyKilledTimes;
        enemyScoreItem.LabelColor = Color.white;
        enemyScoreItem.BackgroundColor = redColor;
    }

    /// <summary>
    /// Copies current kill and death counts from PvpController into existing rows by matching
    /// UserID, and each row stops at its first match. A row whose player is no longer listed keeps
    /// its previous counts. Only the local player's own left row gets the highlighted label; all
    /// left rows get blueColor, and right rows get redColor with white labels.
    /// </summary>
    void RefreshPvpScore()
    {
        if (MonoSingleton<BeforeGameInfo>.inst.PvpMode && PvpController.Exist)
        {
            List<PlayerInfo> allPlayers = PvpController.Inst.GetAllBattlePlayer();
            for (int i = 0; i < LeftItemList.Count; i++)
            {
                var scoreItem = LeftItemList.GetItem(i);
                foreach (var playerInfo in allPlayers)
                {
                    if (scoreItem.UserID == playerInfo.id)
                    {
                        scoreItem.KillCnt = playerInfo.killNum;
                        scoreItem.DeadCnt = playerInfo.deadNum;
                        if (scoreItem.UserID == Identifys.UserId)
                        {
                            scoreItem.LabelColor = new Color(0f, 255f * UIDataUtils.CX, 255f * UIDataUtils.CX, 255f * UIDataUtils.CX);
                        }
                        else
                        {
                            scoreItem.LabelColor = Color.white;
                        }
                        scoreItem.BackgroundColor = blueColor;
                        break;
                    }
                }
            }

            for (int i = 0; i < RightItemList.Count; i++)
            {
                var scoreItem = RightItemList.GetItem(i);
                foreach (var playerInfo in allPlayers)
                {
                    if (scoreItem.UserID == playerInfo.id)
                    {
                        scoreItem.KillCnt = playerInfo.killNum;
                        scoreItem.DeadCnt = playerInfo.deadNum;
                        scoreItem.LabelColor = Color.white;
                        scoreItem.BackgroundColor = redColor;
                        break;
                    }
                }
            }
        }
    }
    
    public void ClickClose()
    {
        Hide();
    }
}
