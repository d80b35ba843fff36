/*
 * Holds the display state of the mode-selection page as bindable values. Each entry is one
 * readonly Property<T> field with two public faces: a getter ending in Property that returns the
 * Property object the view binds to, and a plain value property that reads and writes through
 * GetValue and SetValue. GameModePageLogic creates one instance in Awake, binds it as the view
 * context, and fills it from InitPage, the once-per-second level-race check and its tap handlers.
 */
using EZData;
using UnityEngine;
using CYBEVIO;

/// <summary>
/// 模式选择页的数据模型
/// </summary>
public class GameModePageModel : CommonModel
{
    /// <summary>
    /// 奖章数（积分）
    /// </summary>
    readonly Property<int> _privateMedalProperty = new Property<int>();
    /// <summary>
    /// Returns the same readonly field on every call, so a binding made once keeps following every
    /// later write through Medal.
    /// </summary>
    public Property<int> MedalProperty
    {
        get
        {
            return _privateMedalProperty;
        }
    }
    public int Medal
    {
        // Both the page logic and the view go through the one Property object, so the value read
        // here is the one the view shows.
        get { return _privateMedalProperty.GetValue(); }
        set { _privateMedalProperty.SetValue(value); }
    }

    /// <summary>
    /// 简介
    /// 【弃用】
    /// </summary>
    readonly Property<string> _privateIntroduceProperty = new Property<string>();
    public Property<string> IntroduceProperty
    {
        get
        {
            return _privateIntroduceProperty;
        }
    }
    public string Introduce
    {
        get { return _privateIntroduceProperty.GetValue(); }
        set { _privateIntroduceProperty.SetValue(value); }
    }

    /// <summary>
    /// PVP玩法  1v1数据
    /// </summary>
    readonly Property<string> _privateStatus1v1Property = new Property<string>();
    public Property<string> Status1v1Property
    {
        get
        {
            return _privateStatus1v1Property;
        }
    }
    /// <summary>
    /// Filled as wins/matches, e.g. "12/30" for 12 wins in 30 games.
    /// </summary>
    public string Status1v1
    {
        get { return _privateStatus1v1Property.GetValue(); }
        set { _privateStatus1v1Property.SetValue(value); }
    }

    /// <summary>
    /// PVP玩法  2v2数据
    /// </summary>
    readonly Property<string> _privateStatus2v2Property = new Property<string>();
    public Property<string> Status2v2Property
    {
        get
        {
            return _privateStatus2v2Property;
        }
    }
    public string Status2v2
    {
        get { return _privateStatus2v2Property.GetValue(); }
        set { _privateStatus2v2Property.SetValue(value); }
    }

    /// <summary>
    /// 原创模式 锁状态
    /// </summary>
    readonly Property<bool> _privateIsLockCareerProperty = new Property<bool>();
    public Property<bool> IsLockCareerProperty
    {
        get
        {
            return _privateIsLockCareerProperty;
        }
    }
    /// <summary>
    /// Written as the negation of CanCreateEquipment, so it is true exactly when equipment cannot
    /// yet be created.
    /// </summary>
    public bool IsLockCareer
    {
        get { return _privateIsLockCareerProperty.GetValue(); }
        set { _privateIsLockCareerProperty.SetValue(value); }
    }

    /// <summary>
    /// 竞技模式 锁状态
    /// </summary>
    readonly Property<bool> _privateIsLocked1v1Property = new Property<bool>();
    public Property<bool> IsLocked1v1Property
    {
        get
        {
            return _privateIsLocked1v1Property;
        }
    }
    /// <summary>
    /// GameModePageLogic writes false here on every InitPage.
    /// </summary>
    public bool IsLocked1v1
    {
        get { return _privateIsLocked1v1Property.GetValue(); }
        set { _privateIsLocked1v1Property.SetValue(value); }
    }

    /// <summary>
    /// 无限火力 锁状态
    /// </summary>
    readonly Property<bool> _privateIsLocked2v2Property = new Property<bool>();
    public Property<bool> IsLocked2v2Property
    {
        get
        {
            return _privateIsLocked2v2Property;
        }
    }
    /// <summary>
    /// Set to Level &lt; LockLevel2V2: with a threshold of 5, level 4 gives true and level 5 gives
    /// false.
    /// </summary>
    public bool IsLocked2v2
    {
        get { return _privateIsLocked2v2Property.GetValue(); }
        set { _privateIsLocked2v2Property.SetValue(value); }
    }

