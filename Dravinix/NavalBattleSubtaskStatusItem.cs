/*
 * Holds the display state of one naval-battle subtask entry as typed Property objects, each paired
 * with a plain get/set accessor that reads through GetValue and writes through SetValue. The star
 * icon, intro, index, reward amount and reward icon are strings, the new, passed and tween flags
 * are booleans, and the background is a Unity Color. Callers can hold the Property object itself
 * or use the plain accessor, and both reach the same stored value because the accessor keeps no
 * copy of its own.
 */
using UnityEngine;
using EZData;

/// <summary>
/// Deriving from Context makes this object an EZData data source. It has no logic of its own, so
/// every value a view shows must be pushed in through the setters below.
/// </summary>
public class NavalBattleSubtaskStatusItem : Context
{
    /// <summary>
    /// Because the field is readonly, the Property made here is the only one this item ever has. A
    /// reference taken from StarIconProperty stays valid for the item's lifetime and sees every
    /// later SetValue.
    /// </summary>
    readonly Property<string> _privateStarIconProperty = new Property<string>();
    public Property<string> StarIconProperty
    {
        get
        {
            return _privateStarIconProperty;
        }
    }
    public string StarIcon
    {
        get
        {
            return StarIconProperty.GetValue();
        }
        set
        {
            StarIconProperty.SetValue(value);
        }
    }

    readonly Property<string> _privateSubtaskIntroProperty = new Property<string>();
    public Property<string> SubtaskIntroProperty
    {
        get
        {
            return _privateSubtaskIntroProperty;
        }
    }
    public string SubtaskIntro
    {
        get
        {
            return SubtaskIntroProperty.GetValue();
        }
        set
        {
            SubtaskIntroProperty.SetValue(value);
        }
    }

    /// <summary>
    /// The index is kept as a string, so the caller must do any numbering or formatting before
    /// assigning it.
    /// </summary>
    readonly Property<string> _privateSubtaskIndexProperty = new Property<string>();
    public Property<string> SubtaskIndexProperty
    {
        get
        {
            return _privateSubtaskIndexProperty;
        }
    }
    public string SubtaskIndex
    {
        get
        {
            return SubtaskIndexProperty.GetValue();
        }
        set
        {
            SubtaskIndexProperty.SetValue(value);
        }
    }

    readonly Property<bool> _privateIsNewProperty = new Property<bool>();
    public Property<bool> IsNewProperty
    {
        get
        {
            return _privateIsNewProperty;
        }
    }
    public bool IsNew
    {
        get
        {
            return IsNewProperty.GetValue();
        }
        set
        {
            IsNewProperty.SetValue(value);
        }
    }

    readonly Property<bool> _privateIsPassedProperty = new Property<bool>();
    public Property<bool> IsPassedProperty
    {
        get
        {
            return _privateIsPassedProperty;
        }
    }
    public bool IsPassed
    {
        get
        {
            return IsPassedProperty.GetValue();
        }
        set
        {
            IsPassedProperty.SetValue(value);
        }
    }

    /// <summary>
    /// The reward amount is also text rather than a number, so any arithmetic on it needs parsing
    /// first.
    /// </summary>
    readonly Property<string> _privateRewardAmountProperty = new Property<string>();
    public Property<string> RewardAmountProperty
    {
        get
        {
            return _privateRewardAmountProperty;
        }
    }
    public string RewardAmount
    {
        get
        {
            return RewardAmountProperty.GetValue();
        }
        set
        {
            RewardAmountProperty.SetValue(value);
        }
    }

    readonly Property<string> _privateRewardIconProperty = new Property<string>();
    public Property<string> RewardIconProperty
    {
        get
        {
            return _privateRewardIconProperty;
        }
    }
    public string RewardIcon
    {
        get
        {
            return RewardIconProperty.GetValue();
        }
        set
        {
            RewardIconProperty.SetValue(value);
        }
    }

    /// <summary>
    /// Color is a struct, so the getter returns a copy. Changing a channel on that copy does not
    /// change the stored color until the new value is assigned back through the setter.
    /// </summary>
    readonly Property<Color> _privateBackgroundColorProperty = new Property<Color>();
    public Property<Color> BackgroundColorProperty
    {
        get
        {
            return _privateBackgroundColorProperty;
        }
    }
    public Color BackgroundColor
    {
        get
        {
            return BackgroundColorProperty.GetValue();
        }
        set
        {
            BackgroundColorProperty.SetValue(value);
        }
    }

    /// <summary>
    /// This flag follows the same pattern as the other flags: the bool lives in the Property, and
    /// the accessor adds no state.
    /// </summary>
    readonly Property<bool> _privateTweenMsgProperty = new Property<bool>();
    public Property<bool> TweenMsgProperty
    {
        get
        {
            return _privateTweenMsgProperty;
        }
    }
    public bool TweenMsg
    {
        get
        {
            return TweenMsgProperty.GetValue();
        }
        set
        {
            TweenMsgProperty.SetValue(value);
        }
    }
}
