/*
 * Tracks which bulletins the player has checked and decides which active bulletins are shown.
 * LoadProfile fills the checked-id list from server content. GetAllNeedDisplayBulletin filters the
 * config's active bulletins against that list and against a per-bulletin hide deadline kept in
 * local prefs under "Bulletin_" plus the id. CheckBulletin writes that deadline and sends a
 * CheckBulletin request. On success, HandleAfterServerResponse shows the bulletin's reward popup
 * if the notice page is open.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using UnityEngine;

namespace Dravinix
{
    public class BulletinProfile : IBulletinProfile
    {
        /// <summary>
        /// Ids of checked bulletins; within this class only LoadProfile fills it.
        /// </summary>
        private List<int> allCheckedBulletin = new List<int>();
     

        public void LoadProfile(List<object> content)
        {
            // Cleared first so a reload replaces the list rather than appending to it; if a value
            // fails to convert, the catch below keeps the ids added before it.
            allCheckedBulletin.Clear();
            try
            {
                var rawIdList = content as List<object>;
                if (rawIdList != null)
                {
                    foreach (object rawId in rawIdList)
                    {
                        allCheckedBulletin.Add(Convert.ToInt32(rawId));
                    }
                }
            }catch(Exception)
            {
            }
        }

        public bool IsBulletinChecked(int id)
        {
            return allCheckedBulletin.Contains(id);
        }

        public List<BulletinCfgItem> GetAllNeedDisplayBulletin()
        {
            DateTime clientNowTime = TimeManager.Inst.ClientTrustyNowTime;
            List<BulletinCfgItem> allActiveBulletin = CfgDataCollection.GetBulletinCfgData().GetAllActiveBulletin(clientNowTime);

            List<BulletinCfgItem> furtherScreenActiveBltList = new List<BulletinCfgItem>();

            foreach (BulletinCfgItem bltItem in allActiveBulletin)
            {
                bool needHide = false;

                // Bulletins tagged Rename are shown only when RegisterBeforeVer500 is true.
                if (bltItem.tag == "Rename" && !ProfileMgr.GameEtcProfile.RegisterBeforeVer500)
                    continue;

                // A checked bulletin with hideAfterCheck above zero is hidden once its stored
                // deadline has passed, or at once if this device has no stored deadline. Unchecked
                // bulletins, and those with hideAfterCheck of zero or less, always pass.
                if (IsBulletinChecked(bltItem.id) && bltItem.hideAfterCheck > 0)
                {
                    string key = "Bulletin_" + bltItem.id;
                    if(ProfileMgr.LocalUserProfile.Prefs.HasKey(key))
                    {
                        // The pref holds seconds since UNIX_START, so 1000 means UNIX_START plus
                        // 1000 s; the bulletin stays visible until the trusted client time passes
                        // that point.
                        float thisRecordHideEndTimeDelta = ProfileMgr.LocalUserProfile.Prefs.GetFloat(key, 0);
                        var thisRecordHideEndTime = TimeManager.UNIX_START.AddSeconds(thisRecordHideEndTimeDelta);
                        if(clientNowTime > thisRecordHideEndTime)
                        {
                            needHide = true;
                        }
                    }
                    else
                    {
                        needHide = true;
                    }
                }
                
                if(!needHide)
                    furtherScreenActiveBltList.Add(bltItem);
            }

            return furtherScreenActiveBltList;
        }

        public void CheckBulletin(int id)
        {
            // An already-checked id returns at once: no request is sent and any stored deadline is
            // left as it was.
            if (allCheckedBulletin.Contains(id))
            {
                return;
            }

            BulletinCfgItem bltCfg = CfgDataCollection.GetBulletinCfgData().GetBulletinCfgItem(id);
            if (bltCfg == null)
            {
                return;
            }
            
            DateTime nowTime = TimeManager.Inst.ClientTrustyNowTime;
            var unixStartSpan = nowTime - TimeManager.UNIX_START;
            // Deadline = now in seconds since UNIX_START plus hideAfterCheck; for example, now
            // 5000 s and hideAfterCheck 3600 gives 8600, which GetAllNeedDisplayBulletin later
            // compares against.
            double thisRecordHideEndTimeDelta = unixStartSpan.TotalSeconds + bltCfg.hideAfterCheck;
            string key = "Bulletin_" + bltCfg.id;
            ProfileMgr.LocalUserProfile.Prefs.SetFloat(key, (float)thisRecordHideEndTimeDelta);

            // The continuation runs on the caller's synchronization context, so the page calls in
            // the handler run there too. Exceptions, including those rethrown by task.Result, are
            // logged rather than thrown.
            Client.Request("CheckBulletin", new object[]{id}).ContinueWith(task =>
            {
                try
                {
                    if (task.Result.Success)
                    {
                        HandleAfterServerResponse(id);
                    }
                }
                catch (Exception e)
                {
                    Debug.LogError(e.StackTrace);
                }
            }, TaskScheduler.FromCurrentSynchronizationContext());
        }

        void HandleAfterServerResponse(int id)
        {
            BulletinCfgItem bltCfg = CfgDataCollection.GetBulletinCfgData().GetBulletinCfgItem(id);
            if (bltCfg == null)
            {
                return;
            }

            // The reward popup appears only while Task_NoticePage is active; otherwise a
            // successful response has no visible effect here.
            if (PageMgr.IsPageActice("Task_NoticePage"))
            {
                var strRwd = bltCfg.reward;
                if (!string.IsNullOrEmpty(strRwd))
                {
                    var listRwd = new List<ChestRewardResponseItem>();
                    // Reward text is comma-separated resId:amount pairs; "a:10,b:2" yields two
                    // items with amounts 10 and 2. A pair without a colon or with a non-numeric
                    // amount throws into the continuation's catch.
                    var strList = bltCfg.reward.Split(',');
                    for (int i = 0; i < strList.Length; ++i)
                    {
                        var single = strList[i].Split(':');
                        var item = new ChestRewardResponseItem();
                        item.resId = single[0];
                        item.amount = int.Parse(single[1]);
                        listRwd.Add(item);
                    }

                    PageMgr.ShowPopPage("PopPage_ShowReward", PageParam.Hash("rewardList", listRwd));
                }
            }
        }
    }

}
