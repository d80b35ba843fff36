/*
 * Shows one repository item in a dialog that either sells it for gold or uses it, depending on the
 * IsUse flag the caller passes. OnBringIn reads the parameters, sets the labels for the mode,
 * hooks the slider and calls UpdateViewById, which loads the item config and the owned count. The
 * count to act on lives in sellNum. The slider handler and the plus and minus buttons keep it
 * between 1 and the owned count, and each of them ends in SetBtnColor, which refreshes the bound
 * labels. OnSoldClick sends the server request for that count and closes the page.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UIBinding;
using Common;


namespace VelviVo
{
    using Dravinix;
    /// <summary>
    /// 道具出售界面
    /// </summary>
    public class Repository_SellPage : AbstractPage
    {
        /// <summary>
        /// Z rotation of 45 degrees, applied only to icons of items whose id prefix is "YG".
        /// </summary>
        private Vector3 iconRotation = new Vector3(0, 0, 45);
        public Slider slider;
        /// <summary>
        /// Resource id of the item on show; set by UpdateViewById and read by OnSoldClick and
        /// SetBtnColor to look up its config again.
        /// </summary>
        private string id;
        /// <summary>
        /// MinAmount is always 1 and MaxAmount is the owned count, so sellNum ranges from 1 to the
        /// owned count.
        /// </summary>
        private int MinAmount;
        private int MaxAmount;
        /// <summary>
        /// Count to sell or use; the slider and buttons change it, and SetBtnColor lifts anything
        /// below 1 back to 1.
        /// </summary>
        private int sellNum = 1;
        private RepositoryCfgRes cfgInfo;
        public string Title
        {
            get { return _privateTitleProperty.GetValue(); }
            set { _privateTitleProperty.SetValue(value); }
        }

        public bool IsUse
        {
            get { return _privateIsUseProperty.GetValue(); }
            set { _privateIsUseProperty.SetValue(value); }
        }

        public string PriceOrAmount
        {
            get { return _privatePriceOrAmountProperty.GetValue(); }
            set { _privatePriceOrAmountProperty.SetValue(value); }
        }

        public string ItemIcon
        {
            get { return _privateItemIconProperty.GetValue(); }
            set { _privateItemIconProperty.SetValue(value); }
        }

        public string ItemName
        {
            get { return _privateItemNameProperty.GetValue(); }
            set { _privateItemNameProperty.SetValue(value); }
        }

        public string ItemAmount
        {
            get { return _privateItemAmountProperty.GetValue(); }
            set { _privateItemAmountProperty.SetValue(value); }
        }

        public Vector3 ItemIconRotation
        {
            get { return _privateItemIconRotationProperty.GetValue(); }
            set { _privateItemIconRotationProperty.SetValue(value); }
        }

        public int Sold
        {
            get { return _privateSoldProperty.GetValue(); }
            set { _privateSoldProperty.SetValue(value); }
        }

        public int SliderValue
        {
            get { return _privateSliderValueProperty.GetValue(); }
            set { _privateSliderValueProperty.SetValue(value); }
        }

        public bool PlusColor
        {
            get { return _privatePlusColorProperty.GetValue(); }
            set { _privatePlusColorProperty.SetValue(value); }
        }

        public bool ReduceColor
        {
            get { return _privateReduceColorProperty.GetValue(); }
            set { _privateReduceColorProperty.SetValue(value); }
        }

        public string SellNum
        {
            get { return _privateSellNumProperty.GetValue(); }
            set { _privateSellNumProperty.SetValue(value); }
        }

        public int ItemPrice
        {
            get { return _privateItemPriceProperty.GetValue(); }
            set { _privateItemPriceProperty.SetValue(value); }
        }

        public string ItemDes
        {
            get { return _privateItemDesProperty.GetValue(); }
            set { _privateItemDesProperty.SetValue(value); }
        }

        /// <summary>
        /// Value holders behind the public properties above; each getter and setter forwards to its
        /// holder's GetValue and SetValue.
        /// </summary>
        readonly Property<string> _privateTitleProperty = new Property<string>();
        readonly BoolProperty _privateIsUseProperty = new BoolProperty();
        readonly Property<string> _privatePriceOrAmountProperty = new Property<string>();
        readonly Property<string> _privateItemIconProperty = new Property<string>();
        readonly Property<string> _privateItemNameProperty = new Property<string>();
        readonly Property<string> _privateItemAmountProperty = new Property<string>();
        readonly Vector3Property _privateItemIconRotationProperty = new Vector3Property();
        readonly IntProperty _privateSoldProperty = new IntProperty();
        readonly IntProperty _privateSliderValueProperty = new IntProperty();
        readonly BoolProperty _privatePlusColorProperty = new BoolProperty();
        readonly BoolProperty _privateReduceColorProperty = new BoolProperty();
        readonly Property<string> _privateSellNumProperty = new Property<string>();
        readonly IntProperty _privateItemPriceProperty = new IntProperty();
        readonly Property<string> _privateItemDesProperty = new Property<string>();


        public override void OnCreate()
        {
            
        }

        public override void OnBringIn()
        {
            // resId is optional, and without it the view is not filled; IsUse must be present and
            // boolean or the cast throws. When IsUse is true the page sells, taking the ItemSell
            // title and the unit price label; when false it takes the ItemUse title and the owned
            // amount label.
            string resId = Param.ContainsKey("resId") ? (string)Param["resId"] : null;
            bool isUse = (bool)Param["IsUse"];
            Title = isUse ? LanguageManager.GetValue("ItemSell") : LanguageManager.GetValue("ItemUse");
            PriceOrAmount = isUse ? LanguageManager.GetAddColonValue("Monovalent", AppendPos.Rear) : LanguageManager
                .GetAddColonValue("Repository_ItemOwn", AppendPos.Rear);
            // Added on every bring-in and removed in OnDismiss, so the two must stay paired or the
            // handler runs several times per change. It is added before UpdateViewById so that the
            // slider reset there goes through OnSliderChanged.
            slider.onValueChanged.AddListener(OnSliderChanged);
            IsUse = isUse;
            UpdateViewById(resId);

        }
        public void UpdateViewById(string resId)
        {
            // A null or empty id leaves every field as it was.
            if (string.IsNullOrEmpty(resId))
                return;
            cfgInfo = CfgDataCollection.GetRepositoryCfgData().GetRepoCfgRes(resId);
            id = resId;
            ItemIcon = UIDataUtils.GetRespositoryResIcon(resId);
            ItemName = LocalizeUtils.GetResNameByResId(resId);
            int num = ProfileMgr.RepositoryProfile.GetAmount(resId);
            // The price field holds the unit sell price in sell mode and the owned count in use
            // mode.
            ItemPrice = IsUse ? cfgInfo.sellPrice : num;
            ItemDes = LocalizeUtils.GetItemDes(cfgInfo);
            ItemAmount = string.Concat(num, string.Empty);
            // Only the text before the first underscore is compared, so "YG_1" is rotated and
            // "DJ_1" is not.
            ItemIconRotation = resId.Split('_')[0] == "YG" ? iconRotation : Vector3.zero;
            sellNum = 1;
            MinAmount = 1;
            // The owned count makes a round trip through the ItemAmount string and becomes the
            // upper bound for sellNum.
            MaxAmount = int.Parse(ItemAmount);
            // With exactly one item the slider goes to its end, otherwise to its start. Setting
            // the value raises onValueChanged when it changes; at 0, OnSliderChanged computes a
            // count of 0, which SetBtnColor lifts to 1.
            if (slider != null && MaxAmount == 1)
                slider.value = 1;
            else
                slider.value = 0;
            // Refreshes the labels even when the slider value did not change and no callback
            // fired.
            SetBtnColor();

        }

        public override void OnDismiss()
        {
            slider.onValueChanged.RemoveListener(OnSliderChanged);
        }

        public void OnTapClose()
        {
            Hide();
        }

        public void OnCancelClick()
        {
            OnTapClose();
        }

        public void OnSoldClick()
        {
            // The config is looked up again by id; if there is no entry, nothing is sent and the
            // page stays open.
            RepositoryCfgRes itemData = CfgDataCollection.GetRepositoryCfgData().GetRepoCfgRes(id);
            if (itemData == null)
                return;
            if (!IsUse)
            {
                // In use mode, the id prefix before the first underscore picks the tip. The tips
                // and the season check run only while the network is reachable; offline, the use
                // request is sent at once.
                string[] str = id.Split('_');
                if (Utility.InternetReachabe)
                {

                    if (str[0] == "VIP")
                    {
                        // The number after the underscore is multiplied by the count, so "VIP_30"
                        // used twice passes 60 to the tip.
                        TipsMar.Inst.Create(LanguageManager.GetValue("GetVIPTip", int.Parse(str[1]) * sellNum), TipsType.Common);
                        GA.GameAnalysis.GA_UserVipCard(int.Parse(str[1]));
                    }
                    else if (str[0] == "DJ")
                    {
                        // The tip names the boost from effectId and shows effectDuration times the
                        // count, formatted by TimeFormatter.
                        TipsMar.Inst.Create(LanguageManager.GetValue("GetEffectAndTime", LocalizeUtils.GetBoostTips(itemData.effectId), TimeFormatter.FormatTimeForPvpBounds(itemData.effectDuration * sellNum, TimeFormatter.TimeUnitType.t1)),
                            TipsType.Common);
                    }
                    else
                    {
                        var goldenCfg = CfgDataCollection.GetGoldenHelmetCfgData();
                        // Other ids are checked against the season current at server time, and the
                        // prefix must be "S" plus that season's number. In season 3, "S3_100" used
                        // twice passes 3 and 200.
                        var circle = goldenCfg.GetSeasonAtGivenTime(TimeManager.Inst.ServerTimestamp);
                        if (circle != null)
                        {
                            int n = circle.number;
                            if (str[0] == "S" + n)
                            {
                                int num = int.Parse(str[1]);
                                TipsMar.Inst.Create(LanguageManager.GetValue("GetJFKTip", n, num * sellNum), TipsType.Common);
                            }
                            else
                            {
                                // On a mismatch or a missing season, a warning shows the second
                                // character of the prefix and the method returns before the
                                // request and before Hide, so the page stays open.
                                TipsMar.Inst.Create(LanguageManager.GetValue("UseJFKTip", str[0][1]), TipsType.Warning);
                                return;
                            }
                        }
                        else
                        {
                            TipsMar.Inst.Create(LanguageManager.GetValue("UseJFKTip", str[0][1]), TipsType.Warning);
                            return;
                        }
                    }
                }
                Client.Request("UseRepositoryRes", new object[] { id, this.sellNum });
            }
            else
            {
                                // The sale tip and analytics run only when the request succeeds;
                                // the price is the unit sell price times sellNum as it stands when
                                // the callback runs.
                                AsyncJsonRPC.OnRequestSuccess(
                Client.Request("SellRepositoryRes", new object[] { id, this.sellNum }),
                (result) =>
                {
                    int price = itemData.sellPrice * sellNum;
                    TipsMar.Inst.Create(LanguageManager.GetValue("SellSuccessfully", price), TipsType.Recycle);
                    GA.GameAnalysis.GiveData("gold", price, "道具出售奖励" + itemData.id.GetResNameByResId()); 
                });
            }
            // The page closes right after the request is sent, without waiting for a reply.
            Hide();
        }

        private void OnSliderChanged(float num)
        {
            // With a single item the slider is pinned to 1 and the count stays 1.
            if (MaxAmount == 1)
            {
                slider.value = 1;
                return;
            }
            // The slider value, from 0 to 1, is scaled by the owned count and rounded up: with 5
            // owned, 0.5 gives 3 and 0.1 gives 1.
            sellNum = Mathf.CeilToInt(num * MaxAmount);
            SetBtnColor();
        }

        public void OnAddClick()
        {
            if (sellNum < MaxAmount)
            {
                sellNum += 1;
                // A count of 1 moves the slider to 0 rather than 1/MaxAmount, keeping it at its
                // start; setting the slider can in turn call OnSliderChanged.
                var num = sellNum > 1 ? sellNum : 0;
                SetSliderValue(num / (float)MaxAmount);
            }
            SetBtnColor();

        }

        public void OnReduceClick()
        {
            if (sellNum > MinAmount)
            {
                sellNum -= 1;
                // Same mapping as in OnAddClick, so reducing from 2 to 1 moves the slider to its
                // start.
                var num = sellNum > 1 ? sellNum : 0;
                SetSliderValue(num / (float)MaxAmount);
            }
            SetBtnColor();
        }

        void SetSliderValue(float num)
        {
            slider.value = num;
        }

        void SetBtnColor()
        {
            if (sellNum < 1)
                sellNum = 1;
            // The plus and minus flags are true while the count can still go up or down.
            PlusColor = sellNum < MaxAmount;
            ReduceColor = sellNum > MinAmount;
            // Sell mode shows the bare count; use mode shows it against the owned total, for
            // example "2/5".
            SellNum = IsUse ? sellNum.ToString() : sellNum + "/" + MaxAmount;
            // Total gold for the count: a unit price of 10 and a count of 3 give 30. It is
            // computed in use mode as well.
            Sold = sellNum * CfgDataCollection.GetRepositoryCfgData().GetRepoCfgRes(id).sellPrice;

        }
    }
}
