/*
 * Holds the display values and the purchase quantity for a popup that buys store items. The page
 * sets the item data, mItemPrice and itemMax, then calls SetPerchaseNum(1). The minus and plus
 * buttons and the slider (through ChangeAmount) all route through SetPerchaseNum. That method
 * recomputes the amount label, slider position, total price, affordability flag and button states
 * from num. CheckClick hands the total cost to the purchase workflow, whose callback sends the
 * server request, shows a tip on success and logs analytics. The popup closes right after the
 * workflow starts.
 */
using System;
using System.Threading.Tasks;
using GA;
using UnityEngine;

namespace VelviVo
{
    using Dravinix;
    public class PopPage_PurchaseModel : AbstractMode
    {
        //标题
        private readonly UIBinding.Property<string> _privateTitleProperty =
            new UIBinding.Property<string>();

        //物品icon
        private readonly UIBinding.Property<string> _privateItemIconProperty =
            new UIBinding.Property<string>();

        //物品名称
        private readonly UIBinding.Property<string> _privateItemNameProperty =
            new UIBinding.Property<string>();

        //一个物品的钻石icon
        private readonly UIBinding.Property<string> _privateMonovalIconProperty =
            new UIBinding.Property<string>();

        //一个物品的钻石价格
        private readonly UIBinding.Property<string> _privateMonovalPriceProperty =
            new UIBinding.Property<string>();

        //物品描述
        private readonly UIBinding.Property<string> _privateItemInfoProperty =
            new UIBinding.Property<string>();

        //购买数量
        private readonly UIBinding.Property<string> _privateNumProperty =
            new UIBinding.Property<string>();

        //总价(一定数量)'钻石'icon
        private readonly UIBinding.Property<string> _privateTotalIconProperty =
            new UIBinding.Property<string>();

        //总价(一定数量)'钻石'gold价格
        private readonly UIBinding.IntProperty 
            _privateTotalPriceProperty = new UIBinding.IntProperty();
        
        //滑动条
        private readonly UIBinding.FloatProperty _privateProgressProperty =
            new UIBinding.FloatProperty();

        //金币颜色
        private readonly UIBinding.BoolProperty _privateTextColorProperty =
            new UIBinding.BoolProperty();

        //图标旋转
        private readonly UIBinding.Vector3Property _privateIconRotationProperty =
            new UIBinding.Vector3Property();
        
        //减号颜色
        private readonly UIBinding.BoolProperty _privateReduceColorProperty =
            new UIBinding.BoolProperty();
        
        //加号颜色
        private readonly UIBinding.BoolProperty _privatePlusColorProperty =
            new UIBinding.BoolProperty();

        /// <summary>
        /// Unit cost in the source resource, copied by the page from data.fromAmount. Totals are
        /// this times num.
        /// </summary>
        public int mItemPrice;
        /// <summary>
        /// Exchange item id. CheckClick uses it to look up the config again and sends it in the
        /// purchase request.
        /// </summary>
        public int mItemId;
        /// <summary>
        /// Upper bound for num. PlusClick clamps to it, and Progress and ChangeAmount scale by it.
        /// It must be set before the first SetPerchaseNum call.
        /// </summary>
        public int itemMax;
        /// <summary>
        /// Current quantity. The initial 2 is replaced when the page calls SetPerchaseNum(1) during
        /// InitPage.
        /// </summary>
        private int num=2;

        public PopPage_PurchaseModel(PopPage_PurchaseProp pPopPage_PurchaseProp) :
            base(pPopPage_PurchaseProp)
        {
        }

        /// <summary>
        /// 标题
        /// </summary>
        public string  Title
        {
            get => _privateTitleProperty.GetValue();
            set => _privateTitleProperty.SetValue(value);
        }
        
        /// <summary>
        /// 物品icon
        /// </summary>
        public string  ItemIcon
        {
            get => _privateItemIconProperty.GetValue();
            set => _privateItemIconProperty.SetValue(value);
        }
        
        /// <summary>
        /// 购物名称
        /// </summary>
        public string  ItemName
        {
            get => _privateItemNameProperty.GetValue();
            set => _privateItemNameProperty.SetValue(value);
        }
        
        /// <summary>
        /// 一件需要钻石的图标
        /// </summary>
        public string  MonovalIcon
        {
            get => _privateMonovalIconProperty.GetValue();
            set => _privateMonovalIconProperty.SetValue(value);
        }

        /// <summary>
        /// 一件需要钻石数量
        /// </summary>
        public string  MonovalPrice
        {
            get => _privateMonovalPriceProperty.GetValue();
            set => _privateMonovalPriceProperty.SetValue(value);
        }
        /// <summary>
        /// 物品描述
        /// </summary>
        public string  ItemInfo
        {
            get => _privateItemInfoProperty.GetValue();
            set => _privateItemInfoProperty.SetValue(value);
        }
        
        /// <summary>
        /// 购买数量
        /// </summary>
        public string  Num
        {
            get => _privateNumProperty.GetValue();
            set => _privateNumProperty.SetValue(value);
        }
        
        /// <summary>
        /// 总价真是需要的图标
        /// </summary>
        public string  TotalIcon
        {
            get => _privateTotalIconProperty.GetValue();
            set => _privateTotalIconProperty.SetValue(value);
        }
        
        /// <summary>
        /// 总价格=物品价格*数量
        /// </summary>
        public int  TotalPrice
        {
            get => _privateTotalPriceProperty.GetValue();
            set => _privateTotalPriceProperty.SetValue(value);
        }