    /// <summary>
    /// 无限火力 锁等级
    /// </summary>
    readonly Property<int> _privateLockLevel2V2Property = new Property<int>();
    public Property<int> LockLevel2V2Property
    {
        get
        {
            return _privateLockLevel2V2Property;
        }
    }
    /// <summary>
    /// Written before IsLocked2v2 is computed, because that comparison reads this value back;
    /// GameModePageLogic sets it to 5.
    /// </summary>
    public int LockLevel2V2
    {
        get { return _privateLockLevel2V2Property.GetValue(); }
        set { _privateLockLevel2V2Property.SetValue(value); }
    }

    /// <summary>
    /// 关卡挑战 锁提示
    /// </summary>
    readonly Property<string> _privateLevelRaceLockHintProperty = new Property<string>();
    public Property<string> LevelRaceLockHintProperty
    {
        get
        {
            return _privateLevelRaceLockHintProperty;
        }
    }
    /// <summary>
    /// Filled only while the race cannot be started: the localized level text followed by the
    /// number 15.
    /// </summary>
    public string LevelRaceLockHint
    {
        get { return _privateLevelRaceLockHintProperty.GetValue(); }
        set { _privateLevelRaceLockHintProperty.SetValue(value); }
    }

    /// <summary>
    /// 关卡挑战 锁状态
    /// </summary>
    readonly Property<bool> _privateIsLockLevelRaceProperty = new Property<bool>();
    public Property<bool> IsLockLevelRaceProperty
    {
        get
        {
            return _privateIsLockLevelRaceProperty;
        }
    }
    /// <summary>
    /// Rewritten every second while the page is enabled, from CanStartLevelRace.
    /// </summary>
    public bool IsLockLevelRace
    {
        get { return _privateIsLockLevelRaceProperty.GetValue(); }
        set { _privateIsLockLevelRaceProperty.SetValue(value); }
    }

    /// <summary>
    /// 关卡挑战 关卡记录数据
    /// </summary>
    readonly Property<string> _privateLevelRaceStatusProperty = new Property<string>();
    public Property<string> LevelRaceStatusProperty
    {
        get
        {
            return _privateLevelRaceStatusProperty;
        }
    }
    /// <summary>
    /// A localized completed label followed by a rounded percent, e.g. ": 46%" for progress 0.456.
    /// </summary>
    public string LevelRaceStatus
    {
        get { return _privateLevelRaceStatusProperty.GetValue(); }
        set { _privateLevelRaceStatusProperty.SetValue(value); }
    }

    /// <summary>
    /// 关卡挑战 开放状态
    /// </summary>
    readonly Property<bool> _privateIsLevelRaceOpenProperty = new Property<bool>();
    public Property<bool> IsLevelRaceOpenProperty
    {
        get
        {
            return _privateIsLevelRaceOpenProperty;
        }
    }
    /// <summary>
    /// Left untouched while the race is locked, so it keeps whatever value it held before the lock.
    /// </summary>
    public bool IsLevelRaceOpen
    {
        get { return _privateIsLevelRaceOpenProperty.GetValue(); }
        set { _privateIsLevelRaceOpenProperty.SetValue(value); }
    }

    /// <summary>
    /// 关卡挑战关卡名
    /// </summary>
    readonly Property<string> _privateLevelRaceNameProperty = new Property<string>();
    public Property<string> LevelRaceNameProperty
    {
        get
        {
            return _privateLevelRaceNameProperty;
        }
    }
    /// <summary>
    /// Empty string while the race cannot be started; otherwise a localized name looked up from the
    /// current mode's enum name.
    /// </summary>
    public string LevelRaceName
    {
        get { return _privateLevelRaceNameProperty.GetValue(); }
        set { _privateLevelRaceNameProperty.SetValue(value); }
    }

    /// <summary>
    /// 是否有为指定PVP玩法准备的新飞机
    /// </summary>
    readonly Property<bool> _privateHasNewPlaneForPvpProperty = new Property<bool>();
    public Property<bool> HasNewPlaneForPvpProperty
    {
        get
        {
            return _privateHasNewPlaneForPvpProperty;
        }
    }
    /// <summary>
    /// Also feeds NewPvp2Mode: while this is true, the 2v2 mark is forced off.
    /// </summary>
    public bool HasNewPlaneForPvp
    {
        get { return _privateHasNewPlaneForPvpProperty.GetValue(); }
        set { _privateHasNewPlaneForPvpProperty.SetValue(value); }
    }

