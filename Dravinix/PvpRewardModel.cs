/*
 * Extends RewardModel with the values of a PvP result screen. VS points and reputation are ints,
 * while the score and VS icon name are text. For the player, a co-op partner and three opponent
 * slots (OpponentName, OpponentName1, OpponentName2), it stores names, levels, info text, and a
 * team name and avatar with a has-team flag. Each value sits in a readonly Property object with a
 * plain accessor over GetValue and SetValue. Four booleans control which player's info panel is
 * open. The Show methods clear all four and then open the chosen panel only if it was closed, so
 * when used on their own they toggle a panel and leave at most one open.
 */
using UnityEngine;
using EZData;

/// <summary>
/// This class only adds fields and panel toggling on top of RewardModel.
/// </summary>
public class PvpRewardModel : RewardModel
{
    /// <summary>
    /// VsPoint and ReputationValue are ints, unlike Score, which is stored as text.
    /// </summary>
    readonly Property<int> _privateVsPointProperty = new Property<int>();
    public Property<int> VsPointProperty
    {
        get
        {
            return _privateVsPointProperty;
        }
    }
    public int VsPoint
    {
        get
        {
            return VsPointProperty.GetValue();
        }
        set
        {
            VsPointProperty.SetValue(value);
        }
    }

    readonly Property<int> _privateReputationValueProperty = new Property<int>();
    public Property<int> ReputationValueProperty
    {
        get
        {
            return _privateReputationValueProperty;
        }
    }
    public int ReputationValue
    {
        get
        {
            return ReputationValueProperty.GetValue();
        }
        set
        {
            ReputationValueProperty.SetValue(value);
        }
    }

    /// <summary>
    /// Score is a string, so the caller must format any number before it is shown.
    /// </summary>
    readonly Property<string> _privateScoreProperty = new Property<string>();
    public Property<string> ScoreProperty
    {
        get
        {
            return _privateScoreProperty;
        }
    }
    public string Score
    {
        get
        {
            return ScoreProperty.GetValue();
        }
        set
        {
            ScoreProperty.SetValue(value);
        }
    }

    /// <summary>
    /// Holds an icon name rather than an image; whatever reads the value is responsible for
    /// resolving it.
    /// </summary>
    readonly Property<string> _privateVSIconNameProperty = new Property<string>();
    public Property<string> VSIconNameProperty
    {
        get
        {
            return _privateVSIconNameProperty;
        }
    }
    public string VSIconName
    {
        get
        {
            return VSIconNameProperty.GetValue();
        }
        set
        {
            VSIconNameProperty.SetValue(value);
        }
    }

    /// <summary>
    /// MyName, CoopName and OpponentName form one set of names. OpponentName1 and OpponentName2
    /// below are separate slots with their own info, level and team fields.
    /// </summary>
    readonly Property<string> _privateMyNameProperty = new Property<string>();
    public Property<string> MyNameProperty
    {
        get
        {
            return _privateMyNameProperty;
        }
    }
    public string MyName
    {
        get
        {
            return MyNameProperty.GetValue();
        }
        set
        {
            MyNameProperty.SetValue(value);
        }
    }

    readonly Property<string> _privateCoopNameProperty = new Property<string>();
    public Property<string> CoopNameProperty
    {
        get
        {
            return _privateCoopNameProperty;
        }
    }
    public string CoopName
    {
        get
        {
            return CoopNameProperty.GetValue();
        }
        set
        {
            CoopNameProperty.SetValue(value);
        }
    }

    readonly Property<string> _privateOpponentNameProperty = new Property<string>();
    public Property<string> OpponentNameProperty
    {
        get
        {
            return _privateOpponentNameProperty;
        }
    }
    public string OpponentName
    {
        get
        {
            return OpponentNameProperty.GetValue();
        }
        set
        {
            OpponentNameProperty.SetValue(value);
        }
    }

    /// <summary>
    /// OpponentName1 and OpponentName2 sit beside OpponentName rather than replacing it, so a
    /// screen can fill either the single opponent slot or the pair.
    /// </summary>
    readonly Property<string> _privateOpponentName1Property = new Property<string>();
    public Property<string> OpponentName1Property
    {
        get
        {
            return _privateOpponentName1Property;
        }
    }
    public string OpponentName1
    {
        get
        {
            return OpponentName1Property.GetValue();
        }
        set
        {
            OpponentName1Property.SetValue(value);
        }
    }