        /// <summary>
        /// Returns the FloatProperty object itself rather than its value, unlike the other members.
        /// </summary>
        public UIBinding.FloatProperty ProgressProperty
        {
            get { return _privateProgressProperty; }
        }
        /// <summary>
        /// 滑动条
        /// </summary>
        public float  Progress
        {
            get => _privateProgressProperty.GetValue();
            set => _privateProgressProperty.SetValue(value);
        }

        /// <summary>
        /// 颜色
        /// </summary>
        public bool TextColor
        {
            get => _privateTextColorProperty.GetValue();
            set => _privateTextColorProperty.SetValue(value);
        }
        
        /// <summary>
        /// 图标旋转值
        /// </summary>
        public Vector3 IconRotation
        {
            get => _privateIconRotationProperty.GetValue();
            set => _privateIconRotationProperty.SetValue(value);
        }

        /// <summary>
        /// 减号按钮颜色
        /// </summary>
        public bool ReduceColor
        {
            get => _privateReduceColorProperty.GetValue();
            set => _privateReduceColorProperty.SetValue(value);
        }
        
        /// <summary>
        /// 加号按钮颜色
        /// </summary>
        public bool PlusColor
        {
            get => _privatePlusColorProperty.GetValue();
            set => _privatePlusColorProperty.SetValue(value);
        }
        /// <summary>
        /// 减少数量
        /// </summary>
        public void ReduceClick()
        {
            // Floors the quantity at 1, so with num 1 it goes to 0 and then back to 1.
            num--;
            if (num < 1)
            {
                num = 1;
            }
            SetPerchaseNum(num);
        }
        
        /// <summary>
        /// 增加数量
        /// </summary>
        public void PlusClick()
        {
            // Caps the quantity at itemMax. For example, with itemMax 5 and num 5, it becomes 6
            // and then 5.
            num++;
            if (num > itemMax)
            {
                num = itemMax;
            }
            SetPerchaseNum(num);
        }

        /// <summary>
        /// 购买
        /// </summary>
        public void CheckClick()
        {
            // Looks up the exchange entry again to get fromRes (what is paid) and toRes (what is
            // received).
            var data = CfgDataCollection.GetStorePropCfgData(true).GetResExchangeItem(mItemId);
            // The cost is taken when tapped, e.g. price 30 and num 4 give 120. The lambda reads
            // num and mItemPrice from the fields when it runs.
            Singleton<PurchaseWorkflow>.Inst.StartPurchase(data.fromRes, mItemPrice * num, "购买道具",
                () =>
                {
                    // Runs only when the workflow calls this callback, and it sends the item id
                    // and quantity to the server.
                    Client.Request("PurchaseStoreProp", mItemId, num).ContinueWith(t =>
                    {
                        // The continuation runs on the synchronization context captured here, so
                        // the tip and analytics calls run on that context's thread.
                        if (t.Result.Success)
                        {
                            MonoSingleton<TipsMar>.Inst.Create(LanguageManager.GetValue("YouGotThe", num,
                                LocalizeUtils.GetResNameByResId(data.toRes)), TipsType.CommonBuy);
                        }
                        // The analytics event is logged whether or not the request reported
                        // Success.
                        GameAnalysis.GA_PurchaseStoreItem(new ResCost(data.fromRes, mItemPrice * num), data.toRes);
                    }, TaskScheduler.FromCurrentSynchronizationContext());
                });
            // The popup closes right after the workflow starts, without waiting for the callback
            // or the server result.
            OnTapClose();
        }

        /// <summary>
        /// 设置购买数量后的数据
        /// </summary>
        /// <param name="pNum"></param>
        public void SetPerchaseNum(int pNum)
        {
            // A value of 0 becomes 1, while other values are not clamped here and callers must
            // keep them within 1..itemMax. For example, ChangeAmount with percent 0 gives
            // CeilToInt(0) = 0, which becomes 1.
            num = pNum == 0 ? 1 : pNum;
            Num = LanguageManager.GetAddColonValue("ItemAmountAdd",AppendPos.Rear)+num;
            // num 1 maps to 0 unless itemMax is 1, in which case it maps to 1; otherwise the value
            // is num/itemMax. For example, num 3 of 10 gives 0.3. ChangeAmount with max 10 and
            // percent 0.25 gives ceil(2.5) = 3, so this then writes 0.3.
            Progress = num == 1 ? (itemMax == 1 ? 1 : 0) : (float) num / itemMax;
            TotalPrice = (num * mItemPrice);
            // True when the user's Diamond balance covers the total just computed.
            TextColor = (Singleton<UserProfile>.Inst.Diamond >= TotalPrice);
            // The flags are false at the bounds: the minus flag when num is 1 and the plus flag
            // when num equals itemMax.
            ReduceColor = num != 1;
            PlusColor = num != itemMax;

        }
        
        public void ChangeAmount(float percent)
        {
            // With itemMax 0 or 1 there is no range to choose from, so num stays as it is.
            if (itemMax <= 1)
            {
               return; 
            }
            // This local num shadows the field. The ceiling makes any positive percent give at
            // least 1, e.g. max 10 with 0.01 gives 1 and with 1.0 gives 10.
            var num = Mathf.CeilToInt(itemMax * percent);
            SetPerchaseNum(num);
        }

    }
}
