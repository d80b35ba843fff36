/*
 * Extends unit action setup: after base initialization, casts Keeper to BatteryHierarchyKeeper and
 * caches its VirtualBarrel for subclasses.
 */
using ExitGames.Client.Photon;
using System;
using System.Collections.Generic;
using Dravinix;
using UnityRandom = UnityEngine.Random;

public abstract class BatteryActionBase : MirrorActionBase
{
    protected BatteryHierarchyKeeper BatteryHierarchyKeeper;
	protected VirtualBarrel VirtualBarrel;
    public override void InitUnitAction(UnitManager unitManager, Dictionary<byte, object> parameters)
    {
        base.InitUnitAction(unitManager, parameters);
        BatteryHierarchyKeeper = Keeper as BatteryHierarchyKeeper;
        // If Keeper is another type, the cast yields null and VirtualBarrel stays unset.
        if(BatteryHierarchyKeeper != null)
        {
            VirtualBarrel = BatteryHierarchyKeeper.VirtualBarrel;
        }
    }
}
