/*
 * Store page that rebuilds its item list from the store exchange configs every time it is brought
 * in, then scrolls back to the top.
 */
using UIBinding;
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

namespace VelviVo
{
    using Dravinix;
    public class PropPage : AbstractPage<PropModel>
    {
        public ScrollRect rect;
        public override void OnCreate()
        {

        }

        public override void OnBringIn()
        {
            InitPage();
            if(rect != null)
            {
                // A vertical normalized position of 1 is the top of a ScrollRect, so the page
                // always reopens at the first item.
                rect.verticalNormalizedPosition = 1;
            }
        }

        void InitPage()
        {
            List<ResExchangeItem> itemCfgs = CfgDataCollection.GetStorePropCfgData().DataList;
            for (int i = 0; i < itemCfgs.Count; i++)
            {
                // Item i comes from the model's ItemList, so each view is paired with the config
                // at the same index.
                PropItem itemView = UIBindingHelper.GetItem<PropItem>(i, StandardModel.ItemList);
                ResExchangeItem itemCfg = itemCfgs[i];

                Vector3 rotation = Vector3.zero;
                Vector3 scale = Vector3.one;
                // rotation and scale are passed by ref so GetRewardIcon can adjust them for this
                // icon.
                itemView.PropIcon = UIDataUtils.GetRewardIcon(itemCfg.toRes, ref rotation, ref scale, 0, true);
                itemView.PropName = LocalizeUtils.GetResNameByResId(itemCfg.toRes);
                itemView.mId = itemCfg.id;
                itemView.PriceIcon = UIDataUtils.GetResIcon(itemCfg.fromRes);
                itemView.MoneyNum = itemCfg.fromAmount.ToString();
                itemView.IconRotation = rotation;
                // The scale from GetRewardIcon is not applied here; each icon gets a fixed 1.3
                // scale, while the returned rotation is kept.
                itemView.IconScale = new Vector3(1.3f, 1.3f, 1.3f);
                // Affordability is worked out once here and only updates when the page is brought
                // in again.
                itemView.MoneyEnough = ResHelper.IsResEnough(itemCfg.fromRes, itemCfg.fromAmount, false);

            }
        }
    }
}
