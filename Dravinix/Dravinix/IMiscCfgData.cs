/*
 * ICfgData exposing fixed tuning values as typed properties: int counts and rates, plus float VIP
 * and match multipliers. Keys without their own property are read through Get<T>, whose
 * defaultValue is default(T) unless the caller passes one.
 */
namespace Dravinix
{
    public interface IMiscCfgData : ICfgData
    {
        int UpgradeRwdDmd { get; }
        
        // VIP parameters
        float VipDailyRwdGoldAdd { get; }
        float VipRwdGoldAdd { get; }
        float VipRwdExpAdd { get; }
        float QuickMatchRwdAdd { get; }
        float ColorSmokeSustain { get; }
        int MaxFriendCount { get; }
        int GuideGold { get; }
        int GuideDiamond { get; }
        int GuidePowerFragment { get; }

        int CoinF2DiamondRate { get; }

        int WorldChatFreeCount { get; }

        // interface to read parameters which are not defined
        T Get<T>(string key, T defaultValue = default(T));
    }
}
