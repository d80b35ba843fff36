/*
 * Two enums: ModePage, with pinned values 0 to 3, and ActivityType, counted from 0 in declaration
 * order.
 */
using Dravinix ;

namespace VelviVo
{
	public enum ModePage
	{
		SingleMode = 0,
		CareerMode = 1,
		MissionMode = 2,
		ActiveMode = 3,
	}

    public enum ActivityType
    {
        DailyFight,             //每日，击杀x个低空1级以上
        SumFight,               //累积，击杀地空x个，可领取x，最多x次
        FestivalLogin,          //节日，活动登录
        BigFight,               //大战，击杀x个高空x级
        DailyCharge,            //每日，单笔充值x,最多x次
        SumCharge,              //累计，累计充值x钻
        DailyConsume,           //每日，消耗x钻
        SumConsume,             //累计，累计消耗
        DailyPeriod,            //每日，得分x
        DailyShare,             //每日，和微信分享1次
        FestivalShare,          //活动，和朋友连击
        FestivalExchange,       //活动，兑换物品
        GiftCode,               //礼包码
        /// <summary>
        /// End is 13, one past GiftCode, which equals the number of members above it.
        /// </summary>
        End
    }
}
