/*
 * LoadProfile takes a single double expiry. The IsVip overload with a time argument checks any
 * expiry it is given instead.
 */
namespace Dravinix
{
	public interface IVipProfile
	{
        //vip过期时间也load进来，形成总的init接口
        void LoadProfile(double vipExpireTime);

        //是否处于VIP
        bool IsVip();

        //执行时间和过期时间确定是否vip
        bool IsVip(double expireTime);

        //开通贵族
        bool PurchaseVip(int vipId);

        //获取剩余时间
        double GetLeftTime();
    }
}
