/*
 * Confirmation popup for a resource purchase. Show packs the title and message keys, the confirm
 * callback and the cost into a PageParam. OnBringIn unpacks them into bindable fields, and OnTapOk
 * passes the cost and callback to PurchaseWorkflow before hiding the page. OnFinishDismiss clears
 * the parameters and the callback so nothing carries over to the next showing.
 */
using UIBinding;
using System;
using UnityEngine;
using Dravinix;
using GameFramework;
using VelviVo;

namespace VelviVo
{
    public class PurchaseConfirmPage : AbstractPage
    {
        protected readonly Property<string> _privateTitleProperty = new Property<string>();
        public string Title
        {
            get
            {
                return _privateTitleProperty.GetValue();
            }
            set
            {
                _privateTitleProperty.SetValue(value, false);
            }
        }

        protected readonly Property<string> _privateMsgProperty = new Property<string>();
        public string Msg
        {
            get
            {
                return _privateMsgProperty.GetValue();
            }
            set
            {
                _privateMsgProperty.SetValue(value, false);
            }
        }

        protected readonly Property<string> _privateCostIconProperty = new Property<string>();
        public string CostIcon
        {
            get
            {
                return _privateCostIconProperty.GetValue();
            }
            set
            {
                _privateCostIconProperty.SetValue(value, false);
            }
        }

        protected readonly IntProperty _privateCostValProperty = new IntProperty();
        public int CostVal
        {
            get
            {
                return _privateCostValProperty.GetValue();
            }
            set
            {
                _privateCostValProperty.SetValue(value, false);
            }
        }

        protected readonly BoolProperty _privateMoneyEnoughProperty = new BoolProperty();
        public bool MoneyEnough
        {
            get
            {
                return _privateMoneyEnoughProperty.GetValue();
            }
            set
            {
                _privateMoneyEnoughProperty.SetValue(value, false);
            }
        }

        /// <summary>
        /// Callback handed to PurchaseWorkflow; this page does not call it itself.
        /// </summary>
        private Action _rightBtnEvtHandle;
        /// <summary>
        /// Resource id to pay with. Null or empty means OK starts no purchase.
        /// </summary>
        private string costId;
        public override void OnCreate()
        {
        }

        public override void OnBringIn()
        {
            // Keys are localized here. If a key is missing, the previous Title or Msg stays on
            // screen.
            if (Param.ContainsKey("title"))
            {
                this.Title = LanguageManager.GetValue((string)Param["title"]);
            }
            if (Param.ContainsKey("msg"))
            {
                this.Msg = LanguageManager.GetValue((string)Param["msg"]);
            }
            if (Param.ContainsKey("rightBtnEvtHandle"))
            {
                _rightBtnEvtHandle = (Action)Param["rightBtnEvtHandle"];
            }
            else
            {
                _rightBtnEvtHandle = null;
            }

            costId = Param.ContainsKey("costId") ? (string)Param["costId"] : null;
            // A missing costVal falls back to 0. The stored value has to be a boxed int for this
            // unboxing cast to work, and Show stores one.
            CostVal = Param.ContainsKey("costVal") ? (int)Param["costVal"] : 0;

            // With no cost id, MoneyEnough keeps whatever value it had before.
            if (!string.IsNullOrEmpty(costId))
            {
                MoneyEnough = ResHelper.IsResEnough(costId, CostVal);
            }

        }

        public override void OnFinishDismiss()
        {
            // Param is emptied so stale keys are not found by the ContainsKey checks in the next
            // OnBringIn.
            Param.Clear();
            if (_rightBtnEvtHandle != null)
                _rightBtnEvtHandle = null;
            base.OnFinishDismiss();
        }

        public void OnTapClose()
        {
            this.Hide();
        }

        public void OnTapOk()
        {
            // The purchase itself is handled by PurchaseWorkflow. With no cost id, OK only closes
            // the popup.
            if (!string.IsNullOrEmpty(costId))
                Singleton<PurchaseWorkflow>.Inst.StartPurchase(costId, CostVal, "购买金头盔", _rightBtnEvtHandle);

            this.Hide();

        }

        /// <summary>
        /// An existing pageParam can carry extra keys; the five keys set below replace any entries
        /// with the same names.
        /// </summary>
        public static void Show(string title, string message, Action rightBtnEvtHandle, string costId, int costVal, PageParam pageParam = null)
        {
            var pageName = "PurchaseConfirmPage";

            if (pageParam == null)
                pageParam = new PageParam();

            pageParam["title"] = title;
            pageParam["msg"] = message;
            pageParam["rightBtnEvtHandle"] = rightBtnEvtHandle;
            pageParam["costId"] = costId;
            pageParam["costVal"] = costVal;

            PageMgr.ShowPopPage(pageName, pageParam);
        }
    }
}
