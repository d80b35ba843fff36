/*
 * Keeps a player's golden helmet season state, loaded from JSON: score, ticket count, season id,
 * per-task progress, and a per-level bit mask of claimed rewards. Public calls send server
 * requests through Client.Request. Their continuations run on the caller's synchronization
 * context, where they update popups, analytics and the reward page. Claim methods set mask bits
 * before the request goes out and restore the saved mask if the server reports failure. Nothing
 * here adds score or tickets; those values change only when Load runs again.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using GA;
using MiniJSON;
using UnityEngine;
using VelviVo;

namespace Dravinix {
  /// <summary>
  /// Load is the only place score, ticket and task progress are written; request handlers here
  /// never change them.
  /// </summary>
  public class GoldenHelmetProfile : JsonProfile, IGoldenHelmetProfile {
    private int currentScore = 0;
    private int ticket = 0;
    /// <summary>
    /// Maps a task id to the progress value read from the "task" object; tasks without an entry
    /// read as 0 through GetTaskTargetAmount.
    /// </summary>
    private Dictionary<int, int> taskRecordDic = new Dictionary<int, int>();

    // bit位，1表示白银，2表示黄金
    private Dictionary<int, int> receivedMaskDic = new Dictionary<int, int>();
    /// <summary>
    /// Compared with the configured season in TryRefreshSeason and overwritten there as soon as a
    /// change is seen.
    /// </summary>
    private int seasonId = 0;

    /// <summary>
    /// Clears the score, ticket, task and mask state first so a reload never keeps old entries.
    /// seasonId is not cleared, so null or non-object JSON keeps the previous id.
    /// </summary>
    protected override void Load(String jsonContent) {
      try {
        currentScore = 0;
        ticket = 0;
        taskRecordDic.Clear();
        this.receivedMaskDic.Clear();
        var dic = Json.Deserialize(jsonContent) as Dictionary<string, object>;
        if (null == dic) {
          return;
        }

        currentScore = DataUtil.TryGetInt(dic, "sc", 0);
        ticket = DataUtil.TryGetInt(dic, "ti", 0);
        seasonId = DataUtil.TryGetInt(dic, "id", 0);
        var taskDic = DataUtil.TryGetDictionary(dic, "task");
        if (null != taskDic) {
          foreach (var kv in taskDic) {
            // A non-numeric key throws here; the catch below logs it, and anything read before
            // that point stays in the fields.
            var key = Int32.Parse(kv.Key);
            var value = 0;
            // An unparsable task value is stored as 0, because TryParse sets its out value to 0 on
            // failure.
            int.TryParse(kv.Value.ToString(), out value);
            taskRecordDic[key] = value;
          }
        }

        var receivedMaskDic = DataUtil.TryGetDictionary(dic, "recLev");
        if (null != receivedMaskDic) {
          foreach (var kv in receivedMaskDic) {
            int tmp = Int32.Parse(kv.Key);
            // Holds the mask bits described above; for example 3 means both the silver bit and the
            // gold bit are set.
            this.receivedMaskDic[tmp] = Convert.ToInt32(kv.Value);
          }
        }
      } catch (System.Exception e) {
        Debug.LogError("数据载入错误," + e.StackTrace);
        Debug.LogError(GetType() + " => " + jsonContent);
      }
    }

    public int GetCurrentScore() {
      return currentScore;
    }

    public int GetTicket() {
      return ticket;
    }

    public int GetSeasonId() {
      return seasonId;
    }

    /// <summary>
    /// The "PlayUnlockAni" preference is set to 1 before the request and reset to 0 only when the
    /// server reports failure, so a success leaves it at 1.
    /// </summary>
    public void PurchaseGoldenHelmetTicket(int ticketId) {
      PlayerPrefs.SetInt("PlayUnlockAni", 1);
      Client.Request("PurchaseGoldenHelmetTicket", ticketId).ContinueWith(task => {
        try {
          HandleAfter_PurchaseGoldenHelmetTicket(ticketId, task.Result.Success);
        } catch (Exception e) {
          Debugger.LogError(e.StackTrace);
        }
      }, TaskScheduler.FromCurrentSynchronizationContext());
    }

    /// <summary>
    /// The unlock tip is shown only while the reward page is open; the analytics call happens on
    /// every success.
    /// </summary>
    private void HandleAfter_PurchaseGoldenHelmetTicket(int ticketId, bool success) {
      if (success) {
        if (PageMgr.IsPageActice("Helmet_RewardPage")) {
          MonoSingleton<TipsMar>.Inst.Create("UnlockGoldVersion", TipsType.Common);
        }
        GameAnalysis.GA_PurchaseGoldHelmet(ticketId);
      } else {
        PlayerPrefs.SetInt("PlayUnlockAni", 0);
      }
    }

    public void ReceiveGoldenHelmetTaskScore(int taskId) {
      Client.Request("ReceiveGoldenHelmetTaskScore", taskId).ContinueWith(task => {
        try {
          if (task.Result.Success) {
            HandleAfter_ReceiveGoldenHelmetTaskScore(taskId);
          }
        } catch (Exception e) {
          Debugger.LogError(e.StackTrace);
        }
      }, TaskScheduler.FromCurrentSynchronizationContext());
    }

    /// <summary>
    /// The popup shows the configured task score as a "helmetScore" reward, and only if the task
    /// page is open and the task exists in config.
    /// </summary>
    private void HandleAfter_ReceiveGoldenHelmetTaskScore(int taskId) {
      if (PageMgr.IsPageActice("Helmet_TaskPage")) {
        var taskCfg = CfgDataCollection.GetGoldenHelmetCfgData(true).GetTask(taskId);
        if (null != taskCfg) {
          var chestRwd = new ChestRewardResponseItem();
          chestRwd.resId = "helmetScore";
          chestRwd.amount = taskCfg.score;
          PageMgr.ShowPopPage("PopPage_ShowReward", PageParam.Hash(
            "rewardList", new List<ChestRewardResponseItem> { chestRwd }));
        }
      }
    }

    public int GetTaskTargetAmount(int taskId) {
      int val = 0;
      taskRecordDic.TryGetValue(taskId, out val);
      return val;
    }

    /// <summary>
    /// A level with no configured reward counts as already received. That makes
    /// ReceivePlatinumReward return at once instead of sending a request for nothing.
    /// </summary>
    public bool IsReceivedPlatinumReward(int level) {
      if (String.IsNullOrEmpty(CfgDataCollection.GetGoldenHelmetCfgData(true).GetPlatinumRwd(level))) {
        return true;
      }
      var ret = false;
      int val;
      if (receivedMaskDic.TryGetValue(level, out val)) {
        int mask = 1; // 白银
        if ((val & mask) > 0) {
          ret = true;
        }
      }
      return ret;
    }

    /// <summary>
    /// Same rule as the platinum check, but it tests mask bit 2.
    /// </summary>
    public bool IsReceivedGoldenReward(int level) {
      if (String.IsNullOrEmpty(CfgDataCollection.GetGoldenHelmetCfgData(true).GetGoldenRwd(level))) {
        return true;
      }

      var ret = false;
      int val;
      if (receivedMaskDic.TryGetValue(level, out val)) {
        int mask = 2; // 黄金
        if ((val & mask) > 0) {
          ret = true;
        }
      }
      return ret;
    }

    /// <summary>
    /// The bit is set before the request so the claim shows at once and a second call returns
    /// early. preValMask restores the exact old value on failure, so a gold bit already set is
    /// kept.
    /// </summary>
    public void ReceivePlatinumReward(int level) {
      if (this.IsReceivedPlatinumReward(level)) return;
      int val;
      if (!receivedMaskDic.TryGetValue(level, out val)) {
        val = 0;
      }
      int preValMask = val; // 预先保留原来的状态
      val |= 1;
      receivedMaskDic[level] = val;
      Client.Request("ReceiveGoldenHelmetPlatinumReward", level).ContinueWith(task => {
        try {
          if (task.Result.Success) {
            HandleAfter_ReceiveGoldenHelmetPlatinumReward(level);
          } else {
            receivedMaskDic[level] = preValMask;
          }
        } catch (Exception e) {
          Debugger.LogError(e.StackTrace);
        }
      }, TaskScheduler.FromCurrentSynchronizationContext());
    }

    /// <summary>
    /// The config string is split as "resId:amount", so "gold:100" gives resId "gold" and amount
    /// 100. The popup, analytics, coat record and page update happen only while the reward page is
    /// open; otherwise only the mask bit set earlier remains.
    /// </summary>
    private void HandleAfter_ReceiveGoldenHelmetPlatinumReward(int level) {
      if (PageMgr.IsPageActice("Helmet_RewardPage")) {
        string str = CfgDataCollection.GetGoldenHelmetCfgData(true).GetPlatinumRwd(level);
        var rwd = str.Split(':');
        var chestRwd = new ChestRewardResponseItem();
        chestRwd.resId = rwd[0];
        chestRwd.amount = Int32.Parse(rwd[1]);
        RecordGameAnalysis(chestRwd.resId, false, level, chestRwd.amount);
        PageMgr.ShowPopPage("PopPage_ShowReward", PageParam.Hash(
          "rewardList", new List<ChestRewardResponseItem> { chestRwd }));
        RecordGotCoat(rwd[0]);
        var dic = new Dictionary<int, int>();
        dic.Add(level, 1);
        // The value 1 tells the reward page that only the platinum bit of this level is new.
        SaveReceivedItem(dic);
      }
    }

    /// <summary>
    /// Works like ReceivePlatinumReward, but with bit 2 and the golden request.
    /// </summary>
    public void ReceiveGoldenReward(int level) {
      if (this.IsReceivedGoldenReward(level)) return;
      int val;
      if (!receivedMaskDic.TryGetValue(level, out val)) {
        val = 0;
      }
      int preValMask = val; // 预先保留原来的状态
      val |= 2;
      receivedMaskDic[level] = val;
      Client.Request("ReceiveGoldenHelmetGoldenReward", level).ContinueWith(task => {
        try {
          if (task.Result.Success) {
            HandleAfter_ReceiveGoldenHelmetGoldenReward(level);
          } else {
            receivedMaskDic[level] = preValMask;
          }
        } catch (Exception e) {
          Debugger.LogError(e.StackTrace);
        }
      }, TaskScheduler.FromCurrentSynchronizationContext());
    }

    /// <summary>
    /// Same as the platinum handler, but it reads the golden config and tags the analytics as gold.
    /// </summary>
    private void HandleAfter_ReceiveGoldenHelmetGoldenReward(int level) {
      if (PageMgr.IsPageActice("Helmet_RewardPage")) {
        string str = CfgDataCollection.GetGoldenHelmetCfgData(true).GetGoldenRwd(level);
        var rwd = str.Split(':');
        var chestRwd = new ChestRewardResponseItem();
        chestRwd.resId = rwd[0];
        chestRwd.amount = Int32.Parse(rwd[1]);
        RecordGameAnalysis(chestRwd.resId, true, level, chestRwd.amount);
        PageMgr.ShowPopPage("PopPage_ShowReward", PageParam.Hash(
          "rewardList", new List<ChestRewardResponseItem> { chestRwd }));
        RecordGotCoat(rwd[0]);
        var dic = new Dictionary<int, int>();
        dic.Add(level, 2);
        SaveReceivedItem(dic);
      }
    }

    /// <summary>
    /// Every level from 1 up to the level reached at the current score is marked claimed before the
    /// request. Gold bits are marked only when the ticket count is above zero.
    /// </summary>
    public void ReceiveAllLevelReward() {
      var maxLevel = CfgDataCollection.GetGoldenHelmetCfgData(true).GetLevel(GetCurrentScore());
      var aviSloatCount = GetTicket();
      // 记录下来准备要领取的
      var willReceiveRwds = new Dictionary<int, int>();
      var preReceivedMaskDic = new Dictionary<int, int>();
      for (int i = 1; i <= maxLevel; i++) {
        int val = 0;
        if (!receivedMaskDic.TryGetValue(i, out val)) {
          val = 0;
        }
        // 白银或黄金有一个没领取
        var claimBits = (aviSloatCount > 0 ? 3 : 1) & ~val;
        if (claimBits > 0) {
          // This list holds only the bits this claim sets, so a level with no ticket asks for
          // silver alone.
          willReceiveRwds.Add(i, claimBits);
        }
        // Each looped level's old mask is saved here, including levels with nothing to claim, so
        // the failure path can index every level from 1 to maxLevel.
        preReceivedMaskDic[i] = val;
        val |= 1;
        if (aviSloatCount > 0) {
          val |= 2;
        }
        receivedMaskDic[i] = val;
      }

      // The request is sent even when maxLevel is below 1 and nothing was marked.
      Client.Request("ReceiveAllGoldenHelmetLevReward").ContinueWith(task => {
        try {
          HandleAfter_ReceiveAllGoldenHelmetLevReward(maxLevel, willReceiveRwds, preReceivedMaskDic, task.Result.Success);
        } catch (Exception e) {
          Debugger.LogError(e.StackTrace);
        }
      }, TaskScheduler.FromCurrentSynchronizationContext());
    }

    /// <summary>
    /// On success only the newly claimed bits are turned into rewards. On failure every level's
    /// mask is restored and the page's CanReceiveAll flag is set back to true.
    /// </summary>
    private void HandleAfter_ReceiveAllGoldenHelmetLevReward(int maxLevel,
        Dictionary<int, int> willReceiveRwds, Dictionary<int, int> preReceivedMaskDic, bool success) {
      if (success) {
        var gotCoat = String.Empty;
        var rwdLs = GetReceivedRwdListInBatch(willReceiveRwds, ref gotCoat);
        PageMgr.ShowPopPage("PopPage_ShowReward", PageParam.Hash(
          "rewardList", rwdLs, "needAnim", false));
        RecordGotCoat(gotCoat);
        SaveReceivedItem(willReceiveRwds);
      } else {
        for (var i = 1; i <= maxLevel; i++) {
          receivedMaskDic[i] = preReceivedMaskDic[i];
        }
        var page = PageMgr.GetPage("Helmet_RewardPage") as VelviVo.Helmet_RewardPage;
        if (null != page) {
          page.CanReceiveAll = true;
        }
      }
    }

    /// <summary>
    /// rwdType is the claimBits value: 3 adds both rewards, 1 only platinum, 2 only gold, and other
    /// values add nothing. Empty config strings are skipped. gotCoat ends up holding the last "TZ_"
    /// reward met in dictionary order, so one batch records at most one coat.
    /// </summary>
    private List<ChestRewardResponseItem> GetReceivedRwdListInBatch(
        Dictionary<int, int> willReceiveRwds, ref string gotCoat) {
      var chestRwdLs = new List<ChestRewardResponseItem>();
      foreach (var item in willReceiveRwds) {
        var rwdType = item.Value;
        var level = item.Key;
        var platinumRwd = CfgDataCollection.GetGoldenHelmetCfgData(true).GetPlatinumRwd(level);
        var goldenRwd = CfgDataCollection.GetGoldenHelmetCfgData(true).GetGoldenRwd(level);
        var platinumChestRwdItem = new ChestRewardResponseItem();
        var goldenChestRwdItem = new ChestRewardResponseItem();
        // 3=1|2白银和黄金都有
        if (rwdType == 3) {
          if (!String.IsNullOrEmpty(platinumRwd)) {
            var tmpStr = platinumRwd.Split(':');
            platinumChestRwdItem.resId = tmpStr[0];
            platinumChestRwdItem.amount = Int32.Parse(tmpStr[1]);

            chestRwdLs.Add(platinumChestRwdItem);
            if (platinumRwd.StartsWith("TZ_")) {
              gotCoat = tmpStr[0];
            }
          }
          if (!String.IsNullOrEmpty(goldenRwd)) {
            var tmpStr = goldenRwd.Split(':');
            goldenChestRwdItem.resId = tmpStr[0];
            goldenChestRwdItem.amount = Int32.Parse(tmpStr[1]);

            chestRwdLs.Add(goldenChestRwdItem);
            if (goldenRwd.StartsWith("TZ_")) {
              gotCoat = tmpStr[0];
            }
          }
        }
        // 1白银
        else if (rwdType == 1) {
          if (!String.IsNullOrEmpty(platinumRwd)) {
            var tmpStr = platinumRwd.Split(':');
            platinumChestRwdItem.resId = tmpStr[0];
            platinumChestRwdItem.amount = Int32.Parse(tmpStr[1]);

            chestRwdLs.Add(platinumChestRwdItem);
            if (platinumRwd.StartsWith("TZ_")) {
              gotCoat = tmpStr[0];
            }
          }
        }
        // 2黄金
        else if (rwdType == 2) {
          if (!String.IsNullOrEmpty(goldenRwd)) {
            var tmpStr = goldenRwd.Split(':');
            goldenChestRwdItem.resId = tmpStr[0];
            goldenChestRwdItem.amount = Int32.Parse(tmpStr[1]);

            chestRwdLs.Add(goldenChestRwdItem);
            if (goldenRwd.StartsWith("TZ_")) {
              gotCoat = tmpStr[0];
            }
          }
        }
      }
      return chestRwdLs;
    }

    /// <summary>
    /// "TZ_12" splits on '_' into "TZ" and "12", so suit 12 is recorded on the main page. An empty
    /// string, which the batch path passes when no coat was won, does not start with "TZ" and is
    /// ignored.
    /// </summary>
    private void RecordGotCoat(string resId) {
      if (resId.StartsWith("TZ")) {
        var suitId = 0;
        if (int.TryParse(resId.Split('_')[1], out suitId)) {
          var mainPage = PageMgr.GetPage("MainPage") as MainPage;
          if (null != mainPage) {
            mainPage.RecordNewCoat(suitId);
          }
        }
      }
    }

    /// <summary>
    /// Only the listed resource ids send GiveData, with {0} set to the level and {1} to the amount.
    /// RecordGoldHelmet is called for every claim, whatever the resource.
    /// </summary>
    private void RecordGameAnalysis(string resId, bool isGold, int level, int amount) {
      var assetsChangeTxt = string.Empty;
      switch (resId) {
      case "diamond": // 钻石
        assetsChangeTxt = isGold ? "黄金版{0}级-{1}钻" : "白银版{0}级-{1}钻";
        break;
      case "gold": // 金币
        assetsChangeTxt = isGold ? "黄金版{0}级-{1}金币" : "白银版{0}级-{1}金币";
        break;
      case "darkCrystal": // 黑暗能量水晶
        assetsChangeTxt = isGold ? "黄金版{0}级-{1}个黑暗能量水晶" : "白银版{0}级-{1}个黑暗能量水晶";
        break;
      case "powerFragment": // 黑暗能量颗粒
        assetsChangeTxt = isGold ? "黄金版{0}级-{1}个黑暗能量颗粒" : "白银版{0}级-{1}个黑暗能量颗粒";
        break;
      case "powerShard": // 能量碎片
        assetsChangeTxt = isGold ? "黄金版{0}级-{1}个能量碎片" : "白银版{0}级-{1}个能量碎片";
        break;
      case "powerCrystal": // 能量水晶
        assetsChangeTxt = isGold ? "黄金版{0}级-{1}个能量水晶" : "白银版{0}级-{1}个能量水晶";
        break;
      case "keyC": // 钥匙
        assetsChangeTxt = isGold ? "黄金版{0}级-{1}把钥匙" : "白银版{0}级-{1}把钥匙";
        break;
      }
      if (!String.IsNullOrEmpty(assetsChangeTxt)) {
        var des = string.Format(assetsChangeTxt, level, amount);
        GameAnalysis.GiveData(resId, amount, "金头盔任务奖励" + des);
      }
      string extendStr = isGold ? "黄金版金头盔任务" : "白银版金头盔任务";
      GameAnalysis.RecordGoldHelmet(extendStr, "领取" + level + "级");
    }

    /// <summary>
    /// The passed dictionary maps level to claimed bits, either 1, 2 or 3; it is handed over only
    /// while the reward page is shown.
    /// </summary>
    public void SaveReceivedItem(Dictionary<int, int> newReceiveDic) {
      // 如果奖励页仍然显示，那么记录下来新领取的项，为显示领取状态做准备
      var page = PageMgr.GetPage("Helmet_RewardPage") as VelviVo.Helmet_RewardPage;
      if (null != page && page.Shown) {
        page.newReceiveDic = newReceiveDic;
      }
    }

    /// <summary>
    /// On success the buy-level popup is only hidden; any exception in the continuation is dropped
    /// without a log.
    /// </summary>
    public void PurchaseGoldenHelmetLevel(int purchaseLevel) {
      Client.Request("PurchaseGoldenHelmetLevel", purchaseLevel).ContinueWith(t => {
        try {
          if (t.Result.Success) {
            HandleAfter_PurchaseGoldenHelmetLevel();
          }
        } catch (Exception) {}
      }, TaskScheduler.FromCurrentSynchronizationContext());
    }

    private void HandleAfter_PurchaseGoldenHelmetLevel() {
      PageMgr.Hide("PopPage_BuyHelmetLevel");
    }

    // 如果id变了就发个协议刷
    public void TryRefreshSeason() {
      // The season is looked up at the server timestamp. If there is no match, nothing happens.
      IGoldenHelmetCfgData cfgData = CfgDataCollection.GetGoldenHelmetCfgData(true);
      var nowts = (double)MonoSingleton<TimeManager>.Inst.ServerTimestamp;
      var res = cfgData.GetSeasonAtGivenTime(nowts);
      if (null != res && res.id != seasonId) {
        Client.Request("TryRefreshGoldenHelmet");
        // The local id is updated without waiting for a reply, so later calls in the same season
        // send no more requests, even if this one fails.
        seasonId = res.id;
      }
    }
  }
}
