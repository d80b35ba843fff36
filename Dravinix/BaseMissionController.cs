/*
 * Runs the shared flow of a battle mission. Awake caches the game mode and subscribes to Photon
 * events and to "UnitDestroy" and "UnitDecreaseHP" messages, and OnDestroy removes those
 * subscriptions. MissionStart fades the screen in, caches the battle manager and mission index,
 * and schedules the mode banner. The ShowXxxInfo helpers pack text and a delay into a Hashtable
 * and restart a coroutine of the same name, so only the latest pending message of each kind is
 * shown, and none is shown once the battle has finished. Kills produce a kill-feed line and, in
 * some PvP modes, an XP reward.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Dravinix;

public abstract partial class BaseMissionController : MonoBehaviour
{
    // Fields
    protected BattleManager battleMgr;
    protected bool isFighting;
    protected int missionID;
    protected GameMode GameMode;

    // Properties
    protected static float FirstWaveWaitTime
    {
        get
        {
            return CfgDataCollection.GetAppCfgData(true).FirstWaveWaitTime;
        }
    }
    protected static float WaveFixedWaitTime
    {
        get
        {
            return CfgDataCollection.GetAppCfgData(true).WaveFixedWaitTime;
        }
    }
    protected static float InfoTotalTime
    {
        get
        {
            // Total screen time of one info message, as the sum of its three phases; for example
            // fade-in 0.5 plus fade-out 0.5 plus sustain 2 gives 3 seconds.
            return CfgDataCollection.GetAppCfgData(true).TimeInfoFadein + CfgDataCollection.GetAppCfgData(true).TimeInfoFadeout
                   + CfgDataCollection.GetAppCfgData(true).TimeInfoSustain;
        }
    }
    protected static float XpTotalTime
    {
        get
        {
            // Same sum as InfoTotalTime, but for the reward message phases.
            return CfgDataCollection.GetAppCfgData(true).TimeRewardFadein + CfgDataCollection.GetAppCfgData(true).TimeRewardFadeout
                   + CfgDataCollection.GetAppCfgData(true).TimeRewardSustain;
        }
    }
    protected static float WaveStartDelayTime
    {
        get
        {
            return CfgDataCollection.GetAppCfgData(true).WaveStartDelayTime;
        }
    }

    // Constructors
    protected BaseMissionController()
    {
    }

    // Methods
    protected virtual void MissionStart()
    {
        MonoSingletonAC<FadeControl>.Inst.ToTransparent();
        this.battleMgr = MonoSingleton<BattleManager>.Inst;
        this.missionID = BattleContext.MissionIndex;
        this.isFighting = true;
        // Offline, the mode banner is scheduled for every mode except LABS_NAVAL_BATTLE; online,
        // it is always scheduled.
        if (!BattleContext.IsOnlineMode)
        {
            if (BattleContext.GameMode != GameMode.LABS_NAVAL_BATTLE)
            {
                // Invoke resolves "ShowMode" by name, so renaming ShowMode silently stops the
                // banner.
                base.Invoke("ShowMode", CfgDataCollection.GetAppCfgData(true).ShowGameModeDelay);
            }
            return;
        }
        base.Invoke("ShowMode", CfgDataCollection.GetAppCfgData(true).ShowGameModeDelay);
        return;
    }
    protected void RepeatUpdateDisplayTime()
    {
        // Calls UpdateShowTime by name after 0.1 s and then every second, until it is cancelled or
        // the object is destroyed.
        base.InvokeRepeating("UpdateShowTime", 0.1f, 1f);
    }
    protected void UpdateShowTime()
    {
        MonoSingleton<BattleUIAgent>.Inst.UpdateTime(FightTimeMgr.Inst.DisplayTime);
    }
    protected void ShowWaveInfo(int currentWave, float delay = 0f)
    {
        // Builds the localized "Wave" word plus the number, for example "Wave 3", and shows it
        // through the general info path.
        string text = LanguageManager.GetValue("Wave") + " " + currentWave;
        this.ShowGameInfo(text, delay);
    }
    protected void ShowGameInfo(string text, float delay = 0f)
    {
        Hashtable valTable = new Hashtable();
        valTable.Add("text", text);
        valTable.Add("delay", delay);
        // StopCoroutine with a string only stops coroutines started with the same string, which is
        // why StartCoroutine also uses the name. If a second call arrives within the delay, the
        // first pending message is dropped.
        base.StopCoroutine("ShowGameInfo_Delay");
        base.StartCoroutine("ShowGameInfo_Delay", valTable);
    }
    private IEnumerator ShowGameInfo_Delay(Hashtable valTable)
    {
        string text = (string)valTable["text"];
        // The unboxing cast works because the delay was boxed from a float parameter; boxing any
        // other numeric type here would throw.
        float delay = (float)valTable["delay"];
        yield return new WaitForSeconds(delay);
        // Checked after the wait, so a message whose delay runs past the end of the battle is
        // discarded.
        if (MonoSingleton<BattleManager>.Inst.IsFinished)
        {
            yield break;
        }
        MonoSingleton<TextManager>.Inst.ShowGameInfo(text, string.Empty);
    }
    protected void ShowTaskInfo(string text, float delay = 0f)
    {
        Hashtable valTable = new Hashtable();
        valTable.Add("text", text);
        valTable.Add("delay", delay);
        base.StopCoroutine("ShowTaskInfo_Delay");
        base.StartCoroutine("ShowTaskInfo_Delay", valTable);
    }
    private IEnumerator ShowTaskInfo_Delay(Hashtable valTable)
    {
        string text = (string)valTable["text"];
        float delay = (float)valTable["delay"];
        yield return new WaitForSeconds(delay);
        if (MonoSingleton<BattleManager>.Inst.IsFinished)
        {
            yield break;
        }
        MonoSingleton<TextManager>.Inst.ShowTaskInfo(text);
    }
    protected void ShowWaveCompeleteInfo(int currentWave, float delay = 0f)
    {
        // The wave number is passed to the localized "WaveComplete" text as a string argument.
        string text = LanguageManager.GetValue("WaveComplete", currentWave.ToString());
        Hashtable valTable = new Hashtable();
        valTable.Add("text", text);
        valTable.Add("delay", delay);
        // Has its own coroutine name, so it cancels only a pending wave-complete message and not
        // one queued by ShowGameInfo.
        base.StopCoroutine("ShowWaveCompeleteInfo_Delay");
        base.StartCoroutine("ShowWaveCompeleteInfo_Delay", valTable);
    }
    private IEnumerator ShowWaveCompeleteInfo_Delay(Hashtable valTable)
    {
        string text = (string)valTable["text"];
        float delay = (float)valTable["delay"];
        yield return new WaitForSeconds(delay);
        if (MonoSingleton<BattleManager>.Inst.IsFinished)
        {
            yield break;
        }
        MonoSingleton<TextManager>.Inst.ShowGameInfo(text, string.Empty);
    }
    protected void ShowMode()
    {
        GameMode gameMode = BattleContext.GameMode;
        // Online free modes show the terrain name as subtitle, and other online modes show the
        // mode's default subtitle.
        if (GameModeHelper.IsOnlineMode(gameMode))
        {
            if (GameModeHelper.IsFreeMode(gameMode))
            {
                MonoSingleton<TextManager>.Inst.ShowGameInfo(Dravinix.LocalizeUtils.GetGameModeName(BattleContext.GameMode), Dravinix.LocalizeUtils.GetTerrainName(BattleContext.TerrainName));
                return;
            }
            MonoSingleton<TextManager>.Inst.ShowGameInfo(Dravinix.LocalizeUtils.GetGameModeName(gameMode), Dravinix.LocalizeUtils.GetGameModeSubTitle(gameMode, string.Empty));
            return;
        }
        if (gameMode == GameMode.BOSS)
        {
            // Boss missions look up the major subtask type for this mission and pass it as a
            // string to build the subtitle.
            CareerSubtaskType majorSubtaskType = CfgDataCollection.GetCareerCfgData(true).GetMajorSubtaskType(gameMode, BattleContext.MissionIndex);
            MonoSingleton<TextManager>.Inst.ShowGameInfo(Dravinix.LocalizeUtils.GetGameModeName(gameMode), Dravinix.LocalizeUtils.GetGameModeSubTitle(gameMode, majorSubtaskType + string.Empty));
            return;
        }
        if (gameMode == GameMode.LABS_NAVAL_BATTLE)
        {
            // LABS_NAVAL_BATTLE shows the mode name with an empty subtitle.
            MonoSingleton<TextManager>.Inst.ShowGameInfo(Dravinix.LocalizeUtils.GetGameModeName(BattleContext.GameMode), string.Empty);
            return;
        }
        MonoSingleton<TextManager>.Inst.ShowGameInfo(Dravinix.LocalizeUtils.GetGameModeName(BattleContext.GameMode), Dravinix.LocalizeUtils.GetGameModeSubTitle(gameMode, string.Empty));
    }
    protected virtual void Awake()
    {
        this.GameMode = BattleContext.GameMode;
        // Subscribed here and removed in OnDestroy. A new delegate built from the same target and
        // method compares equal, so the removal there works.
        PhotonNetwork.OnEventCall += new PhotonNetwork.EventCallback(this.EventCall);
        // Virtual, so subclasses can add more subscriptions and should undo them in
        // RemoveListener.
        this.AddListener();
    }
    protected virtual void AddListener()
    {
        Messenger<UnitManager>.AddListener("UnitDestroy", new Messegers.Callback<UnitManager>(this.OnUnitDestroy));
        Messenger<Dictionary<byte, object>>.AddListener("UnitDecreaseHP", new Messegers.Callback<Dictionary<byte, object>>(this.UnitDecreaseHP));
    }
    protected virtual void OnDestroy()
    {
        PhotonNetwork.OnEventCall -= new PhotonNetwork.EventCallback(this.EventCall);
        this.RemoveListener();
    }
    protected virtual void EventCall(byte eventCode, Dictionary<byte, object> dict, int senderId)
    {
        // Only this event code is handled. Its payload under the given key is cast to a command
        // dictionary, and any other shape throws an InvalidCastException.
        if (eventCode == 0x3b)
        {
            this.SendCommand((Dictionary<byte, object>)dict[0xf5]);
        }
    }
    /// <summary>
    /// Damage that a unit takes with no attacker: the unit's hash code and the damage.
    /// </summary>
    protected virtual void UnitDecreaseHP(Dictionary<byte, object> parameters)
    {
        // The unit is found by hash code, and an unknown or already removed unit is ignored.
        UnitManager unitManager = BattleContext.GetUnit(Convert.ToInt32(parameters[CloudMsgKey.HashCode]));
        if (unitManager != null)
        {
            // The attacker is passed as an empty string, since this damage has no attacker.
            unitManager.ApplyDamage(string.Empty, Convert.ToSingle(parameters[CloudMsgKey.Damage]));
        }
    }
    /// <summary>
    /// A quick command that a teammate sent: it is shown under the sender's name.
    /// </summary>
    protected virtual void SendCommand(Dictionary<byte, object> command)
    {
        BattleDisplayUnit sender = BattleContext.GetDisplayUnit(Convert.ToInt32(command[CloudMsgKey.HashCode]));
        // Commands are shown only when the sender is known and on the player's team.
        if (sender != null && BattleContext.IsPlayerTeamate(sender.Camp))
        {
            MonoSingleton<TextManager>.Inst.ShowCommandInfo(Dravinix.LocalizeUtils.GetCommandInfo(sender.NickName, Convert.ToInt32(command[CloudMsgKey.CommandId])));
        }
    }
    protected virtual void RemoveListener()
    {
        Messenger<UnitManager>.RemoveListener("UnitDestroy", new Messegers.Callback<UnitManager>(this.OnUnitDestroy));
        Messenger<Dictionary<byte, object>>.RemoveListener("UnitDecreaseHP", new Messegers.Callback<Dictionary<byte, object>>(this.UnitDecreaseHP));
    }
    protected virtual void OnUnitDestroy(UnitManager unitManager)
    {
        // In PHOTON_FREE_FLIGHT, a unit destroyed with HP approximately equal to this large
        // negative value gets no kill-feed line.
        if (BattleContext.GameMode == GameMode.PHOTON_FREE_FLIGHT && Mathf.Approximately((float)unitManager.Action.HP, -2.1474836e+09f))
        {
            return;
        }
        // In LABS_NAVAL_BATTLE, destroyed cannon and missile batteries are skipped, and in
        // PHOTON_ACT_BDB buildings are skipped (next check).
        if (BattleContext.GameMode == GameMode.LABS_NAVAL_BATTLE
            && (unitManager.UnitType == Dravinix.UnitType.CannonBattery || unitManager.UnitType == Dravinix.UnitType.MissileBattery))
        {
            return;
        }
        if (BattleContext.GameMode == GameMode.PHOTON_ACT_BDB && unitManager.UnitType == Dravinix.UnitType.Building)
        {
            return;
        }
        // If the attacker is not a known display unit, its nickname stays null and it is treated
        // as not friendly.
        bool flag = false;
        int lastAttackHashCode = unitManager.Action.LastAttackHashCode;
        BattleDisplayUnit displayUnit = BattleContext.GetDisplayUnit(lastAttackHashCode);
        string nickname = null;
        if (displayUnit != null)
        {
            nickname = displayUnit.NickName;
            // The attacker counts as friendly when it is the local player or a teammate, and the
            // victim uses the same rule below; the two flags set the kill-feed styling.
            flag = displayUnit.IsMyself || BattleContext.IsPlayerTeamate(displayUnit.Camp);
        }
        string nickName = unitManager.NickName;
        bool flag2 = unitManager.IsMyself || BattleContext.IsPlayerTeamate(unitManager.Camp);
        // The last flag is true only when the destroyed unit is a plane.
        MonoSingleton<TextManager>.Inst.ShowKillInfo(nickname, nickName, flag, flag2, unitManager.UnitType == Dravinix.UnitType.Plane);
        // XP is shown only in PvP, and only when the last attacker's hash code belongs to a
        // player.
        if (BattleContext.IsPvpMode && HashCodeMgr.IsPlayer(lastAttackHashCode))
        {
            GameMode gameMode = BattleContext.GameMode;
            // The agent and medal are looked up from the victim's hash code, so the reward depends
            // on the victim's medal area.
            Photon.PlayerAgent playerAgent = MonoSingleton<Photon.BattlefieldMgr>.Inst.GetPlayerAgent(unitManager.HashCode);
            if (playerAgent != null)
            {
                int exp = 0;
                // For example, a victim whose medal maps to area 2 in a 2v2 match gives
                // Get2v2KillExp(2).
                int area = CfgDataCollection.GetMedalEtcCfgData(true).GetArea(playerAgent.Medal);
                if (gameMode == GameMode.PHOTON_VER_1V1)
                {
                    exp = CfgDataCollection.GetMedalEtcCfgData(true).Get1v1KillExp(area);
                }
                else if (gameMode == GameMode.PHOTON_VER_2V2)
                {
                    exp = CfgDataCollection.GetMedalEtcCfgData(true).Get2v2KillExp(area);
                }
                else if (gameMode == GameMode.PHOTON_VER_4V4)
                {
                    exp = CfgDataCollection.GetMedalEtcCfgData(true).Get4v4KillExp(area);
                }
                // Modes other than 1v1, 2v2 and 4v4 leave exp at 0, as does a configured value of
                // zero or less, and then no reward line is shown.
                if (exp > 0)
                {
                    MonoSingleton<TextManager>.Inst.ShowRewardInfo("xp", exp);
                }
            }
        }
    }
}
