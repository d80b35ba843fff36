using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UIBinding;

namespace VelviVo
{
    public class Give_CoinPage : AbstractPage
    {
        private readonly UIBinding.IntProperty _privateActiveIndexProperty = new UIBinding.IntProperty();
        private readonly UIBinding.Property<string> _privateSaleNumStrProperty = new UIBinding.Property<string>();
        private readonly UIBinding.ColorProperty _privateAddBtnColorProperty = new UIBinding.ColorProperty();
        private readonly UIBinding.ColorProperty _privateReduceBtnColorProperty = new UIBinding.ColorProperty();
        private readonly UIBinding.FloatProperty _privateSalePercentProperty = new UIBinding.FloatProperty();
        private readonly UIBinding.IntProperty _privateCurrentNumProperty = new UIBinding.IntProperty();
        private readonly UIBinding.IntProperty _privateGotDiamondProperty = new UIBinding.IntProperty();
        private readonly UIBinding.Collection<GiveCoinContext> _privateCoinList = new UIBinding.Collection<GiveCoinContext>();

        private bool inited;
        private int saleAmt;
        private UnityEngine.Color disableColor = new UnityEngine.Color(1f, 1f, 1f, 0.49019608f);

        public UnityEngine.UI.Slider slider;

        public int ActiveIndex
        {
            get { return _privateActiveIndexProperty.GetValue(); }
            set { _privateActiveIndexProperty.SetValue(value, false); }
        }

        public string SaleNumStr
        {
            get { return _privateSaleNumStrProperty.GetValue(); }
            set { _privateSaleNumStrProperty.SetValue(value, false); }
        }

        public UnityEngine.Color AddBtnColor
        {
            get { return _privateAddBtnColorProperty.GetValue(); }
            set { _privateAddBtnColorProperty.SetValue(value, false); }
        }

        public UnityEngine.Color ReduceBtnColor
        {
            get { return _privateReduceBtnColorProperty.GetValue(); }
            set { _privateReduceBtnColorProperty.SetValue(value, false); }
        }

        public float SalePercent
        {
            get { return _privateSalePercentProperty.GetValue(); }
            set { _privateSalePercentProperty.SetValue(value, false); }
        }

        public int CurrentNum
        {
            get { return _privateCurrentNumProperty.GetValue(); }
            set { _privateCurrentNumProperty.SetValue(value, false); }
        }

        public int GotDiamond
        {
            get { return _privateGotDiamondProperty.GetValue(); }
            set { _privateGotDiamondProperty.SetValue(value, false); }
        }

        public UIBinding.Collection<VelviVo.GiveCoinContext> CoinList
        {
            get { return _privateCoinList; }
        }

        private int SaleAmt
        {
            get { return saleAmt; }
            set { saleAmt = Mathf.Max(1, Mathf.Min(CurrentNum, value)); }
        }

        public override void OnCreate()
        {
            Messenger.AddListener("UserProfileUpdated", new Messegers.Callback(Refresh));
            if (slider != null)
            {
                slider.onValueChanged.AddListener(OnSliderValueChange);
            }
        }

        public override void OnBringIn()
        {
            OnTapBuy();
        }

        public override void OnDestroy()
        {
            Messenger.RemoveListener("UserProfileUpdated", new Messegers.Callback(Refresh));
            if (slider != null)
            {
                slider.onValueChanged.RemoveAllListeners();
            }
            base.OnDestroy();
        }

        private void Refresh()
        {
            if (ActiveIndex == 1)
            {
                if (!inited)
                {
                    List<IAP.IAPProduct> products = Dravinix.CfgDataCollection.GetIAPProductCfgData(true).Take(IAP.IAPType.Token);
                    for (int i = 0, count = products.Count; i < count; i++)
                    {
                        GiveCoinContext item = UIBinding.UIBindingHelper.GetItem<GiveCoinContext>(i, CoinList);
                        IAP.IAPProduct product = products[i];
                        item.primaryKey = product.primaryKey;
                        item.productId = product.productId;
                        item.ItemName = Dravinix.LocalizeUtils.GetIAPName(product.primaryKey);
                        item.Icon = Dravinix.UIDataUtils.GetIAPSprite(product.primaryKey);
                        item.Amount = product.ResList[0].Amount;
                        item.Price = product.price;
                    }
                    inited = true;
                }
            }
            else
            {
                SaleAmt = 1;
                CurrentNum = (int)Singleton<UserProfile>.Inst.CoinF;
                slider.enabled = CurrentNum > 1;
                RefreshSaleData(true);
            }
        }

        private void RefreshSaleData(bool freshPercent = true)
        {
            int rate = Dravinix.CfgDataCollection.GetMiscCfgData(true).CoinF2DiamondRate;
            if (freshPercent)
            {
                SalePercent = CurrentNum > 0 ? (float)SaleAmt / CurrentNum : 0f;
            }
            GotDiamond = CurrentNum > 0 ? SaleAmt * rate : 0;
            int shownAmount = CurrentNum > 0 ? SaleAmt : 0;
            SaleNumStr = LanguageManager.GetAddColonValue("Repository_ItemAmount", AppendPos.Rear) + shownAmount + "/" + CurrentNum;
            AddBtnColor = UnityEngine.Color.white;
            ReduceBtnColor = UnityEngine.Color.white;
            if (SaleAmt <= 1)
            {
                ReduceBtnColor = disableColor;
            }
            else if (SaleAmt >= CurrentNum)
            {
                AddBtnColor = disableColor;
            }
        }

        private void OnSliderValueChange(float percent)
        {
            if (CurrentNum <= 1)
            {
                return;
            }
            SaleAmt = Mathf.CeilToInt(CurrentNum * percent);
            RefreshSaleData(false);
        }

        public void OnTapBuy()
        {
            ActiveIndex = 1;
            Refresh();
        }

        public void OnTapSale()
        {
            ActiveIndex = 2;
            Refresh();
        }

        public void OnTapAdd()
        {
            SaleAmt = Mathf.Min(++SaleAmt, CurrentNum);
            RefreshSaleData(true);
        }

        public void OnTapReduce()
        {
            SaleAmt--;
            RefreshSaleData(true);
        }

        public void OnTapOk()
        {
            if (CurrentNum <= 0)
            {
                return;
            }
            Client.Request("SaleCoinF", new object[] { SaleAmt });
            GA.GameAnalysis.GiveData("diamond", GotDiamond, "友谊币出售");
            GA.GameAnalysis.GiveConsumData(Dravinix.CostType.coinF.ToString(), SaleAmt, "兑换钻石");
            MonoSingleton<TipsMar>.Inst.Create(LanguageManager.GetValue("YouGotThe", GotDiamond, LanguageManager.GetValue("Store_Diamond")), TipsType.Recycle);
        }
    }
}