    readonly Property<string> _privateOpponentName2Property = new Property<string>();
    public Property<string> OpponentName2Property
    {
        get
        {
            return _privateOpponentName2Property;
        }
    }
    public string OpponentName2
    {
        get
        {
            return OpponentName2Property.GetValue();
        }
        set
        {
            OpponentName2Property.SetValue(value);
        }
    }

    /// <summary>
    /// Is1V1 is a plain flag; nothing in this class sets it or derives it from how many opponent
    /// names are filled.
    /// </summary>
    readonly Property<bool> _privateIs1V1Property = new Property<bool>();
    public Property<bool> Is1V1Property
    {
        get
        {
            return _privateIs1V1Property;
        }
    }
    public bool Is1V1
    {
        get
        {
            return Is1V1Property.GetValue();
        }
        set
        {
            Is1V1Property.SetValue(value);
        }
    }

    /// <summary>
    /// Toggles the co-op panel. Example: with co-op closed and the opponent panel open, originValue
    /// is false, all four flags are cleared, and co-op is opened, leaving only co-op open. Calling
    /// it again makes originValue true, so all flags are cleared and co-op stays closed, leaving
    /// nothing open.
    /// </summary>
    public void ShowCoopInfo()
    {
        // The old value must be read before SetAllPlayerInfoInVisible runs. If it were read
        // afterwards it would always be false, and a second call could never close the panel.
        var originValue = CoopInfoVisible;
        SetAllPlayerInfoInVisible();
        if (!originValue)
            CoopInfoVisible = true;
    }

    /// <summary>
    /// Applies the same toggle to the first numbered opponent slot.
    /// </summary>
    public void ShowOpponent1Info()
    {
        var originValue = Opponent1InfoVisible;
        SetAllPlayerInfoInVisible();
        if (!originValue)
            Opponent1InfoVisible = true;
    }

    /// <summary>
    /// Applies the same toggle to the second numbered opponent slot.
    /// </summary>
    public void ShowOpponent2Info()
    {
        var originValue = Opponent2InfoVisible;
        SetAllPlayerInfoInVisible();
        if (!originValue)
            Opponent2InfoVisible = true;
    }

    /// <summary>
    /// Applies the same toggle to the single opponent slot; opening it closes the co-op panel and
    /// both numbered opponent panels.
    /// </summary>
    public void ShowOpponentInfo()
    {
        var originValue = OpponentInfoVisible;
        SetAllPlayerInfoInVisible();
        if (!originValue)
            OpponentInfoVisible = true;
    }

    /// <summary>
    /// This method is public, so a caller can close every panel at once. Each Show method also
    /// calls it first, which is what keeps the panels exclusive when they are opened through those
    /// methods.
    /// </summary>
    public void SetAllPlayerInfoInVisible()
    {
        CoopInfoVisible = false;
        OpponentInfoVisible = false;
        Opponent1InfoVisible = false;
        Opponent2InfoVisible = false;
    }

    /// <summary>
    /// The Show methods and SetAllPlayerInfoInVisible write these four visibility flags. The
    /// setters do no checking, so assigning a flag directly can leave more than one panel open.
    /// </summary>
    readonly Property<bool> _privateCoopInfoVisibleProperty = new Property<bool>();
    public Property<bool> CoopInfoVisibleProperty
    {
        get
        {
            return _privateCoopInfoVisibleProperty;
        }
    }
    public bool CoopInfoVisible
    {
        get
        {
            return CoopInfoVisibleProperty.GetValue();
        }
        set
        {
            CoopInfoVisibleProperty.SetValue(value);
        }
    }

    readonly Property<bool> _privateOpponent1InfoVisibleProperty = new Property<bool>();
    public Property<bool> Opponent1InfoVisibleProperty
    {
        get
        {
            return _privateOpponent1InfoVisibleProperty;
        }
    }
    public bool Opponent1InfoVisible
    {
        get
        {
            return Opponent1InfoVisibleProperty.GetValue();
        }
        set
        {
            Opponent1InfoVisibleProperty.SetValue(value);
        }
    }

