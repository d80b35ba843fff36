/*
 * Stores a VIP expiry timestamp and compares it with server time. PurchaseVip checks the id
 * against the VIP config, sends the request, and on success shows a tip and reports analytics. It
 * does not change outDateTime itself.
 */
namespace Dravinix
{
    using GA;
    using System;
    using System.Threading.Tasks;
    using XLua;

    [Hotfix]
    public class VipProfile : IVipProfile
    {
        private double outDateTime;

        public void LoadProfile(double vip)
        {
            this.outDateTime = vip;
        }

        public bool PurchaseVip(int vipId)
        {
            IVipCfgData data = CfgDataCollection.GetVipCfgData(true);
            if (!data.ValidateId(vipId))
            {
                Debugger.Log("Vip Id 有误!");
                return false;
            }
            Client.Request("PurchaseVip", new object[] { vipId }).ContinueWith(delegate (Task<JsonRPCResult> t) {
                try
                {
                    if (t.Result.Success)
                    {
                        this.HandleAfter_PurchaseVip(vipId);
                    }
                }
                catch (Exception exception)
                {
                    Debugger.LogError(exception.StackTrace);
                }
            }, TaskScheduler.FromCurrentSynchronizationContext());
            // True means the request was sent, not that the purchase went through.
            return true;
        }

        private void HandleAfter_PurchaseVip(int vipId)
        {
            IVipCfgData vipCfgData = CfgDataCollection.GetVipCfgData(true);
            // Converts sustain from seconds to days for the tip, so 2592000 shows as 30.
            MonoSingleton<TipsMar>.Inst.Create(LanguageManager.GetValue("VIPPurchased", vipCfgData.GetVipCfgInfo(vipId).sustain / 86400.0), TipsType.CommonBuy);
            GameAnalysis.GA_PurchaseVip(vipCfgData.GetVipCfgInfo(vipId).price, vipId);
        }

        public bool IsVip()
        {
            return (this.outDateTime > MonoSingleton<TimeManager>.Inst.ServerTimestamp);
        }

        /// <summary>
        /// The comparison is strict, so an expiry equal to the current server time is not VIP.
        /// </summary>
        public bool IsVip(double timestamp)
        {
            return (timestamp > MonoSingleton<TimeManager>.Inst.ServerTimestamp);
        }

        /// <summary>
        /// Becomes negative once the expiry has passed.
        /// </summary>
        public double GetLeftTime()
        {
            double serverTimestamp = MonoSingleton<TimeManager>.Inst.ServerTimestamp;
            return (this.outDateTime - serverTimestamp);
        }
    }
}
