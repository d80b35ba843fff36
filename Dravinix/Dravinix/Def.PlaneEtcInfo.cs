using System;
using GameFramework;

using XLua;

namespace Dravinix
{
    [Hotfix]
    public class PlaneEtcInfo
    {
        ///<summary>
        ///@Id                 - 配表ID
        ///@图片ID              - 由配表ID拼接而成
        ///@Category            - 战机类目(Common - 普通, Elite - 菁英, Legend - 传奇, 表格内配1,2,3)
        ///@Ord                 - 战机序号
        /**
        解锁方式：( 只有DefaultUnlocked 可在升级码头界面上选择）
        （1.购买解锁 2.关卡解锁（需要消耗“战机转移星”） 3.默认解锁(直接在升级码头界面选择) ）
        */
        ///@AvailableLimit      - 可用限制(0=不限，1 下周末不可用)
        ///@UnlockType          - 解锁方式(Shop,BlackCore,DefaultUnlocked)
        ///@UnlockArg           - 解锁参数(如购买价格，0=不限)
        ///@Price               - 购买价格
        ///@AdvPri              - 战机优先级
        ///@PshPri              - 推荐优先级
        ///@ActPri              - 活动优先级
        /*战机在 活动关 出现的优先级 ACT_LEVEL*/
        ///@GifPri              - 礼包优先级
        ///@Scale               - 飞机缩放
        ///@不跟随转移码头的进程 -UnlockPlanes = 华夏,凤凰,暴雪,神风,七武士,小丑
        // 是否能够获得的战机 UnlockPlanes中的战机就设为true 大多在关卡内
        public int Id;
        /// <summary>
        /// Config stores category as 1, 2 or 3 for Common, Elite and Legend.
        /// </summary>
        public PlaneCategory Category;
        public int Ord;
        public PlaneAvailableLimit AvailableLimit;
        public PlaneUnlockType UnlockType;
        public int UnlockArg;
        public ResCost Price;
        public int AdvPri;
        public int PshPri;
        public int ActPri;
        public int GifPri;
        /// <summary>
        /// A multiplier on the plane's display size, e.g. 0.9 shows it at 90 percent.
        /// </summary>
        public float Scale;//-战机替换时飞机缩放1.1代表是多1.1倍,比如这样S20,0.9//只在跳出去选择战机的界面用了
        public TechnologPriceSys TPS;
        public int PushOrder;
        /// <summary>
        /// Both multipliers default to 1 so a plane lacking the column costs the same as the
        /// reference plane.
        /// </summary>
        public float TechPriceMult = 1; //每个战机的科技树 		“科技 战机 投入” 相关数值 相对于华夏的倍率
		public float EquipPriceMult =  1;//每个战机的装备栏	“装备 战士 投入” 相关数值 相对于华夏的倍率

        /// <summary>
        /// ToString Test
        /// </summary>
        /// <returns>The <see cref="System.String"/>.</returns>
        public override string ToString(){
            return DataUtil.ToString(this);
        }
    }
}
