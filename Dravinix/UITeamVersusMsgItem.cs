/*
 * Team chat item for a versus entry. It holds server, room, battle and game mode fields, plus a
 * bindable plane name, button visibility and mode label.
 */
using UnityEngine;

public class UITeamVersusMsgItem : UITeamChatMsgItem
{
    public string ServerId;
    public string RoomName;
    public string BattleId;
    public GameModes GameMode;

    #region Model
    private readonly EZData.Property<string> _privateCurrentPlaneProperty = new EZData.Property<string>();
    public EZData.Property<string> CurrentPlaneProperty
    {
        get
        {
            return _privateCurrentPlaneProperty;
        }
    }
    public string CurrentPlane {
        get { return CurrentPlaneProperty.GetValue(); }
        set { CurrentPlaneProperty.SetValue(value); }
    }

    /// <summary>
    /// This ButtonVisible is declared separately from the one on UITeamRequestMsgItem. The two are
    /// distinct properties on sibling classes, and both gate their own click handlers.
    /// </summary>
    private readonly EZData.Property<bool> _privateButtonVisibleProperty = new EZData.Property<bool>();
    public EZData.Property<bool> ButtonVisibleProperty
    {
        get
        {
            return _privateButtonVisibleProperty;
        }
    }
    public bool ButtonVisible {
        get { return ButtonVisibleProperty.GetValue(); }
        set { ButtonVisibleProperty.SetValue(value); }
    }
    

    private readonly EZData.Property<string> _privateGameModeLabelProperty = new EZData.Property<string>();
    public EZData.Property<string> GameModeLabelProperty
    {
        get
        {
            return _privateGameModeLabelProperty;
        }
    }
    public string GameModeLabel {
        get { return GameModeLabelProperty.GetValue(); }
        set { GameModeLabelProperty.SetValue(value); }
    }

    #endregion


    public void ClickStart()
    {
        if (ButtonVisible)
        {
        }
    }
}