    readonly Property<bool> _privateOpponent2InfoVisibleProperty = new Property<bool>();
    public Property<bool> Opponent2InfoVisibleProperty
    {
        get
        {
            return _privateOpponent2InfoVisibleProperty;
        }
    }
    public bool Opponent2InfoVisible
    {
        get
        {
            return Opponent2InfoVisibleProperty.GetValue();
        }
        set
        {
            Opponent2InfoVisibleProperty.SetValue(value);
        }
    }

    readonly Property<bool> _privateOpponentInfoVisibleProperty = new Property<bool>();
    public Property<bool> OpponentInfoVisibleProperty
    {
        get
        {
            return _privateOpponentInfoVisibleProperty;
        }
    }
    public bool OpponentInfoVisible
    {
        get
        {
            return OpponentInfoVisibleProperty.GetValue();
        }
        set
        {
            OpponentInfoVisibleProperty.SetValue(value);
        }
    }

    /// <summary>
    /// Each slot has its own info text, and the text is independent of the visibility flags, so it
    /// can be set while its panel stays hidden.
    /// </summary>
    readonly Property<string> _privateOpponentInfoProperty = new Property<string>();
    public Property<string> OpponentInfoProperty
    {
        get
        {
            return _privateOpponentInfoProperty;
        }
    }
    public string OpponentInfo
    {
        get
        {
            return OpponentInfoProperty.GetValue();
        }
        set
        {
            OpponentInfoProperty.SetValue(value);
        }
    }

    readonly Property<string> _privateOpponent1InfoProperty = new Property<string>();
    public Property<string> Opponent1InfoProperty
    {
        get
        {
            return _privateOpponent1InfoProperty;
        }
    }
    public string Opponent1Info
    {
        get
        {
            return Opponent1InfoProperty.GetValue();
        }
        set
        {
            Opponent1InfoProperty.SetValue(value);
        }
    }

    readonly Property<string> _privateOpponent2InfoProperty = new Property<string>();
    public Property<string> Opponent2InfoProperty
    {
        get
        {
            return _privateOpponent2InfoProperty;
        }
    }
    public string Opponent2Info
    {
        get
        {
            return Opponent2InfoProperty.GetValue();
        }
        set
        {
            Opponent2InfoProperty.SetValue(value);
        }
    }

    /// <summary>
    /// CoopInfo pairs with CoopInfoVisible in the same way that each opponent info string pairs
    /// with its own flag.
    /// </summary>
    readonly Property<string> _privateCoopInfoProperty = new Property<string>();
    public Property<string> CoopInfoProperty
    {
        get
        {
            return _privateCoopInfoProperty;
        }
    }
    public string CoopInfo
    {
        get
        {
            return CoopInfoProperty.GetValue();
        }
        set
        {
            CoopInfoProperty.SetValue(value);
        }
    }

    /// <summary>
    /// Each player slot has a has-team flag plus a team name and an avatar string. The class does
    /// not tie them together, so a name or avatar set while the flag is false is still stored and
    /// returned.
    /// </summary>
    readonly Property<bool> _privateMeHasTeamProperty = new Property<bool>();
    public Property<bool> MeHasTeamProperty
    {
        get
        {
            return _privateMeHasTeamProperty;
        }
    }
    public bool MeHasTeam
    {
        get
        {
            return MeHasTeamProperty.GetValue();
        }
        set
        {
            MeHasTeamProperty.SetValue(value);
        }
    }

    readonly Property<string> _privateMyTeamNameProperty = new Property<string>();
    public Property<string> MyTeamNameProperty
    {
        get
        {
            return _privateMyTeamNameProperty;
        }
    }
    public string MyTeamName
    {
        get
        {
            return MyTeamNameProperty.GetValue();
        }
        set
        {
            MyTeamNameProperty.SetValue(value);
        }
    }

    /// <summary>
    /// The avatar is held as a string, like the other icon values in this model.
    /// </summary>
    readonly Property<string> _privateMyTeamAvatarProperty = new Property<string>();
    public Property<string> MyTeamAvatarProperty
    {
        get
        {
            return _privateMyTeamAvatarProperty;
        }
    }
    public string MyTeamAvatar
    {
        get
        {
            return MyTeamAvatarProperty.GetValue();
        }
        set
        {
            MyTeamAvatarProperty.SetValue(value);
        }
    }

