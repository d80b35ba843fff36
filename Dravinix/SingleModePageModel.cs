/*
 * Holds the display values for the single-player entry page as bindable entries. Each entry pairs
 * a readonly Property<T> field with a getter ending in Property, which hands the view the Property
 * object itself, and a plain property that reads and writes through GetValue and SetValue.
 * SingleModePageLogic creates one instance, binds it in Awake, and fills the wave, star, lock,
 * naval-progress and new-mark values in InitPage and again after a career or naval tap.
 */
using EZData;
using CYBEVIO;
using UnityEngine;

// 单机模式入口页的数据模型——SingleModePageModel类（原创模式 海战模式 绿洲防卫等的界面显示数据）
// 加载UI数据
public class SingleModePageModel : CommonModel
{
    /// <summary>
    /// 绿洲防卫波数 可操作按钮UI上显示的数字文本，如(2/30)，表示玩家最高波次/游戏设置的最高波次
    /// </summary>
    readonly Property<string> _privateWaveStatusProperty = new Property<string>();
    /// <summary>
    /// Returns the same readonly object on every call, so a binding made once follows all later
    /// writes through WaveStatus.
    /// </summary>
    public Property<string> WaveStatusProperty
    {
        get
        {
            return _privateWaveStatusProperty;
        }
    }
    public string WaveStatus
    {
        get { return _privateWaveStatusProperty.GetValue(); }
        set { _privateWaveStatusProperty.SetValue(value); }
    }

    /// <summary>
    ///  原创模式进度 可操作按钮UI上显示的数字文本，如(2/30)，表示已获得星数/全部星数
    /// </summary>
    readonly Property<string> _privateCareerStarStatusProperty = new Property<string>();
    public Property<string> CareerStarStatusProperty
    {
        get
        {
            return _privateCareerStarStatusProperty;
        }
    }
    /// <summary>
    /// Built from the total stars earned and the maximum star count across the whole career.
    /// </summary>
    public string CareerStarStatus
    {
        get { return _privateCareerStarStatusProperty.GetValue(); }
        set { _privateCareerStarStatusProperty.SetValue(value); }
    }

    /// <summary>
    /// 简介，显示于页面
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
    /// 原创模式 锁状态（bool型变量）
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
    /// True exactly when CanCreateEquipment is false; LockLevelCareer takes no part in that
    /// decision.
    /// </summary>
    public bool IsLockCareer
    {
        get { return _privateIsLockCareerProperty.GetValue(); }
        set { _privateIsLockCareerProperty.SetValue(value); }
    }

    /// <summary>
    /// 原创模式 锁等级
    /// </summary>
    readonly Property<int> _privateLockLevelCareerProperty = new Property<int>();
    public Property<int> LockLevelCareerProperty
    {
        get
        {
            return _privateLockLevelCareerProperty;
        }
    }
    /// <summary>
    /// Set to 4 by the page logic and used only for display.
    /// </summary>
    public int LockLevelCareer
    {
        get { return _privateLockLevelCareerProperty.GetValue(); }
        set { _privateLockLevelCareerProperty.SetValue(value); }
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
    public bool IsLockLevelRace
    {
        get { return _privateIsLockLevelRaceProperty.GetValue(); }
        set { _privateIsLockLevelRaceProperty.SetValue(value); }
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
    public bool IsLevelRaceOpen
    {
        get { return _privateIsLevelRaceOpenProperty.GetValue(); }
        set { _privateIsLevelRaceOpenProperty.SetValue(value); }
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
    public string LevelRaceTimeLimit
    {
        get { return _privateLevelRaceTimeLimitProperty.GetValue(); }
        set { _privateLevelRaceTimeLimitProperty.SetValue(value); }
    }

    /// <summary>
    /// 海战模式 是否锁定按钮状态
    /// </summary>
    readonly Property<bool> _privateIsLockLabsProperty = new Property<bool>();
    public Property<bool> IsLockLabsProperty
    {
        get
        {
            return _privateIsLockLabsProperty;
        }
    }
    /// <summary>
    /// Set from Level &lt; 7: level 6 is locked, level 7 is open.
    /// </summary>
    public bool IsLockLabs
    {
        get { return _privateIsLockLabsProperty.GetValue(); }
        set { _privateIsLockLabsProperty.SetValue(value); }
    }

    /// <summary>
    /// 海战模式 锁等级
    /// </summary>
    readonly Property<int> _privateUnlockLabsLevelProperty = new Property<int>();
    public Property<int> UnlockLabsLevelProperty
    {
        get
        {
            return _privateUnlockLabsLevelProperty;
        }
    }
    /// <summary>
    /// Set to 7, the same value used in the literal checks for IsLockLabs and in OnTapLabs.
    /// </summary>
    public int UnlockLabsLevel
    {
        get { return _privateUnlockLabsLevelProperty.GetValue(); }
        set { _privateUnlockLabsLevelProperty.SetValue(value); }
    }

    /// <summary>
    /// 海战模式进度
    /// </summary>
    readonly Property<string> _privateNavalProgressProperty = new Property<string>();
    public Property<string> NavalProgressProperty
    {
        get
        {
            return _privateNavalProgressProperty;
        }
    }
    /// <summary>
    /// A completed label, a colon, then passed over open missions, e.g. "completed:3/10".
    /// </summary>
    public string NavalProgress
    {
        get { return _privateNavalProgressProperty.GetValue(); }
        set { _privateNavalProgressProperty.SetValue(value); }
    }

    /// <summary>
    /// 原创模式new mark
    /// </summary>
    readonly Property<bool> _privateNewCareerModeProperty = new Property<bool>();
    public Property<bool> NewCareerModeProperty
    {
        get
        {
            return _privateNewCareerModeProperty;
        }
    }
    /// <summary>
    /// Copied from the stored career flag; the flag is cleared when the career page is entered.
    /// </summary>
    public bool NewCareerMode
    {
        get { return _privateNewCareerModeProperty.GetValue(); }
        set { _privateNewCareerModeProperty.SetValue(value); }
    }

    /// <summary>
    /// 海战模式new mark
    /// </summary>
    readonly Property<bool> _privateNewNavalBattleModeProperty = new Property<bool>();
    public Property<bool> NewNavalBattleModeProperty
    {
        get
        {
            return _privateNewNavalBattleModeProperty;
        }
    }
    /// <summary>
    /// Copied from the stored naval-battle flag; the flag is cleared when the naval page is
    /// entered.
    /// </summary>
    public bool NewNavalBattleMode
    {
        get { return _privateNewNavalBattleModeProperty.GetValue(); }
        set { _privateNewNavalBattleModeProperty.SetValue(value); }
    }

    /// <summary>
    /// 关闭单机界面
    /// </summary>
    public void ClickClose()
    {
        // Hides by page name, so this string must match the name registered in PageController; the
        // page's back button instead uses Hide and also reopens the mode page.
        PageController.inst.HidePage("SingleModePage");
    }
}
