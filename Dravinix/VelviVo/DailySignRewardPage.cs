/*
 * Fills the daily sign reward popup from its open parameters each time it is brought in, and hides
 * the last bubble when it is dismissed. InitPage reads ID, dayIdx and IsDailySign from Param,
 * fills one DisplayBoxItem row for each comma-separated reward, then removes leftover rows.
 */
using Common;
using System;
using UnityEngine;
using UnityEngine.UI;

namespace VelviVo
{
    using Dravinix;
    public class DailySignRewardPage : AbstractPage<DailySignRewardModel>
    {
        private const string specialStr_2 = "FJ";

        public override void OnCreate()
        {
           
        }

        public override void OnBringIn()
        {
            InitPage();
        }

        public override void OnDismiss()
        {
            base.OnDismiss();
            // Inst is touched only when Exist reports a BubbleManager; this clears a bubble that a
            // long press on a row may have left open.
            if(MonoSingletonAC<BubbleManager>.Exist())
            {
                MonoSingletonAC<BubbleManager>.Inst.HideLastBubble();
            }
        }

        //初始化界面数据
        private void InitPage()
        {
            // The page must be opened with these three keys holding a string, an int and a bool; a
            // missing key or a different type makes these casts throw.
            string id = (string)Param["ID"];
            int dayIdx = (int)Param["dayIdx"];
            bool isDailySign = (bool)Param["IsDailySign"];
            StandardModel.Title = LocalizeUtils.GetPopPageTitleInfo(isDailySign, dayIdx);
            string[] rewardIds = id.Split(',');
            // Declared outside the loop and passed by ref, so whatever GetRewardIcon leaves in
            // them for one entry is the starting value for the next.
            Vector3 ro = Vector3.zero;
            Vector3 sc = Vector3.one;
            for (int i = 0; i < rewardIds.Length; i++)
            {
                int num = 0;
                string rewardId = string.Empty;
                var item = UIBinding.UIBindingHelper.GetItem<DisplayBoxItem>(i, StandardModel.ItemList);
                // Kept on the row so DisplayBoxItem.PlaneInfo can pass it to RedircetToBasePage.
                item.mPageName = isDailySign? "DailySignPage" : "NewbiePage";
                // Example: "X_7:50,FJ_3:1" gives X_7 with count 50, then FJ_3 with count 1; an
                // entry without ':' makes tmp[1] throw, and a non-numeric count makes int.Parse
                // throw.
                string[] tmp = rewardIds[i].Split(':');
                rewardId = tmp[0];
                num = int.Parse(tmp[1]);
                string[] spData = rewardId.Split('_');
                item.ItemName = LocalizeUtils.GetRewardName(rewardId);                
                item.ItemIcon = UIDataUtils.GetRewardIcon(rewardId, ref ro, ref sc, 1, true);
                item.ItemNum = num + string.Empty;
                item.rewardId = rewardId;
                item.IconRotation = ro;
                if(rewardId.StartsWith("FJ_"))
                {
                    //飞机图片太大
                    item.IconScale = new Vector3(1.4f, 1.4f, 1.4f);
                }
                else
                {
                    item.IconScale = sc;
                }
                // Assigned on every pass, so after the loop it reflects only the last entry: true
                // when that entry's text before the first underscore is exactly FJ.
                StandardModel.IsShowTip =  spData[0] == specialStr_2;
                item.IsConvert = false;
            }
            // Rows left from a longer list shown before are removed.
            for (int i = StandardModel.ItemList.Count - 1; i >= rewardIds.Length; i--)
            {
                // Removing from the highest index down keeps the lower indices valid.
                StandardModel.ItemList.Remove(i);
            }
            StandardModel.IsDailySign = isDailySign;
        }
    }
}
