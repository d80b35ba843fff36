/*
 * Keeps in-memory lists of reported and blocked user ids. The block list is stored as a JSON array
 * under "BlockList" in the local profile. LoadLocalBlockList reads it, and each new Block rewrites
 * it and refreshes the global and team display messages. Chat pages read blockList to skip
 * senders. Reports go to the server as "ReportUser", and ReportSuccess records the id so a later
 * report of it only shows a dialog.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

public class ReportManager : MonoSingleton<ReportManager>
{
    /// <summary>
    /// Held only in memory, so after a restart an id can be reported again.
    /// </summary>
    List<int> reportList = new List<int>();
    public List<int> blockList = new List<int>();

    public void LoadLocalBlockList()
    {
        this.blockList.Clear();
        string str = MonoSingleton<LocalUserProfileManager>.inst.GetString("BlockList", "[]");
        // A stored value that is not a JSON array gives null and leaves the block list empty;
        // entries are parsed as ints and duplicates are dropped.
        List<object> blockList = MiniJSON.Json.Deserialize(str) as List<object>;
        if (blockList != null)
        {
            for (int i = 0; i < blockList.Count; i++)
            {
                int id = int.Parse(blockList[i].ToString());
                if (!this.blockList.Contains(id))
                {
                    this.blockList.Add(id);
                }
            }
        }
    }

    public void Report(int id)
    {
        if (this.reportList.Contains(id))
        {
            #region CN_WORDS
            ConfirmDialogPage.Show("Info", "-32301", "OK", null, false, null);
            #endregion
        }
        else
        {
            MonoSingleton<Client>.inst.Request("ReportUser",new object[]{id});
        }
    }

    public void ReportSuccess(object obj)
    {
        Dictionary<string, object> ret = obj as Dictionary<string, object>;
        // The response must be a dictionary with a "ReportId" value that parses as an int.
        int id = int.Parse(ret["ReportId"].ToString());
        if (!this.reportList.Contains(id))
        {
            this.reportList.Add(id);
        }

        #region CN_WORDS
        ConfirmDialogPage.Show("Info", "ReportSuccess", "Ok", null, false, null);
        #endregion
    }

    public void Block(int id)
    {
        MyDebug.Debug.Log("Block : " + id);
        // Repeated blocks of the same id skip the save and the refresh.
        if (!this.blockList.Contains(id))
        {
            this.blockList.Add(id);
            MonoSingleton<LocalUserProfileManager>.inst.SetString("BlockList", MiniJSON.Json.Serialize(this.blockList));
            MonoSingleton<LocalUserProfileManager>.inst.Save();
            MonoBehaviourSingleton<AVChatMessageHandler>.inst.RefreshGlobalDisplayMsg();
            MonoBehaviourSingleton<AVChatMessageHandler>.inst.RefreshTeamDisplayMsg();
        }
    }

    public override void Release()
    {

    }
}
