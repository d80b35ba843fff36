using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UIBinding;

namespace VelviVo
{
    public class Give_PlanePage : AbstractPage
    {
        private readonly UIBinding.BoolProperty _privateIsEmptyProperty = new UIBinding.BoolProperty();
        private readonly UIBinding.Collection<GiveFilterBtnContext> _privateBtnList = new UIBinding.Collection<GiveFilterBtnContext>();
        private readonly UIBinding.Collection<HypermarketPlaneItem> _privatePlaneList = new UIBinding.Collection<HypermarketPlaneItem>();

        private bool inited;
        private int lastSelectedBtnIndex;
        private PlaneCategory currentCat;

        public UnityEngine.UI.ScrollRect rect;

        public bool IsEmpty
        {
            get { return _privateIsEmptyProperty.GetValue(); }
            set { _privateIsEmptyProperty.SetValue(value, false); }
        }

        public UIBinding.Collection<VelviVo.GiveFilterBtnContext> BtnList
        {
            get { return _privateBtnList; }
        }

        public UIBinding.Collection<VelviVo.HypermarketPlaneItem> PlaneList
        {
            get { return _privatePlaneList; }
        }

        public override void OnCreate()
        {
            InitBtnList();
        }

        public override void OnBringIn()
        {
            BtnList_OnItemSelect(BtnList.GetItem(0));
            BtnList.OnItemSelect += BtnList_OnItemSelect;
            PlaneList.OnItemSelect += PlaneList_OnItemSelect;
            Messenger.AddListener("UserProfileUpdated", new Messegers.Callback(OnUserProfileUpdated));
            if (rect != null)
            {
                rect.verticalNormalizedPosition = 1f;
            }
        }

        public override void OnDismiss()
        {
            BtnList.OnItemSelect -= BtnList_OnItemSelect;
            PlaneList.OnItemSelect -= PlaneList_OnItemSelect;
            Messenger.RemoveListener("UserProfileUpdated", new Messegers.Callback(OnUserProfileUpdated));
            base.OnDismiss();
        }

        private void InitBtnList()
        {
            for (int i = 0; i < 5; i++)
            {
                GiveFilterBtnContext btn = UIBinding.UIBindingHelper.GetItem<GiveFilterBtnContext>(i, BtnList);
                btn.cat = (PlaneCategory)i;
                if (i == 0)
                {
                    btn.CatIcon = "Type_Have";
                    btn.CatLabel = LanguageManager.GetValue("All");
                }
                else
                {
                    btn.CatIcon = Dravinix.UIDataUtils.GetPlaneCategoryIcon(btn.cat, true);
                    btn.CatLabel = Dravinix.LocalizeUtils.GetPlaneCategoryLabel(btn.cat);
                }
            }
        }

        private void BtnList_OnItemSelect(UIBinding.ItemContext itemContext)
        {
            GiveFilterBtnContext btn = itemContext as GiveFilterBtnContext;
            if (btn != null)
            {
                BtnList.GetItem(lastSelectedBtnIndex).Selected = false;
                btn.Selected = true;
                lastSelectedBtnIndex = btn.PositionIndex;
                currentCat = btn.cat;
                RefreshPlaneList();
            }
            BtnList.SelectedItem = null;
        }

        private void OnUserProfileUpdated()
        {
            inited = false;
            RefreshPlaneList();
        }

        private void RefreshPlaneList()
        {
            if (!inited)
            {
                List<Dravinix.PlaneEtcInfo> infos = Dravinix.CfgDataCollection.GetPlaneEtcInfoCfgData(true).GetAllPlaneEtcInfo();
                int index = 0;
                foreach (Dravinix.PlaneEtcInfo info in infos)
                {
                    if (info.AvailableLimit != Dravinix.PlaneAvailableLimit.push)
                    {
                        continue;
                    }
                    int planeId = info.Id;
                    if (Dravinix.ProfileUtils.IsSpecialPushPlane(planeId))
                    {
                        continue;
                    }
                    if (!Dravinix.ProfileUtils.CheckPlaneUnlocked(info.UnlockType, info.UnlockArg))
                    {
                        continue;
                    }
                    if (Dravinix.ProfileMgr.PushPlaneProfile.GetPlanePushStatus(planeId) >= 3)
                    {
                        continue;
                    }
                    HypermarketPlaneItem item = UIBinding.UIBindingHelper.GetItem<HypermarketPlaneItem>(index++, PlaneList);
                    item.planeId = planeId;
                    item.costId = "coinF";
                    item.PlaneName = Dravinix.LocalizeUtils.GetPlaneName(planeId);
                    item.PlaneIcon = Dravinix.UIDataUtils.GetPlaneTexture(Dravinix.CfgDataCollection.GetCoatCfgData(true).GetDefaultCoat(planeId));
                    item.PriceIcon = Dravinix.UIDataUtils.GetResIcon(item.costId);
                    item.PriceIconScale = Dravinix.UIDataUtils.GetIconScale(item.costId);
                    item.Price = info.GifPri;
                    item.Active = false;
                    item.CatIcon = Dravinix.UIDataUtils.GetPlaneCategoryIcon(info.Category, true);
                    item.PriceLabel = LanguageManager.GetValue("Give");
                    item.HasDiscount = false;
                    item.TimeActive = false;
                }
                PageHepler.RemoveMoreoutItem(index, PlaneList);
                inited = true;
            }

            int activeCount = 0;
            for (int i = 0, count = PlaneList.Count; i < count; i++)
            {
                HypermarketPlaneItem item = PlaneList.GetItem(i);
                if (currentCat == PlaneCategory.All)
                {
                    item.Active = true;
                    activeCount++;
                }
                else
                {
                    PlaneCategory category = Dravinix.CfgDataCollection.GetPlaneEtcInfoCfgData(true).GetPlaneCategory(item.planeId);
                    item.Active = category == currentCat;
                    activeCount += item.Active ? 1 : 0;
                }
                item.MoneyEnough = Dravinix.ResHelper.IsResEnough(item.costId, item.Price, false);
            }
            IsEmpty = activeCount <= 0;
        }

        private void PlaneList_OnItemSelect(UIBinding.ItemContext itemContext)
        {
            HypermarketPlaneItem item = itemContext as HypermarketPlaneItem;
            if (item != null)
            {
                PageMgr.ShowPopPage("PopPage_GivePlane", PageParam.Hash(new object[] { "planeId", item.planeId }));
            }
            PlaneList.SelectedItem = null;
        }
    }
}
