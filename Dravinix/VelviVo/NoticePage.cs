namespace VelviVo
{
    using Dravinix;
    using UIBinding;

    /// <summary>
    /// The notice tab of the activity page; NoticeModel holds its data and tap handlers. One tab a
    /// bulletin shown now; the selected one shows its text and rewards, with the get button
    /// (IsActive 1) when it has rewards or the download button (2) when it promotes an app.
    /// </summary>
    public class NoticePage : AbstractPage<NoticeModel>
    {
        public override void OnBringIn()
        {
            var bulletins = ProfileMgr.BulletinProfile.GetAllNeedDisplayBulletin();
            for (int i = 0; i < bulletins.Count; i++)
            {
                var btn = UIBindingHelper.GetItem(i, StandardModel.BtnList);
                btn.actId = bulletins[i].id;
                btn.NameLabel = LocalizeUtils.GetActivityTitle(bulletins[i].tag);
            }
            PageHepler.RemoveMoreoutItem(bulletins.Count, StandardModel.BtnList);
            StandardModel.BtnList.OnItemSelect += OnSelect;
            Messenger.AddListener("UserProfileUpdated", Refresh);
            if (bulletins.Count > 0)
            {
                OnSelect(StandardModel.BtnList.GetItem(0));
            }
        }

        public override void OnDismiss()
        {
            StandardModel.BtnList.OnItemSelect -= OnSelect;
            Messenger.RemoveListener("UserProfileUpdated", Refresh);
        }

        void OnSelect(ItemContext item)
        {
            var btn = (DailyActiveBtn)item;
            for (int i = 0; i < StandardModel.BtnList.Count; i++)
            {
                StandardModel.BtnList.GetItem(i).BtnActive = StandardModel.BtnList.GetItem(i) == btn;
            }
            StandardModel.BtnList.SelectedItem = null;
            StandardModel.mCurrentId = btn.actId;
            Refresh();
        }

        void Refresh()
        {
            var bulletin = CfgDataCollection.GetBulletinCfgData(true).GetBulletinCfgItem(StandardModel.mCurrentId);
            if (bulletin == null)
            {
                return;
            }
            StandardModel.NoticeTitle = LocalizeUtils.GetActivityTitle(bulletin.tag);
            StandardModel.Info = LocalizeUtils.GetActivityDes(bulletin.tag);
            StandardModel.IsChecked = ProfileMgr.BulletinProfile.IsBulletinChecked(bulletin.id);
            // Rewards are "resId:amount" pairs joined by commas, as the server's answer to the get button gives them.
            string[] rewards = string.IsNullOrEmpty(bulletin.reward) ? new string[0] : bulletin.reward.Split(',');
            for (int i = 0; i < rewards.Length; i++)
            {
                var reward = UIBindingHelper.GetItem(i, StandardModel.ItemList);
                var single = rewards[i].Split(':');
                var rotation = UnityEngine.Vector3.zero;
                var scale = UnityEngine.Vector3.one;
                reward.Icon = UIDataUtils.GetRewardIcon(single[0], ref rotation, ref scale);
                reward.ItemScale = scale;
                reward.RewardNum = single[1];
                reward.IsOut = true;
            }
            PageHepler.RemoveMoreoutItem(rewards.Length, StandardModel.ItemList);
            StandardModel.IsActive = rewards.Length > 0 ? 1 : string.IsNullOrEmpty(bulletin.extra) ? 0 : 2;
        }
    }
}
