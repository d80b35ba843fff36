/*
 * Ranks every player in a melee match by floored score alone, overriding the base ranking that
 * also weighs whether a player is alive. It sorts the shared player list in place and numbers
 * ranks from 1 in that order, and does nothing once ranks are frozen.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Photon;

public class MeleeController : SCController
{
    public override void UpdateRank()
    {
        if (isFreezeRank)
        {
            return;
        }
        // Stamping the time makes the base Update wait a full interval before ranking again.
        _lastUpdateTime = Time.realtimeSinceStartup;
        List<PlayerAgent> allPlayers = MonoSingleton<BattlefieldMgr>.Inst.AllPlayers;
        allPlayers.Sort(MeleeController.CompareRank);
        int num = 1;
        foreach (PlayerAgent playerAgent in MonoSingleton<BattlefieldMgr>.Inst.AllPlayers)
        {
            playerAgent.Rank = num++;
        }
    }

    private static int CalcRankSortWeight(PlayerAgent playerAgent)
    {
        return Mathf.FloorToInt(playerAgent.Score);
    }

    /// <summary>
    /// Higher floored score ranks first; ties go to higher total damage, then to the lower hash
    /// code, so the order stays stable.
    /// </summary>
    private static int CompareRank(PlayerAgent x, PlayerAgent y)
    {
        int weightX = MeleeController.CalcRankSortWeight(x);
        int weightY = MeleeController.CalcRankSortWeight(y);
        if (weightX == weightY)
        {
            if (Mathf.Approximately(x.TotalDamage, y.TotalDamage))
            {
                return x.HashCode - y.HashCode;
            }
            return y.TotalDamage.CompareTo(x.TotalDamage);
        }
        // Example: weights 120 and 95 return -1 for x=120, so the 120 player sorts first.
        return weightY > weightX ? 1 : -1;
    }
}
