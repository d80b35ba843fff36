/*
 * Fills the purchase popup's model from store configuration. OnBringIn wires the slider to the
 * model's ChangeAmount, reads the item id from Param, sets the title and calls InitPage. InitPage
 * copies the exchange entry's icons, names, description, unit price and repository maximum into
 * the model. It then sets the starting quantity and enables the slider only when more than one
 * item can be bought.
 */
using UnityEngine;
using UnityEngine.UI;

namespace VelviVo
{
    /// <summary>
    /// 购买道具页
    /// </summary>
    public class PopPage_PurchaseProp : AbstractPage<PopPage_PurchaseModel>
    {
        /// <summary>
        /// Exchange item id from Param["id"]. This is an unboxing cast, so the stored value must be
        /// a boxed int.
        /// </summary>
        private int mId;
        public Slider slider;
        public override void OnCreate()
        {
            
        }
        public override void OnBringIn()
        {
            if (slider != null)
            {
                // Slider moves report a 0..1 value to ChangeAmount, which maps it to a quantity.
                slider.onValueChanged.AddListener(StandardModel.ChangeAmount);
            }
            mId = (int) Param["id"];
            StandardModel.Title = LanguageManager.GetValue("PurchaseProp");
            InitPage();
        }

        private void InitPage()
        {
            var data = Dravinix.CfgDataCollection.GetStorePropCfgData(true).GetResExchangeItem(mId);
            var itemRotation = Vector3.zero;
            var itemScale = Vector3.one;
            StandardModel.ItemIcon = Dravinix.UIDataUtils.GetRewardIcon(data.toRes, ref itemRotation, ref itemScale, 0, true);
            StandardModel.ItemName = Dravinix.LocalizeUtils.GetResNameByResId(data.toRes);
            StandardModel.IconRotation = itemRotation;
            StandardModel.ItemInfo = Dravinix.LocalizeUtils.GetItemDes(Dravinix.CfgDataCollection.GetRepositoryCfgData(true).GetRepoCfgRes(data.toRes));
            StandardModel.MonovalIcon = Dravinix.UIDataUtils.GetResIcon(data.fromRes);
            StandardModel.MonovalPrice = data.fromAmount.ToString();
            StandardModel.TotalIcon = Dravinix.UIDataUtils.GetResIcon(data.fromRes);
            // mItemPrice, itemMax and mItemId must be set before SetPerchaseNum(1), which reads
            // the price and maximum to compute the total and Progress.
            StandardModel.mItemPrice = data.fromAmount;
            var max = Dravinix.CfgDataCollection.GetRepositoryCfgData(true).GetRepoMax(data.toRes);
            StandardModel.itemMax = max;
            StandardModel.mItemId = data.id;
            StandardModel.SetPerchaseNum(1);
            // The slider is disabled when the maximum is 1 or less, which matches ChangeAmount's
            // early return for that case.
            slider.interactable = (max > 1);
            
        }
        

        
    }
}
