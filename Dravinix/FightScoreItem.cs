/*
 * Holds the values shown in one row of a fight scoreboard: player identity, kill and death counts,
 * level, team details and the row's colours. Each value lives in its own EZData Property object
 * and is exposed twice: once as the Property itself, for a view to bind to, and once as a plain C#
 * property whose getter and setter go through GetValue and SetValue. FightScorePage builds these
 * rows and rewrites their values as scores arrive, so changing a row only means assigning to its
 * plain properties.
 */
using UnityEngine;
using EZData;

public class FightScoreItem : Context
{
    /// <summary>
    /// Every backing Property is readonly and created with the object. A binding made to
    /// UserIDProperty or any sibling therefore stays attached to the same instance for the item's
    /// whole life and sees every later SetValue.
    /// </summary>
    private readonly Property<string> _privateUserIDProperty = new Property<string>();
    
    private readonly Property<string> _privateNameProperty = new Property<string>();
    
    /// <summary>
    /// Counts hold the int default of zero until a page assigns them, and nothing here rejects
    /// negative values.
    /// </summary>
    private readonly Property<int> _privateKillCntProperty = new Property<int>();

    private readonly Property<int> _privateDeadCntProperty = new Property<int>();

    private readonly Property<int> _privateKillPlaneCntProperty = new Property<int>();

    private readonly Property<int> _privateKillShipCntProperty = new Property<int>();
    
    /// <summary>
    /// StateColor, BackgroundColor and LabelColor start as Color's default value, with all four
    /// channels at 0, until assigned.
    /// </summary>
    private readonly Property<Color> _privateStateColorProperty = new Property<Color>();
    
    private readonly Property<Color> _privateBackgroundColorProperty = new Property<Color>();

    private readonly Property<Color> _privateLabelColorProperty = new Property<Color>();
        
    /// <summary>
    /// Level and the team fields are filled only for PvP rows and for the local player's scuffle
    /// row; other rows keep whatever was set before.
    /// </summary>
    private readonly Property<int> _privateLevelProperty = new Property<int>();
        
    /// <summary>
    /// HasTeam is stored on its own rather than derived from TeamName, so whoever fills the row
    /// must keep the two consistent. FightScorePage sets it from whether the team name is empty, or
    /// from the local team state.
    /// </summary>
    private readonly Property<bool> _privateHasTeamProperty = new Property<bool>();
        
    private readonly Property<string> _privateTeamNameProperty = new Property<string>();
        
    private readonly Property<string> _privateTeamAvatarProperty = new Property<string>();
    
    public Property<string> UserIDProperty
    {
        get { return _privateUserIDProperty; }
    }
    
    /// <summary>
    /// In PvP, FightScorePage finds a player's row by comparing this ID with the battle player
    /// list, so each row needs the ID of exactly one player for its counts to update.
    /// </summary>
    public string UserID
    {
        get
        {
            return this.UserIDProperty.GetValue();
        }
        set
        {
            this.UserIDProperty.SetValue(value);
        }
    }
    
    public Property<string> NameProperty
    {
        get { return _privateNameProperty; }
    }

    public string Name
    {
        get
        {
            return this.NameProperty.GetValue();
        }
        set
        {
            this.NameProperty.SetValue(value);
        }
    }
    
    public Property<int> KillCntProperty
    {
        get { return _privateKillCntProperty; }
    }
    
    public int KillCnt
    {
        get
        {
            return this.KillCntProperty.GetValue();
        }
        set
        {
            this.KillCntProperty.SetValue(value);
        }
    }

    public Property<int> DeadCntProperty
    {
        get { return _privateDeadCntProperty; }
    }

    public int DeadCnt
    {
        get
        {
            return this.DeadCntProperty.GetValue();
        }
        set
        {
            this.DeadCntProperty.SetValue(value);
        }
    }

    public Property<int> KillPlaneCntProperty
    {
        get { return _privateKillPlaneCntProperty; }
    }

    public int KillPlaneCnt
    {
        get
        {
            return this.KillPlaneCntProperty.GetValue();
        }
        set
        {
            this.KillPlaneCntProperty.SetValue(value);
        }
    }

    public Property<int> KillShipCntProperty
    {
        get { return _privateKillShipCntProperty; }
    }

    public int KillShipCnt
    {
        get
        {
            return this.KillShipCntProperty.GetValue();
        }
        set
        {
            this.KillShipCntProperty.SetValue(value);
        }
    }

    public Property<Color> StateColorProperty
    {
        get { return _privateStateColorProperty; }
    }
    
    public Color StateColor
    {
        get
        {
            return this.StateColorProperty.GetValue();
        }
        set
        {
            this.StateColorProperty.SetValue(value);
        }
    }
    
    public Property<Color> BackgroundColorProperty
    {
        get { return _privateBackgroundColorProperty; }
    }
    
    public Color BackgroundColor
    {
        get
        {
            return this.BackgroundColorProperty.GetValue();
        }
        set
        {
            this.BackgroundColorProperty.SetValue(value);
        }
    }

    public Property<Color> LabelColorProperty
    {
        get { return _privateLabelColorProperty; }
    }

    public Color LabelColor
    {
        get
        {
            return this.LabelColorProperty.GetValue();
        }
        set
        {
            this.LabelColorProperty.SetValue(value);
        }
    }
    
    public Property<int> LevelProperty
    {
        get { return _privateLevelProperty; }
    }
    
    public int Level
    {
        get
        {
            return this.LevelProperty.GetValue();
        }
        set
        {
            this.LevelProperty.SetValue(value);
        }
    }
    
    public Property<bool> HasTeamProperty
    {
        get { return _privateHasTeamProperty; }
    }

    public bool HasTeam
    {
        get
        {
            return this.HasTeamProperty.GetValue();
        }
        set
        {
            this.HasTeamProperty.SetValue(value);
        }
    }
    
    public Property<string> TeamNameProperty
    {
        get { return _privateTeamNameProperty; }
    }

    public string TeamName
    {
        get
        {
            return this.TeamNameProperty.GetValue();
        }
        set
        {
            this.TeamNameProperty.SetValue(value);
        }
    }
    
    public Property<string> TeamAvatarProperty
    {
        get { return _privateTeamAvatarProperty; }
    }
    
    public string TeamAvatar
    {
        get
        {
            return this.TeamAvatarProperty.GetValue();
        }
        set
        {
            this.TeamAvatarProperty.SetValue(value);
        }
    }
}
