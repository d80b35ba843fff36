/*
 * Checks each server region's availability, then opens the server selection page. ShowSelectServer
 * waits for CheckServerState, which starts one AppUpdateMgr check per region and records each
 * result in ServerStates as Fluent or Maintain. GetServerState reads that map and reports Fluent
 * for a region with no entry.
 */
using GameFramework;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using VelviVo;

public enum ServerState
{
    Fluent,//通畅
    Maintain//维护
}

public class ServerMgr : MonoSingletonAC<ServerMgr>
{
    public Dictionary<ServerRegion, ServerState> ServerStates = new Dictionary<ServerRegion, ServerState>(2, new ServerRegionComparer());

    public List<ServerRegion> ServerRegions = new List<ServerRegion>(2) { ServerRegion.Development, ServerRegion.Production };

    IEnumerator CheckServerState()
    {
        AppUpdateMgr appUpdateMgr = FindObjectOfType<AppUpdateMgr>();
        // Each callback writes its result under the region its check was started for.
        foreach (ServerRegion region in ServerRegions)
        {
            ServerRegion area = region;
            StartCoroutine(appUpdateMgr.CheckAppState(region, delegate (bool available, string reason)
            {
                if (available)
                {
                    ServerStates[area] = ServerState.Fluent;
                }
                else
                {
                    ServerStates[area] = ServerState.Maintain;
                }
            }));
        }

        float usedTime = 0;
        // Waits until every region has an entry or 5 seconds of unscaled time pass, then marks all
        // regions Fluent. Entries from an earlier call already count, so a later call ends without
        // waiting.
        while (ServerStates.Count < ServerRegions.Count)
        {
            yield return null;
            usedTime += Time.unscaledDeltaTime;
            if (usedTime > 5)
            {
                foreach (var item in ServerRegions)
                {
                    ServerStates[item] = ServerState.Fluent;
                }
                break;
            }
        }
    }

    public ServerState GetServerState(ServerRegion region)
    {
        if (ServerStates.ContainsKey(region))
        {
            return ServerStates[region];
        }

        return ServerState.Fluent;
    }
    
    /// <summary>
    /// 展示切换服务器页面
    /// </summary>
    /// <param name="action"></param>
    /// <returns></returns>
    public IEnumerator ShowSelectServer(System.Action action)
    {
        yield return StartCoroutine(CheckServerState());

        SelectServerPage page = PageMgr.ShowBasePage("SelectServerPage") as SelectServerPage;

        if (page != null)
        {
            // The action is handed to the page only when PageMgr returns a SelectServerPage.
            page.StartAction = action;
        }
    }

    protected override void Construct()
    {
    }

    public override void Release()
    {
    }
}
