/*
 * Drives one radar arrow that points from the player's unit to a target unit, with an arrow sprite
 * for teammate or enemy and an optional type icon over a background. SetUpRadarArrow picks the
 * source and target transforms and chooses the icon from the target's unit type and the game mode.
 * The UpdateArror override then refreshes the icon in the flag-capture mode each time the arrow is
 * visible. SetUpIcon and DisableIcon are the only places that turn the icon images on or off.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Dravinix;

public class UnitArrow : Arrow {
    //雷达图标对应的标志
    public Image Arrow;
    public Image WhatIcon;
    public Image WhatIconBg;
    //箭头的目标实体
    UnitManager _targetUnit;
    UnitManager _playerUnit;
    //给实体装备雷达箭头
    public void SetUpRadarArrow(UnitManager playerUnit, UnitManager targetUnit)
    {
        this._targetUnit = targetUnit;
        this._playerUnit = playerUnit;
        ArrowType = ArrowType.RadarArrow;
        Src = playerUnit.Keeper != null ? playerUnit.Keeper.Model : playerUnit.transform;
        Target =targetUnit.Keeper != null ? targetUnit.Keeper.Root : targetUnit.transform;
        if (Application.isEditor)
        {
            // In the editor the object is named after the target's hash code and camp.
            gameObject.name = "UnitArrow("+targetUnit.HashCode + ")(" + targetUnit.Camp + ")";
        }
        SetUpArrow(CampHelper.IsTeammate(playerUnit.Camp, targetUnit.Camp));

        
        // Plane icons are hidden unless the target is a boss AI plane with UnitFlag 1. Unit types
        // not handled below keep whatever icon state they already had.
        if (targetUnit.UnitType == Dravinix.UnitType.Plane)
        {
            DisableIcon();
            AIPlaneAction aiAction = targetUnit.Action as AIPlaneAction;
            if (aiAction != null && PropertyCfg.IsBossNpcPlane(aiAction.AiID) && targetUnit.UnitFlag == 1)
            {
                    SetUpIcon("Icon_Boss_Plane", "Radar_Enemy_2");
            }

        }
        else if (targetUnit.UnitType == Dravinix.UnitType.CannonBattery ||
            targetUnit.UnitType == Dravinix.UnitType.MissileBattery ||
            targetUnit.UnitType == Dravinix.UnitType.Building)
        {
            // In the PHOTON_ACT_BDB mode, batteries get no icon and setup ends here, while
            // buildings still get the base icon.
            if (BattleContext.GameMode == GameMode.PHOTON_ACT_BDB)
            {
                if (targetUnit.UnitType == Dravinix.UnitType.CannonBattery ||
                    targetUnit.UnitType == Dravinix.UnitType.MissileBattery)
                {
                    DisableIcon();
                    return;
                }
            }

            string iconName = null;
            switch (targetUnit.UnitType)
            {
                case Dravinix.UnitType.CannonBattery:
                    iconName = "Icon_Anti-aircraft_gun";
                    break;
                case Dravinix.UnitType.MissileBattery:
                    iconName = "Icon_Air_defense_missile";
                    break;
                case Dravinix.UnitType.Building:
                    iconName = "Icon_Base";
                    break;
                default:
                    break;
            }
            if (iconName != null)
            {
                SetUpIcon(iconName, CampHelper.IsTeammate(playerUnit.Camp, targetUnit.Camp) ? "Radar_Teammate_2" : "Radar_Enemy_2");
            }
        }
        
    }
    /// <summary>
    /// Keeps the base visibility result and returns it unchanged. In the PHOTON_ACT_CFB mode, a
    /// visible arrow shows the flag icon while the target carries the flag and hides the icon
    /// otherwise.
    /// </summary>
    public override bool UpdateArror()
    {
        var isVisiable = base.UpdateArror();
        if (isVisiable)
        {
            if(BattleContext.GameMode == GameMode.PHOTON_ACT_CFB && _targetUnit != null)
            {
                if (_targetUnit.CaptureFlag)
                {
                    SetUpIcon("Icon_Flag", !CampHelper.IsTeammate(_playerUnit.Camp, _targetUnit.Camp) ? "Radar_Teammate_2" : "Radar_Enemy_2");
                }
                else
                {
                    DisableIcon();
                }
            }
        }
        return isVisiable;
    }
    /// <summary>
    /// Assigns a sprite and resizes only when it differs from the current one, so calling this
    /// every frame does not reset sizes every frame; it always leaves both images enabled.
    /// </summary>
    public void SetUpIcon(string icon, string iconBg)
    {
        var spIconBg = MonoSingletonAC<SpriteCache>.Inst.GetSprite(iconBg);
        if (WhatIconBg.sprite != spIconBg)
        {
            WhatIconBg.sprite = spIconBg;
            WhatIconBg.SetNativeSize();
        }
        var spIcon = MonoSingletonAC<SpriteCache>.Inst.GetSprite(icon);
        if (WhatIcon.sprite != spIcon)
        {
            WhatIcon.sprite = spIcon;
            WhatIcon.SetNativeSize();
        }
        WhatIconBg.enabled = WhatIcon.enabled = true;
    }
    /// <summary>
    /// Only the arrow sprite is switched between the teammate and enemy versions.
    /// </summary>
    public void SetUpArrow(bool isTeammate)
    {
        this.Arrow.sprite = MonoSingletonAC<SpriteCache>.Inst.GetSprite(isTeammate ? "Radar_Teammate" : "Radar_Enemy");
    }
    public void DisableIcon()
    {
        WhatIconBg.enabled = WhatIcon.enabled = false;
    }
}
