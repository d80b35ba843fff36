/*
 * Ranks players in online matches. It re-sorts the shared player list and numbers ranks from 1
 * when battlefield info arrives, at game over, and from Update once per second of real time.
 * Living players rank by floored score above all dead players, and dead players rank by how late
 * they died. FreezeRank replaces this with server-given ranks and stops all later re-ranking.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Dravinix;
using Photon;

public class SCController : BaseOnlineMissionController
{
    protected bool isFreezeRank;

    private float _updateInterval = 1f;

    protected float _lastUpdateTime;

    public override void UpdateBattlefieldInfo(Dictionary<byte, int> info)
    {
        UpdateRank();
    }

    protected override void Update()
    {
        base.Update();
        // Realtime keeps the one-second re-rank going even when the time scale is slowed or zero.
        if (Time.realtimeSinceStartup - _lastUpdateTime >= _updateInterval)
        {
            UpdateRank();
        }
    }

    protected override void GameOver()
    {
        base.GameOver();
        UpdateRank();
    }

    public virtual void UpdateRank()
    {
        if (isFreezeRank)
        {
            return;
        }
        _lastUpdateTime = Time.realtimeSinceStartup;
        List<PlayerAgent> allPlayers = MonoSingleton<BattlefieldMgr>.Inst.AllPlayers;
        allPlayers.Sort(SCController.CompareRank);
        int num = 1;
        foreach (PlayerAgent playerAgent in MonoSingleton<BattlefieldMgr>.Inst.AllPlayers)
        {
            playerAgent.Rank = num++;
        }
    }

    public void FreezeRank(Dictionary<string, object> miscStatus)
    {
        Dictionary<string, object> dictionary = Dravinix.DataUtil.TryGetDictionary(miscStatus, "battle");
        List<PlayerAgent> allPlayers = MonoSingleton<BattlefieldMgr>.Inst.AllPlayers;
        foreach (PlayerAgent playerAgent in allPlayers)
        {
            string key = playerAgent.HashCode.ToString();
            playerAgent.Rank = Dravinix.DataUtil.TryGetInt(dictionary, key, 0);
        }
        // Players missing from the battle table get rank 0 and sort to the front.
        allPlayers.Sort((x, y) => x.Rank - y.Rank);
        isFreezeRank = true;
    }

    private static int CalcRankSortWeight(PlayerAgent playerAgent)
    {
        int result = 0;
        if (playerAgent.IsAlive)
        {
            result = Mathf.FloorToInt(playerAgent.Score);
        }
        else
        {
            // Example: dying at DieTime 5000 gives -3595000, which is below any living player
            // scoring 0 or more and above a player who died at 3000.
            result = -3600000 + playerAgent.DieTime;
        }
        return result;
    }

    private static int CompareRank(PlayerAgent x, PlayerAgent y)
    {
        int weightX = SCController.CalcRankSortWeight(x);
        int weightY = SCController.CalcRankSortWeight(y);
        if (weightX == weightY)
        {
            if (Mathf.Approximately(x.TotalDamage, y.TotalDamage))
            {
                return x.HashCode - y.HashCode;
            }
            return y.TotalDamage.CompareTo(x.TotalDamage);
        }
        // Unequal weights put the larger one first; equal weights fall back to higher total
        // damage, then to lower hash code.
        return weightY > weightX ? 1 : -1;
    }
}
