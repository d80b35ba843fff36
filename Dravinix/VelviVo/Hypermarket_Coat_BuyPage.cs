/*
 * Provides a popup for buying one coat, plus CoatAttributeItem rows that list that coat's
 * attribute bonuses. OnBringIn reads "coatId" from the page parameters; a positive id fills the
 * view from config, and any other id hides the page. UpdateView stores the price type in costId
 * and the amount in Price. BuyCoat later hands these two values to the purchase workflow, but only
 * if the player owns the coat's plane. ShowCoat sends the player to a close-up page for the plane
 * and coat.
 */
using System.Collections.Generic;
using UIBinding;
using UnityEngine;
using UnityEngine.UI;

namespace VelviVo
{
    using Dravinix;
    /// <summary>
    /// One attribute row: a localized attribute name and its formatted bonus value.
    /// </summary>
    public class CoatAttributeItem : ItemContext
    {
        private readonly Property<string> _privateAttrNameProperty = new Property<string>();
        private readonly Property<string> _privateAttrValueProperty = new Property<string>();


        public string AttrName
        {
            get
            {
                return _privateAttrNameProperty.GetValue();
            }
            set
            {
                _privateAttrNameProperty.SetValue(value,false);
            }
        }

        public string AttrValue
        {
            get
            {
                return _privateAttrValueProperty.GetValue();
            }
            set
            {
                _privateAttrValueProperty.SetValue(value,false);
            }
        }
    }

    public class Hypermarket_Coat_BuyPage : AbstractPage
    {
        private readonly Property<string> _privateTitleProperty = new Property<string>();
        private readonly Property<string> _privatePriceIconProperty = new Property<string>();
        private readonly IntProperty _privatePriceProperty = new IntProperty();
        private readonly Property<string> _privateCoatIconProperty = new Property<string>();
        private readonly BoolProperty _privateIsEnoughProperty = new BoolProperty();
        private readonly Property<string> _privateCoatNameProperty = new Property<string>();
        private readonly Collection<CoatAttributeItem> _privateCoatAttributeItemList = new Collection<CoatAttributeItem>();
      
        /// <summary>
        /// Set from the page parameter in OnBringIn; UpdateView, BuyCoat and ShowCoat all look the
        /// coat up by this id.
        /// </summary>
        private int coatId;
        /// <summary>
        /// Price resource type, set in UpdateView and passed to the purchase workflow by BuyCoat.
        /// </summary>
        private string costId;
      

        public string Title
        {
            get
            {
                return _privateTitleProperty.GetValue();
            }
            set
            {
                _privateTitleProperty.SetValue(value,false);
            }
        }

        public string PriceIcon
        {
            get
            {
                return _privatePriceIconProperty.GetValue();
            }
            set
            {
                _privatePriceIconProperty.SetValue(value,false);
            }
        }

        public int Price
        {
            get
            {
                return _privatePriceProperty.GetValue();
            }
            set
            {
                _privatePriceProperty.SetValue(value,false);
            }
        }

        public string CoatIcon
        {
            get
            {
                return _privateCoatIconProperty.GetValue();
            }
            set
            {
                _privateCoatIconProperty.SetValue(value,false);
            }
        }

        public bool IsEnough
        {
            get
            {
                return _privateIsEnoughProperty.GetValue();
            }
            set
            {
                _privateIsEnoughProperty.SetValue(value,false);
            }
        }

        public string CoatName
        {
            get
            {
                return _privateCoatNameProperty.GetValue();
            }
            set
            {
                _privateCoatNameProperty.SetValue(value,false);
            }
        }

        public Collection<CoatAttributeItem> CoatAttributeItemList
        {
            get
            {
                return _privateCoatAttributeItemList;
            }
        }

        public override void OnCreate()
        {
            // The title does not depend on the coat, so it is set only once, when the page is
            // created.
            Title = LanguageManager.GetValue("BuyCoat");                        
        }

        public override void OnBringIn()
        {
            // The parameter is unboxed as an int, which matches the int coat id passed by
            // Hypermarket_CoatPage.
            coatId = (int)Param["coatId"];
            // An id of 0 or below closes the popup without loading any coat data.
            if(coatId > 0)
            {
                UpdateView();
            }
            else
            {
                Hide();
            }
            
        }

        private void UpdateView()
        {
            Dravinix.CoatEtcInfo coat = CfgDataCollection.GetCoatCfgData().GetCoatEtcInfo(coatId);            
            costId = coat.priceType;
            PriceIcon = UIDataUtils.GetResIcon(costId);
            Price = coat.priceValue;            
            CoatIcon = UIDataUtils.GetCoatIcon(coatId);
            CoatName = LocalizeUtils.GetCoatName(coatId);
            IsEnough = ResHelper.IsResEnough(costId, Price);
            Dictionary<ParameterType, float> coatAttrs = CfgDataCollection.GetCoatAttrCfgData().GetCoatAttr(coatId);
            int index = 0;
            // One row per attribute key, in the dictionary's enumeration order; index counts the
            // rows filled.
            foreach (ParameterType para in coatAttrs.Keys)
            {
                CoatAttributeItem coatAttrItem = UIBindingHelper.GetItem<CoatAttributeItem>(index++, CoatAttributeItemList);
                coatAttrItem.AttrName = LocalizeUtils.GetPlanePara(para);
                float value = coatAttrs[para];
                coatAttrItem.AttrValue = CfgDataCollection.GetPlaneBasePropertyCfgData().FormatCoatAddStr(para,value);
            }
            // At this point index equals the number of attributes of this coat.
            PageHepler.RemoveMoreoutItem(index,CoatAttributeItemList);
        }

        public void BuyCoat()
        {            
            CoatEtcInfo coat = CfgDataCollection.GetCoatCfgData().GetCoatEtcInfo(coatId);
            int planeId = coat.plane;
            // A coat can only be bought for a plane the player owns; otherwise a warning tip is
            // shown and no purchase starts.
            if (!ProfileMgr.PlaneProfile.ContainsPlane(planeId))
            {
                MonoSingleton<TipsMar>.Inst.Create("GetPlaneFirst", TipsType.Warning);
                return;
            }
            // Uses the price shown by UpdateView; the delegate, which StartPurchase is free to
            // invoke, records the coat for planeId and closes the popup.
            Singleton<PurchaseWorkflow>.Inst.StartPurchase(    
                 this.costId, this.Price, "购买涂装",
                        delegate ()
                        {
                            ProfileMgr.CoatProfile.PurchaseCoatCommon(planeId, coatId);
                            Hide();
                        }, null);
           
        }

        public void ShowCoat()
        {            
            CoatEtcInfo coat = CfgDataCollection.GetCoatCfgData().GetCoatEtcInfo(coatId);
            // If the config has no entry for this id, nothing happens and the popup stays open.
            if (coat != null)
            {                
                int planeId = coat.plane;
                // The redirect carries the plane and coat ids and names both the coat list page
                // and this page. The popup then hides itself.
                PageHepler.RedircetToBasePage(
                    "CloseUpPage",
                    "HypermarketPage",
                    null,
                    "Hypermarket_CoatPage",
                    PageName,
                   PageParam.Hash("planeId", planeId, "coatId", coatId));
                Hide();
            }          
        }

        private void OnTapClose()
        {
            Hide();
        }
    }
}
