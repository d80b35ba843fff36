using DigitalRubyShared;
using LeanCloud;
using Newtonsoft.Json;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Threading.Tasks;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening.Core;
using DG.Tweening.Plugins;
using DG.Tweening.Plugins.Core;
using DG.Tweening.Plugins.Options;

using MiniJSON;
using System.Numerics;
using DG.Tweening;
#if UNITY_EDITOR
using UnityEditor;
#endif

namespace VelviVo
{
    using UIBinding;

    public class FirstPayModel : AbstractMode
    {
        private const string RecRwdSuc = "FCRwdReceived";
        private int flag;
        private readonly UIBinding.Property<string> _privateBuyIAPTextProperty;
        private readonly UIBinding.IntProperty _privateRwdDiamondProperty;
        private readonly UIBinding.Property<string> _privatePlaneNameProperty;
        private readonly UIBinding.BoolProperty _privateIsEngLbProperty;

        public string BuyIAPText
        {
            get { return this._privateBuyIAPTextProperty.GetValue(); }
            set { this._privateBuyIAPTextProperty.SetValue(value, false); }
        }

        public int RwdDiamond
        {
            get { return this._privateRwdDiamondProperty.GetValue(); }
            set { this._privateRwdDiamondProperty.SetValue(value, false); }
        }

        public string PlaneName
        {
            get { return this._privatePlaneNameProperty.GetValue(); }
            set { this._privatePlaneNameProperty.SetValue(value, false); }
        }

        public bool IsEngLb
        {
            get { return this._privateIsEngLbProperty.GetValue(); }
            set { this._privateIsEngLbProperty.SetValue(value, false); }
        }

        public FirstPayModel(FirstPayPage page)
            : base(page)
        {
            this._privateBuyIAPTextProperty = new UIBinding.Property<string>();
            this._privateRwdDiamondProperty = new UIBinding.IntProperty();
            this._privatePlaneNameProperty = new UIBinding.Property<string>();
            this._privateIsEngLbProperty = new UIBinding.BoolProperty();
        }

        public void ClickChargeNow()
        {
            if (Singleton<UserProfile>.Inst.BuyIAP == 0)
            {
                PageHepler.RedircetToPage(1012);
                OnTapClose();
                return;
            }
            
            if(flag == 1)
                return;
            Client.Request("ReceiveFirstPurchaseIAPReward", new object[0])
                .ContinueWith(rep =>
                {
                    if(rep.Result.Success)
                    {
                        ReqReceiveRewardCallBack();
                        OnTapClose();
                    }
                }, TaskScheduler.FromCurrentSynchronizationContext());
        }

        public void OnLongPress(object[] param)
        {
            if (param.Length <= 0)
                return;
            int stat = (int)param[0];
            if (stat == 1)
            {
                MonoSingletonAC<BubbleManager>.Inst.Show("LuckyRewardBubble", BubbleDirection.Auto, PageParam.Hash(new object[] { "rewardId", "diamond" }));
            }
            else
            {
                MonoSingletonAC<BubbleManager>.Inst.Hide("LuckyRewardBubble");
            }
        }

        public void ReqReceiveRewardCallBack()
        {
            int PlaneId = Dravinix.CfgDataCollection.GetMiscCfgData().Get<int>("FirstPayPlane", 0);
            var hasPlane = Dravinix.ProfileMgr.PlaneProfile.ContainsPlane(PlaneId);
            if (hasPlane)
            {
                var success = LanguageManager.GetValue(RecRwdSuc);
                MonoSingleton<Han>.Inst.NotifyNewPlaneParticleReady(PlaneId);
                var reward = new Dravinix.ChestRewardResponseItem();
                reward.resId = "FJ_" + PlaneId;
                reward.amount = 1;

                PageMgr.ShowPopPage("PopPage_ShowReward", PageParam.Hash(new object[]
                {
                    "rewardList", new List<Dravinix.ChestRewardResponseItem>()
                    {
                        reward
                    }
                }));
                MonoSingleton<TipsMar>.Inst.Create(success, TipsType.Common);
            }
            BuyIAPText = LanguageManager.GetValue("AllGet");
            flag = 1;
            GA.GameAnalysis.GA_ReceiveFirstPurchaseIAPReward();
        }

        public void OnTapPlaneInfo()
        {
            int PlaneId = Dravinix.CfgDataCollection.GetMiscCfgData().Get<int>("FirstPayPlane", 0);

            PageHepler.RedircetToBasePage(
                "CloseUpPage", "MainPage", null, null, "FirstPayPage", PageParam.Hash(new object[]
                {
                    "planeId", PlaneId
                }));
        }
            
    }
}
