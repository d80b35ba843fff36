/*
 * Batches request strings and sends them to the configured server as one JSON-RPC form post, one
 * batch at a time. Callers add strings through InsertPrimaryQueue; when no batch is running,
 * CheckPrimaryQuene renames the user's data file to a backup, drains the queue into an array and
 * starts Connect. After a reply that parses, the backup is deleted and the queue is checked again,
 * so strings added during a request go out as the next batch. After an error, a timeout or an
 * unparsed reply, ConnectFailed shows a retry page that resends the same batch.
 */
using UnityEngine;
using Dravinix;
using System;
using System.IO;
using System.Collections;
using System.Collections.Generic;
    
public class ServerHelper : MonoSingleton<ServerHelper>
{
    public List<string> primaryQueue = new List<string>();
    /// <summary>
    /// ORed across inserts, so a batch shows the mask page if any insert that fed it asked for it.
    /// </summary>
    public bool primaryQueueWithMask = false;
    /// <summary>
    /// Stays true from the start of Connect through any failure and retry until a reply parses, so
    /// inserts made meanwhile only queue.
    /// </summary>
    public bool running = false;
    public bool connecting = false;
    public void InsertPrimaryQueue(string[] data, bool withMask)
    {
        primaryQueue.AddRange(data);
        primaryQueueWithMask |= withMask;
        if (!running)
        {
			
            CheckPrimaryQuene();
        }
    }

    /// <summary>
    /// Deletes any older backup first because File.Move throws when the target already exists; the
    /// backup is removed only after a reply parses.
    /// </summary>
    void MovePrimaryData()
    {
        var serverDataPath = System.IO.Path.Combine(Application.persistentDataPath, Identifys.UserId);
        if (System.IO.File.Exists(serverDataPath))
        {
            var serverDataPathBak = System.IO.Path.Combine(Application.persistentDataPath, "~" + Identifys.UserId);
            if (System.IO.File.Exists(serverDataPathBak))
            {
                System.IO.File.Delete(serverDataPathBak);
            }
            System.IO.File.Move(serverDataPath, serverDataPathBak);
        }
    }

    void CheckPrimaryQuene()
    {
        if (primaryQueue.Count > 0)
        {
            MovePrimaryData();
            // Copying and then clearing means strings inserted while this request is pending stay
            // in the queue for the next batch.
            var temp = new string[primaryQueue.Count];
            primaryQueue.CopyTo(temp);
            primaryQueue.Clear();
            StartCoroutine(Connect(temp, primaryQueueWithMask));

            // Connect has already received the flag as an argument, so resetting it here only
            // affects later batches.
            primaryQueueWithMask = false;
        }

    }

    IEnumerator Connect(string[] data, bool withMask)
    {
        if (withMask)
        {
            MonoSingleton<PageController>.inst.ShowPopPage("MaskPage", UIDataUtils.Hash("depth", 1000, "block", true));
        }
        connecting = true;
        running = true;
        var form = new WWWForm();
        form.AddField("version", MonoSingleton<GameConfigManager>.inst.Config.CurrentConfig.version);
        form.AddField("platform", MonoSingleton<GameConfigManager>.inst.Config.CurrentConfig.platform.ToString());
        form.AddField("language", MonoBehaviourSingleton<LanguageManager>.inst.Language.ToString());
        var RPCData = JsonRPC.ConstructJSONRPC("GameLogic:HandleRequest", MonoBehaviourSingleton<TimeManager>.inst.ServerTime_MS, data);
        form.AddField("RPCData", RPCData);
        var www = new WWW(MonoSingleton<GameConfigManager>.inst.Config.CurrentConfig.URL, form);

        float s = Time.realtimeSinceStartup;
        while (!www.isDone)
        {
            // Uses real time, so the timeout ignores Time.timeScale; with the 60 second fallback,
            // a request started at 10s is abandoned at 70s.
            if ((Time.realtimeSinceStartup - s) >= (DataMgrSingleton<GameEtcCfgMgr>.IsExist ? DataMgrSingleton<GameEtcCfgMgr>.Inst.WWWTimeOut : 60f))
            {
                break;
            }
            yield return null;
        }

        if (withMask)
        {
            MonoSingleton<PageController>.inst.HidePage("MaskPage");
        }
        MyDebug.Debug.Log(www.url);
        connecting = false;
        // isDone can only be false here when the loop above broke on the timeout.
        if (www.isDone)
        {
            if (www.error != null)
            {

                MyDebug.Debug.LogError("www error : " + www.error + "\n" + www.url);

                StartCoroutine(ConnectFailed(data, withMask));

            }
            else
            {
                MyDebug.Debug.Log(www.text);
                bool success = JsonRPC.ParseJSONRPC(MonoSingleton<RPCModelServer>.inst, www.text);
                // An answer that does not parse keeps the backup and the requests, as a failed
                // connection does.
                if (!success)
                {
                    StartCoroutine(ConnectFailed(data, withMask));
                    yield break;
                }
                // Cleared before the next check so that later inserts can start a batch
                // themselves.
                running = false;
                CleanPrimary();
                CheckPrimaryQuene();
            }
        }
        else
        {
            MyDebug.Debug.LogError("www error : time out \n" + www.url);
            StartCoroutine(ConnectFailed(data, withMask));
        }

    }

    /// <summary>
    /// Waits while IsInLevel3 is true and while a battle exists whose over page is not ready; Retry
    /// calls Connect again with the same batch, and running stays true until then.
    /// </summary>
    IEnumerator ConnectFailed(string[] data, bool withMask)
    {
        while (LevelManager.IsInLevel3())
        {
            yield return null;
        }
        while (BattleManager.Exist() && !BattleManager.Inst.OverPageReady)
        {
            yield return null;
        }
        ConnectFailedPage.Show("ConnectFailed", "ConnectFailedMsg", "Retry", ()=> StartCoroutine(Connect(data, withMask)), iTween.Hash("block", true, "depth", 1010));
    }

    void CleanPrimary()
    {
        MyDebug.Debug.Log("CleanSanbox");
        var s = System.IO.Path.Combine(Application.persistentDataPath, "~" + Identifys.UserId);
        if (File.Exists(s))
        {
            File.Delete(s);
        }
    }

    public override void Release()
    {
    }
}
