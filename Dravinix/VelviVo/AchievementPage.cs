/*
 * Fills the page model's achievement item list with one row for each achievement tag that has an
 * active achievement. It then scrolls the grid toward the first row whose OpreateActive is 1.
 * OnBringIn subscribes to "UserProfileUpdated" and OnDismiss unsubscribes, so profile changes
 * rebuild the list only while the page is shown. The rebuild runs as a coroutine, reuses existing
 * rows by position and appends new rows only when the list is too short. The static
 * CurrentReceiveItemIndex, cleared on dismiss, stops repositioning while the row it points at is
 * still at OpreateActive 1.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

#region Exported module code: AchievementPage
namespace VelviVo
{
    using Dravinix;
    public class AchievementPage : AbstractPage<AchievementMode>
    {
        /// <summary>
        /// Row index checked after a rebuild. -1 means none, and any value of zero or more must be
        /// a valid index into the item list.
        /// </summary>
        public static int CurrentReceiveItemIndex = -1;

        public ScrollRect grid = null;
        /// <summary>
        /// Row to scroll to, set by SetGridPosition. -1 scrolls the grid to the top.
        /// </summary>
        private int mCurrentIndex = 0;

        public override void OnCreate()
        {
        }

        public override void OnBringIn()
        {
            // Reset on every showing, so a list with no row at OpreateActive 1 scrolls to the top
            // instead of to a row from an earlier showing.
            mCurrentIndex = -1;
            // Paired with the RemoveListener in OnDismiss, which limits rebuilds to the time the
            // page is shown.
            Messenger.AddListener("UserProfileUpdated", OnUserProfileUpdated);
            UpdatePage();
        }

        public override void OnDismiss()
        {
            CurrentReceiveItemIndex = -1;
            Messenger.RemoveListener("UserProfileUpdated", OnUserProfileUpdated);
        }

        private void OnUserProfileUpdated()
        {
            UpdatePage();
        }

        private void UpdatePage()
        {
            // Unity cannot start a coroutine on an inactive GameObject, so an update that arrives
            // while the page is hidden is skipped. OnBringIn rebuilds the list anyway.
            if (gameObject.activeInHierarchy)
            {
                StartCoroutine(MakeList());
            }
        }

        void SetGridPosition()
        {
            // Takes the first row in list order whose OpreateActive is 1. If no row matches,
            // mCurrentIndex keeps its previous value.
            for (int i = 0; i < StandardModel.ItemList.Count; i++)
            {
                var item = StandardModel.ItemList.GetItem(i);
                if (item.OpreateActive == 1)
                {
                    mCurrentIndex = i;
                    break;
                }
            }            
        }

        IEnumerator MakeList()
        {
            // Counts only the rows actually filled. A tag with no active achievement or no config
            // is skipped without using a row, so row positions need not match tag positions.
            var index = 0;
            var tagList = CfgDataCollection.GetAchievementCfgData(true).GetAllAchievementTag();
            foreach (var tag in tagList)
            {
                var achId = ProfileMgr.AchievementProfile.GetActiveAchievementId(tag);
                if(achId < 0)
                {
                    continue;
                }

                Achievement cfg = CfgDataCollection.GetAchievementCfgData(true).GetAchievement(achId);
                if(cfg == null)
                {
                    continue;
                }

                AchievementItem item = null;
                // Row objects from earlier rebuilds are overwritten in place. A new item is
                // created only when the list has no row at this position yet.
                if(StandardModel.ItemList.Count > index)
                {
                    item = StandardModel.ItemList.GetItem(index);
                } else
                {
                    item = new AchievementItem();
                    StandardModel.ItemList.Add(item);
                }

                int status;
                int count;
                int max;
                float bar;
                // The outputs arrive in the order status, max, count, bar, which is not the order
                // the locals are declared in.
                ProfileMgr.AchievementProfile.CalcAchievementDetail(cfg.id, out status, out max, out count, out bar);
                // Clamps the shown progress. For example, count 12 with max 10 shows 10/10.
                count = Mathf.Min(count, max);
                item.AchievementId = cfg.id;
                item.AchiName = LocalizeUtils.GetAchievementName(cfg.tag);
                item.RewardNum = "x" + cfg.reward;
                item.ProcessBar = bar;
                switch(tag)
                {
                    default:
                        item.ProcessNum = count + "/" + max;
                        item.AchiInfo = LocalizeUtils.GetAchievementDesc(cfg.tag, cfg.condition);
                        break;
                    case "TotleFlyTime":
                        // Converts seconds to whole hours using integer division. For example,
                        // count 7200 and max 36000 show 2/10.
                        item.ProcessNum = Mathf.FloorToInt(count / 3600) + "/" + Mathf.CeilToInt(max / 3600);
                        item.AchiInfo = LocalizeUtils.GetAchievementDesc(cfg.tag, Mathf.CeilToInt(max/3600));
                       break;
                    case "Exp":
                        // Both values pass through the experience config's GetLevel, so the row
                        // shows levels rather than raw amounts.
                        item.ProcessNum = CfgDataCollection.GetExpCfgData(true).GetLevel(count) + "/" + CfgDataCollection.GetExpCfgData(true).GetLevel(max);
                        item.AchiInfo = LocalizeUtils.GetAchievementDesc(cfg.tag, CfgDataCollection.GetExpCfgData(true).GetLevel(max));
                        break;
                    case "Engine":
                        // Collapses progress to a single 0/1 flag, which is 1 once count reaches
                        // max. The three cases that follow repeat this with a different name
                        // lookup.
                        count = count >= max ? 1 : 0;
                        max = 1;
                        item.ProcessNum = count + "/" + max;
                        item.AchiInfo = LocalizeUtils.GetAchievementDesc(cfg.tag, LocalizeUtils.GetEquipmentName(1, cfg.condition));
                        break;
                    case "Airfoil":
                        count = count >= max ? 1 : 0;
                        max = 1;
                        item.ProcessNum = count + "/" + max;
                        item.AchiInfo = LocalizeUtils.GetAchievementDesc(cfg.tag, LocalizeUtils.GetEquipmentName(2, cfg.condition));
                        break;
                    case "Armor":
                        count = count >= max ? 1 : 0;
                        max = 1;
                        item.ProcessNum = count + "/" + max;
                        item.AchiInfo = LocalizeUtils.GetAchievementDesc(cfg.tag, LocalizeUtils.GetEquipmentName(3, cfg.condition));
                        break;
                    case "Mission":
                        count = count >= max ? 1 : 0;
                        max = 1;
                        item.ProcessNum = count + "/" + max;
                        item.AchiInfo = LocalizeUtils.GetAchievementDesc(cfg.tag, LocalizeUtils.GetNavalBattleMissionName(cfg.condition));
                        break;
                }
                item.StarNum = ProfileMgr.AchievementProfile.GetStarNum(cfg.tag);


                // True when achId is the last achievement of its tag. Such a row shows 3 stars
                // once its status is 1 or 2.
                var isAch = CfgDataCollection.GetAchievementCfgData(true).IsLastAchievementWithSameTag(achId);
                // Status 1 gives OpreateActive 1, the value SetGridPosition looks for. Status 2 on
                // the last achievement of a tag gives 0, and every other case gives 2.
                if(status == 1)
                {
                    item.OpreateActive = 1;

                    if (isAch)
                    {
                        item.StarNum = 3;
                    }
                } else if (status == 2)
                {
                    if (isAch)
                    {
                        item.OpreateActive = 0;
                        item.StarNum = 3;
                    } else
                    {
                        item.ProcessBar = bar;
                        item.OpreateActive = 2;
                    }
                } else
                {
                    item.ProcessBar = bar;
                    item.OpreateActive = 2;
                }

                ++index;
            }

            // Without a grid the list is still rebuilt, but no scrolling happens.
            if(grid != null)
            {
                // Waits for the end of the frame so that this frame's list changes apply before
                // the scroll position is set.
                yield return Yielders.EndOfFrame;

                // Keeps the current scroll position while the row at CurrentReceiveItemIndex is
                // still at OpreateActive 1.
                if (CurrentReceiveItemIndex >= 0)
                {
                    var item2 = StandardModel.ItemList.GetItem(CurrentReceiveItemIndex);
                    if (item2.OpreateActive == 1)
                    {
                        yield break;
                    }
                }

                SetGridPosition();
                // Maps the row index to a normalized position where 1 is the top. Index 0 gives 1,
                // index 5 gives 14/19 ≈ 0.74 and index 19 gives 0.
                grid.verticalNormalizedPosition = mCurrentIndex == -1 ? 1 : ((19 - mCurrentIndex) / (float)19);
            }
        }
    }
}
#endregion
