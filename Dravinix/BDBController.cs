/*
 * Tracks a four-part camp score pushed in from battlefield updates, and announces the loss of a
 * base when a building unit is destroyed. UpdateBattlefieldInfo replaces all four scores from one
 * byte-keyed dictionary. OnUnitDestroy lets the base controller handle the unit first, then looks
 * up the attacker and plays a hint sound with a kill message.
 */
using System.Collections.Generic;
using Photon;
using Dravinix;

public class BDBController : BaseOnlineMissionController, ICampScore
{
    public int RedScore { get; private set; }

    public int BlueScore { get; private set; }

    [ShowInInspector]
    public int RedScoreThisRound { get; private set; }

    [ShowInInspector]
    public int BlueScoreThisRound { get; private set; }

    public override void UpdateBattlefieldInfo(Dictionary<byte, int> info)
    {
        // All four keys must be present: the dictionary indexer throws on a missing key, and any
        // score assigned before that point keeps its new value.
        RedScore = info[PhotonConst.RedCampScore];
        BlueScore = info[PhotonConst.BlueCampScore];
        RedScoreThisRound = info[PhotonConst.RedCampScoreThisRound];
        BlueScoreThisRound = info[PhotonConst.BlueCampScoreThisRound];
    }

    protected override void OnUnitDestroy(UnitManager unitManager)
    {
        base.OnUnitDestroy(unitManager);

        if (unitManager.UnitType == Dravinix.UnitType.Building)
        {
            int lastAttackHashCode = unitManager.Action.LastAttackHashCode;
            // If no unit matches the recorded last-attack hash, the method ends without any
            // warning.
            UnitManager attacker = BattleContext.GetUnit(lastAttackHashCode);
            if (attacker != null)
            {
                string baseName = string.Empty;

                int unitFlag = unitManager.UnitFlag;
                BaseGuardBattleUnitCfgData cfgData = CfgDataCollection.GetBaseGuardBattleUnitCfgData();
                int buildingType = cfgData.GetBuildingType(BattleContext.TerrainName, unitFlag);
                // Only these three building types count as a base; any other type leaves baseName
                // empty, so the check below skips the message.
                if (buildingType == (int)BaseGuardBattleUnitType.Volcano
                    || buildingType == (int)BaseGuardBattleUnitType.Mainframe
                    || buildingType == (int)BaseGuardBattleUnitType.Vessel)
                {
                    baseName = LanguageManager.GetValue("Base");
                }

                if (!string.IsNullOrEmpty(baseName))
                {
                    string killer;
                    string dead;
                    bool killerIsMate = false;
                    bool deadIsMate = false;

                    // The base is always the victim; the branches only choose the killer text and
                    // the side flag. The local player shows the profile alias, a teammate shows
                    // its nickname, and any other attacker flags the victim as the mate instead of
                    // the killer.
                    if (attacker.IsCurrentPlayer)
                    {
                        killer = Singleton<UserProfile>.Inst.UserAlias;
                        dead = baseName;
                        killerIsMate = true;
                    }
                    else if (BattleContext.IsPlayerTeamate(attacker.Camp))
                    {
                        killer = attacker.NickName;
                        dead = baseName;
                        killerIsMate = true;
                    }
                    else
                    {
                        killer = attacker.NickName;
                        dead = baseName;
                        deadIsMate = true;
                    }

                    WarnBuildingDestroy(killer, dead, killerIsMate, deadIsMate);
                }
            }
        }
    }

    private void WarnBuildingDestroy(string killer, string dead, bool killerIsMate, bool deadIsMate)
    {
        UnitsAudioHelper.PlayeUIClip("IngameBaseHint");
        TextManager.Inst.ShowFlagInfo(Dravinix.LocalizeUtils.GetKillInfo(killer, dead, killerIsMate, deadIsMate, false));
    }
}