    /// <summary>
    /// Team fields for the single opponent slot, which go with OpponentName, OpponentInfo and
    /// OpponentLevel.
    /// </summary>
    readonly Property<bool> _privateOpponentHasTeamProperty = new Property<bool>();
    public Property<bool> OpponentHasTeamProperty
    {
        get
        {
            return _privateOpponentHasTeamProperty;
        }
    }
    public bool OpponentHasTeam
    {
        get
        {
            return OpponentHasTeamProperty.GetValue();
        }
        set
        {
            OpponentHasTeamProperty.SetValue(value);
        }
    }

    readonly Property<string> _privateOpponentTeamNameProperty = new Property<string>();
    public Property<string> OpponentTeamNameProperty
    {
        get
        {
            return _privateOpponentTeamNameProperty;
        }
    }
    public string OpponentTeamName
    {
        get
        {
            return OpponentTeamNameProperty.GetValue();
        }
        set
        {
            OpponentTeamNameProperty.SetValue(value);
        }
    }

    readonly Property<string> _privateOpponentTeamAvatarProperty = new Property<string>();
    public Property<string> OpponentTeamAvatarProperty
    {
        get
        {
            return _privateOpponentTeamAvatarProperty;
        }
    }
    public string OpponentTeamAvatar
    {
        get
        {
            return OpponentTeamAvatarProperty.GetValue();
        }
        set
        {
            OpponentTeamAvatarProperty.SetValue(value);
        }
    }

    /// <summary>
    /// Team fields for the first numbered opponent slot, which go with OpponentName1 and
    /// Opponent1Info.
    /// </summary>
    readonly Property<bool> _privateOpponent1HasTeamProperty = new Property<bool>();
    public Property<bool> Opponent1HasTeamProperty
    {
        get
        {
            return _privateOpponent1HasTeamProperty;
        }
    }
    public bool Opponent1HasTeam
    {
        get
        {
            return Opponent1HasTeamProperty.GetValue();
        }
        set
        {
            Opponent1HasTeamProperty.SetValue(value);
        }
    }

    readonly Property<string> _privateOpponent1TeamNameProperty = new Property<string>();
    public Property<string> Opponent1TeamNameProperty
    {
        get
        {
            return _privateOpponent1TeamNameProperty;
        }
    }
    public string Opponent1TeamName
    {
        get
        {
            return Opponent1TeamNameProperty.GetValue();
        }
        set
        {
            Opponent1TeamNameProperty.SetValue(value);
        }
    }

    readonly Property<string> _privateOpponent1TeamAvatarProperty = new Property<string>();
    public Property<string> Opponent1TeamAvatarProperty
    {
        get
        {
            return _privateOpponent1TeamAvatarProperty;
        }
    }
    public string Opponent1TeamAvatar
    {
        get
        {
            return Opponent1TeamAvatarProperty.GetValue();
        }
        set
        {
            Opponent1TeamAvatarProperty.SetValue(value);
        }
    }

    /// <summary>
    /// Team fields for the second numbered opponent slot, which go with OpponentName2 and
    /// Opponent2Info.
    /// </summary>
    readonly Property<bool> _privateOpponent2HasTeamProperty = new Property<bool>();
    public Property<bool> Opponent2HasTeamProperty
    {
        get
        {
            return _privateOpponent2HasTeamProperty;
        }
    }
    public bool Opponent2HasTeam
    {
        get
        {
            return Opponent2HasTeamProperty.GetValue();
        }
        set
        {
            Opponent2HasTeamProperty.SetValue(value);
        }
    }

    readonly Property<string> _privateOpponent2TeamNameProperty = new Property<string>();
    public Property<string> Opponent2TeamNameProperty
    {
        get
        {
            return _privateOpponent2TeamNameProperty;
        }
    }
    public string Opponent2TeamName
    {
        get
        {
            return Opponent2TeamNameProperty.GetValue();
        }
        set
        {
            Opponent2TeamNameProperty.SetValue(value);
        }
    }

