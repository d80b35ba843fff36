/*
 * Shows a reward list popup built from Param. Refresh sets the title from Param["live"] and parses
 * Param["reward"] as comma-separated "id:count" pairs. Each pair fills one list context with its
 * icon, rotation, scale, name and count. Items past the parsed count are then passed to
 * PageHepler.RemoveMoreoutItem. OnDismiss clears Param and hides the last bubble when a
 * BubbleManager exists.
 */
using System;
using UIBinding;
using UnityEngine;

namespace VelviVo
{
    using Dravinix;
    /// <summary>
    /// 活动奖励
    /// </summary>
    public class PopPage_ScoreBoxRwds : AbstractPage
    {
        
        //奖励列表
        readonly UIBinding.Collection<ScoreBoxRwdContext> _privateItemList =
            new UIBinding.Collection<ScoreBoxRwdContext>();

        //弹窗title
        private readonly  UIBinding.Property<string> _privateTitleProperty =
            new  UIBinding.Property<string>();
        
        public UIBinding.Collection<ScoreBoxRwdContext> ItemList
        {
            get { return this._privateItemList; }
        }
        /// <summary>
        /// 弹窗title
        /// </summary>
        public string Title
        {
            get { return this._privateTitleProperty.GetValue(); }
            set { this._privateTitleProperty.SetValue(value); }
        }
        
        /// <summary>
        /// 页面创建完成后调用
        /// </summary>
        public override void OnCreate()
        {
          
        }

        /// <summary>
        /// 页面每次进入时调用
        /// </summary>
        public override void OnBringIn()
        {
            Refresh();
        }

        /// <summary>
        /// 页面关闭后调用
        /// </summary>
        public override void OnDismiss()
        {
            Param.Clear();
            // HideLastBubble is called only when a BubbleManager instance exists.
            if (MonoSingletonAC<BubbleManager>.Exist())
            {
                MonoSingletonAC<BubbleManager>.Inst.HideLastBubble();
            }
            base.OnDismiss();
        }

        /// <summary>
        /// 点击关闭
        /// </summary>
        public void OnTapClose()
        {
            Hide();
        }

        /// <summary>
        /// 刷新弹窗奖励数据
        /// </summary>
        private void Refresh()
        {
            // A missing key gives null. A null or empty value skips the block below, leaving
            // ItemList as it was.
            var reward = Param.ContainsKey("reward")?(string) Param["reward"]:null;
            // Param["live"] is read directly, so that key must be present.
            Title = LanguageManager.GetValue("ActiveReward", Param["live"]);
            if (!string.IsNullOrEmpty(reward))
            {
                // For example, "a:100,b:5" yields two entries, and the first splits into "a" and
                // "100".
                var awards = reward.Split(',');
                int i = 0;
                // rotation and iconScale are created once and passed by ref, so each GetRewardIcon
                // call starts from the values left by the previous item.
                var rotation = Vector3.zero;
                var iconScale = Vector3.one;
                foreach (var rewardValue in awards)
                {
                    var splits = rewardValue.Split(':');
                    var context = UIBinding.UIBindingHelper.GetItem<ScoreBoxRwdContext>(i, ItemList);
                    context.rewardId = splits[0];
                    context.ItemIcon = UIDataUtils.GetRewardIcon(splits[0],ref rotation,ref iconScale, 1, true);
                    context.IconRotation = rotation;
                    context.IconScale = iconScale;
                    context.ItemName = LocalizeUtils.GetRewardName(splits[0]); 
                    // Each entry needs a colon, or splits[1] is out of range.
                    context.ItemNum = splits[1];
                    i++;
                }
                
                // i now equals the number of filled entries, and it is passed with ItemList to
                // RemoveMoreoutItem.
                PageHepler.RemoveMoreoutItem(i,ItemList);
            }
        }
    }
}