    /// <summary>
    /// 是否有可以领取的关卡挑战奖励
    /// </summary>
    readonly Property<bool> _privateHasLevelRaceRewardProperty = new Property<bool>();
    public Property<bool> HasLevelRaceRewardProperty
    {
        get
        {
            return _privateHasLevelRaceRewardProperty;
        }
    }
    /// <summary>
    /// Refreshed on each bring-in and on each ReceivedLevelRaceReward message.
    /// </summary>
    public bool HasLevelRaceReward
    {
        get { return _privateHasLevelRaceRewardProperty.GetValue(); }
        set { _privateHasLevelRaceRewardProperty.SetValue(value); }
    }

    /// <summary>
    /// 限时关卡时间剩余
    /// </summary>
    readonly Property<string> _privateLevelRaceTimeLimitProperty = new Property<string>();
    public Property<string> LevelRaceTimeLimitProperty
    {
        get
        {
            return _privateLevelRaceTimeLimitProperty;
        }
    }
    /// <summary>
    /// Formatted countdown to opening or to closing, or an empty string while the race is locked.
    /// </summary>
    public string LevelRaceTimeLimit
    {
        get { return _privateLevelRaceTimeLimitProperty.GetValue(); }
        set { _privateLevelRaceTimeLimitProperty.SetValue(value); }
    }

    /// <summary>
    /// 海军作战模式记录
    /// </summary>
    readonly Property<string> _privateNavalProgressProperty = new Property<string>();
    public Property<string> NavalProgressProperty
    {
        get
        {
            return _privateNavalProgressProperty;
        }
    }
    public string NavalProgress
    {
        get { return _privateNavalProgressProperty.GetValue(); }
        set { _privateNavalProgressProperty.SetValue(value); }
    }

    /// <summary>
    /// 无限火力new mark
    /// </summary>
    readonly Property<bool> _privateNewPvp2ModeProperty = new Property<bool>();
    public Property<bool> NewPvp2ModeProperty
    {
        get
        {
            return _privateNewPvp2ModeProperty;
        }
    }
    /// <summary>
    /// False whenever HasNewPlaneForPvp is true; otherwise a copy of the stored Pvp2ModeNew flag.
    /// </summary>
    public bool NewPvp2Mode
    {
        get { return _privateNewPvp2ModeProperty.GetValue(); }
        set { _privateNewPvp2ModeProperty.SetValue(value); }
    }

    /// <summary>
    /// 关卡挑战new mark
    /// </summary>
    readonly Property<bool> _privateNewLevelRaceModeProperty = new Property<bool>();
    public Property<bool> NewLevelRaceModeProperty
    {
        get
        {
            return _privateNewLevelRaceModeProperty;
        }
    }
    /// <summary>
    /// True only when the race is open and the stored LevelRaceModeNew flag is still set.
    /// </summary>
    public bool NewLevelRaceMode
    {
        get { return _privateNewLevelRaceModeProperty.GetValue(); }
        set { _privateNewLevelRaceModeProperty.SetValue(value); }
    }

    // 单机模式相关 begin
    /// <summary>
    /// 单机模式new mark
    /// </summary>
    readonly Property<bool> _privateNewMarkInSingleModeProperty = new Property<bool>();
    public Property<bool> NewMarkInSingleModeProperty
    {
        get
        {
            return _privateNewMarkInSingleModeProperty;
        }
    }
    /// <summary>
    /// True when either the stored career flag or the naval-battle new flag is set.
    /// </summary>
    public bool NewMarkInSingleMode
    {
        get { return _privateNewMarkInSingleModeProperty.GetValue(); }
        set { _privateNewMarkInSingleModeProperty.SetValue(value); }
    }
    // 单机模式相关 end

    /// <summary>
    /// 界面上的键——服务器设置，【弃用】
    /// </summary>
    public void ClickServerSetting()
    {
    }

    /// <summary>
    /// 界面上的键——关闭，弃用
    /// </summary>
    public void ClickClose()
    {
        // Hides by page name, so this string must match the name the page is registered under in
        // PageController.
        PageController.inst.HidePage("GameModePage");
    }
}
