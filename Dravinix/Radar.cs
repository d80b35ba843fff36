using System.Collections.Generic;
using UnityEngine;
using Dravinix;

/// <summary>
/// The radar of the battle HUD: it holds the arrows toward the other units, the flags and the
/// warships under RadarObj.
/// </summary>
public class Radar : MonoSingleton<Radar>
{
    public Transform RadarObj;

    /// <summary>
    /// Set while a missile is coming at the player.
    /// </summary>
    public static bool isIncoming;

    private readonly Dictionary<UnitArrow, UnitManager> unitArrows = new Dictionary<UnitArrow, UnitManager>();

    /// <summary>
    /// Arrows are shown while the radar itself is shown.
    /// </summary>
    public static bool NeedDisplayArrows()
    {
        return Exist() && Inst.RadarObj != null && Inst.RadarObj.gameObject.activeInHierarchy;
    }

    protected override void Construct()
    {
        if (RadarObj == null)
            RadarObj = transform;
        Messenger<UnitManager>.AddListener("UnitInit", OnUnitInit);
    }

    public override void Release()
    {
        Messenger<UnitManager>.RemoveListener("UnitInit", OnUnitInit);
    }

    /// <summary>
    /// Every unit but the player's own gets an arrow once the player's unit exists.
    /// </summary>
    private void OnUnitInit(UnitManager unit)
    {
        var player = BattleContext.PlayerUnitManager;
        if (player == null || unit == player)
            return;
        var arrow = Instantiate(Loader.ArrowRadarLoader(), RadarObj, false);
        arrow.SetUpRadarArrow(player, unit);
        unitArrows[arrow] = unit;
    }

    /// <summary>
    /// Unit arrows show only living units; an arrow whose unit is gone is removed.
    /// </summary>
    private void Update()
    {
        var gone = new List<UnitArrow>();
        foreach (var pair in unitArrows)
        {
            if (pair.Key == null || pair.Value == null)
                gone.Add(pair.Key);
            else if (NeedDisplayArrows() && pair.Value.IsAlive)
                pair.Key.UpdateArror();
            else
                pair.Key.transform.localPosition = new Vector3(0, -200000, 0);
        }
        foreach (var arrow in gone)
        {
            unitArrows.Remove(arrow);
            if (arrow != null)
                Destroy(arrow.gameObject);
        }
    }

    public void RegisterFlag(FlagHierarchyKeeper flagKeeper)
    {
        var arrow = Instantiate(Loader.FlagArrowRadarLoader(), RadarObj, false);
        arrow.SetUpRadarArrow(flagKeeper);
    }

    public void RegisterShip(Warship warship)
    {
        var arrow = Instantiate(Loader.ShipArrowRadarLoader(), RadarObj, false);
        arrow.SetUpRadarArrow(BattleContext.PlayerUnitManager, warship);
    }
}
