/*
 * Tracks one pushed purchase pack, which stays available for three days from a start time supplied
 * to Init. A once-per-second countdown clears the pack when that window ends. Each Push call
 * broadcasts "PushPackUpdate". AutoPush opens the purchase page for the active pack at most once
 * per configured interval. UpdateStarterPackData reports starter-pack state to the server while
 * the pack is unpurchased.
 */
using System.Collections.Generic;


// 弹窗以及推送礼包管理类，单例类，负责初始化、推送礼包、倒计时、自动推送、登录时开启礼包状态更新
public class PushPackManager : MonoSingleton<PushPackManager>
{
    //倒计时间隔
    public const int intervalSeconds = 3*24*3600;
    //当前在推送的礼包名称
    public string pushPackName;
    //推送倒计时
    public double leftSeconds;
    //推送礼包开始时间
    public int pushPackStartTime;

    // 构造
    public PushPackManager()
    {
        pushPackName = string.Empty;
    }

    // 初始化
    public void Init(object obj)
    {
        if(obj is Dictionary<string, object>)
        {
            Dictionary <string,object> joToDepot = obj as Dictionary<string,object>;
            pushPackStartTime = int.Parse(joToDepot["startTime"].ToString());
            int packIndex = int.Parse(joToDepot["index"].ToString());
            // The numeric index from the data is turned into a product, and only that product's id
            // is kept as the pushed pack.
            IAPProduct pushPack = DataMgrSingleton<IAPProductManager>.Inst.GetPushProduct(packIndex);
            pushPackName = pushPack.productId;
        }
        else
        {
            pushPackName = string.Empty;
        }
        //开始推送
        Push();
    }

    //开始推送
    private void Push()
    {
        // Stops any running countdown so that calling Init again does not stack repeating timers.
        CancelInvoke();
        if(!string.IsNullOrEmpty(pushPackName)) 
        {
            // Time left is three days minus the time elapsed since the start. For example, a start
            // 3600 seconds ago gives 259200 - 3600 = 255600.
            leftSeconds = intervalSeconds - ((int)TimeManager.inst.ServerTime - pushPackStartTime);
            if(leftSeconds > 0)
            {
                InvokeRepeating("Countdown",1,1);
            }
            else
            {
                pushPackName = string.Empty;
            }
        }
       // Listeners are notified even when no pack is active, so they can also hide it.
       Messenger.Broadcast("PushPackUpdate");
    }

 

    private void Countdown()
    {
        leftSeconds--;
        // At zero, Push recomputes the time left from server time and clears the pack if it has
        // expired.
        if(leftSeconds <= 0)
        {
            CancelInvoke();
          Push();
        }
    }

    //自动推送礼包
    public bool AutoPush()
    {
        double now = TimeManager.inst.ServerTime;
        if(!LocalUserProfileManager.inst.HasKey("LastAutoPushPackTime"))
        {
            // Seeding the timestamp on first use means the first automatic popup waits a full
            // interval.
            LocalUserProfileManager.inst.SetString("LastAutoPushPackTime", now.ToString());
        }
        if(!string.IsNullOrEmpty(pushPackName)) 
        {
            double lastAutoPushPackTime = double.Parse(LocalUserProfileManager.inst.GetString("LastAutoPushPackTime",now.ToString())); 
            // A stored time in the future is clamped to now so it cannot hold off popups
            // indefinitely.
            if(lastAutoPushPackTime > now)
            {
                lastAutoPushPackTime = now;
            }
            if(now - lastAutoPushPackTime >= GameEtcCfgMgr.Inst.AutoPopIntervalSeconds)
           {
               LocalUserProfileManager.inst.SetString("LastAutoPushPackTime", now.ToString());
                // The purchase page reads the pack name from temporary data under this key.
                TempData.inst.Put("PushOfPurchas",pushPackName);
                PageController.inst.ShowPushPackPurchasePage(1f);
                return true;
           }
        }
        return false;
    }


    //更新新手礼包数据
    public void UpdateStarterPackData()
    {
        if(UserProfile.inst.PurchasedStarterPack == 0)
        {
	        //登录的时候，判断有没有未发同步的新手礼包
            if(LocalUserProfileManager.inst.HasKey("StarterPack"))
            {
                string json = LocalUserProfileManager.inst.GetString("StarterPack",string.Empty);
               Dictionary<string,object> joToDepot = MiniJSON.Json.Deserialize(json) as Dictionary<string,object>;
                double time = double.Parse(joToDepot["time"].ToString());
                bool complete = bool.Parse(joToDepot["purchased"].ToString());
                // A locally saved starter-pack record is sent with its purchased flag encoded as 1
                // or 0.
                Client.inst.Request("UpdateStarterPackData", time,complete ? 1 :0);
           }
           else if(UserProfile.inst.StartPackPushTime == 0)
           {
                // With no saved record and no push time yet, the current server time is sent as
                // the start, marked not purchased.
                double time = TimeManager.inst.ServerTime;
                Client.inst.Request("UpdateStarterPackData", time,0);
             
           }
        }
    }

    public override void Release()
    {
       
    }
    
}