    readonly Property<string> _privateOpponent2TeamAvatarProperty = new Property<string>();
    public Property<string> Opponent2TeamAvatarProperty
    {
        get
        {
            return _privateOpponent2TeamAvatarProperty;
        }
    }
    public string Opponent2TeamAvatar
    {
        get
        {
            return Opponent2TeamAvatarProperty.GetValue();
        }
        set
        {
            Opponent2TeamAvatarProperty.SetValue(value);
        }
    }

    /// <summary>
    /// Team fields for the co-op partner, which go with CoopName, CoopInfo and CoopLevel.
    /// </summary>
    readonly Property<bool> _privateCoopHasTeamProperty = new Property<bool>();
    public Property<bool> CoopHasTeamProperty
    {
        get
        {
            return _privateCoopHasTeamProperty;
        }
    }
    public bool CoopHasTeam
    {
        get
        {
            return CoopHasTeamProperty.GetValue();
        }
        set
        {
            CoopHasTeamProperty.SetValue(value);
        }
    }

    readonly Property<string> _privateCoopTeamNameProperty = new Property<string>();
    public Property<string> CoopTeamNameProperty
    {
        get
        {
            return _privateCoopTeamNameProperty;
        }
    }
    public string CoopTeamName
    {
        get
        {
            return CoopTeamNameProperty.GetValue();
        }
        set
        {
            CoopTeamNameProperty.SetValue(value);
        }
    }

    readonly Property<string> _privateCoopTeamAvatarProperty = new Property<string>();
    public Property<string> CoopTeamAvatarProperty
    {
        get
        {
            return _privateCoopTeamAvatarProperty;
        }
    }
    public string CoopTeamAvatar
    {
        get
        {
            return CoopTeamAvatarProperty.GetValue();
        }
        set
        {
            CoopTeamAvatarProperty.SetValue(value);
        }
    }

    /// <summary>
    /// Levels are ints with one per slot: the player, the co-op partner, and each of the three
    /// opponent slots.
    /// </summary>
    readonly Property<int> _privateMyLevelProperty = new Property<int>();
    public Property<int> MyLevelProperty
    {
        get
        {
            return _privateMyLevelProperty;
        }
    }
    public int MyLevel
    {
        get
        {
            return MyLevelProperty.GetValue();
        }
        set
        {
            MyLevelProperty.SetValue(value);
        }
    }

    readonly Property<int> _privateCoopLevelProperty = new Property<int>();
    public Property<int> CoopLevelProperty
    {
        get
        {
            return _privateCoopLevelProperty;
        }
    }
    public int CoopLevel
    {
        get
        {
            return CoopLevelProperty.GetValue();
        }
        set
        {
            CoopLevelProperty.SetValue(value);
        }
    }

    /// <summary>
    /// OpponentLevel belongs to the single opponent slot, matching OpponentName and OpponentInfo.
    /// </summary>
    readonly Property<int> _privateOpponentLevelProperty = new Property<int>();
    public Property<int> OpponentLevelProperty
    {
        get
        {
            return _privateOpponentLevelProperty;
        }
    }
    public int OpponentLevel
    {
        get
        {
            return OpponentLevelProperty.GetValue();
        }
        set
        {
            OpponentLevelProperty.SetValue(value);
        }
    }

    /// <summary>
    /// Opponent1Level and Opponent2Level go with OpponentName1 and OpponentName2 even though the
    /// digit sits at a different place in the names.
    /// </summary>
    readonly Property<int> _privateOpponent1LevelProperty = new Property<int>();
    public Property<int> Opponent1LevelProperty
    {
        get
        {
            return _privateOpponent1LevelProperty;
        }
    }
    public int Opponent1Level
    {
        get
        {
            return Opponent1LevelProperty.GetValue();
        }
        set
        {
            Opponent1LevelProperty.SetValue(value);
        }
    }

    /// <summary>
    /// This is the last of the per-slot fields. Like all the others, it is a readonly Property
    /// created with the model and never replaced, so a reference taken to it stays current.
    /// </summary>
    readonly Property<int> _privateOpponent2LevelProperty = new Property<int>();
    public Property<int> Opponent2LevelProperty
    {
        get
        {
            return _privateOpponent2LevelProperty;
        }
    }
    public int Opponent2Level
    {
        get
        {
            return Opponent2LevelProperty.GetValue();
        }
        set
        {
            Opponent2LevelProperty.SetValue(value);
        }
    }
}
