/*
 * Backs a page that shows the reward count the player's VS points earn and lets the player claim
 * it. UpgradeInfoPage creates an UpgradeInfoMode in Awake and makes it the view's context. On
 * every bring-in it fills the title and text from LanguageManager keys and the reward count from a
 * VS-point tier table. The claim button sends a "ReceiveVSPointReward" request through Client.
 */
using System.Collections;
/// <summary>
/// 可领取奖励描述
/// </summary>
public class UpgradeInfoMode : CommonModel
{
    private readonly EZData.Property<string> _privateUpgradeInfoProperty = new EZData.Property<string>();
    public EZData.Property<string> UpgradeInfoProperty
    {
        get { return _privateUpgradeInfoProperty; }
    }

    public string UpgradeInfo
    {
        get { return UpgradeInfoProperty.GetValue(); }
        set { UpgradeInfoProperty.SetValue(value); }
    }

    private readonly EZData.Property<int> _privateRewardNumProperty = new EZData.Property<int>();
    /// <summary>
    /// 可以领取的数量
    /// </summary>
    public EZData.Property<int> RewardNumProperty
    {
        get { return _privateRewardNumProperty; }
    }

    public int RewardNum
    {
        get { return RewardNumProperty.GetValue(); }
        set { RewardNumProperty.SetValue(value); }
    }

    public void ClickReceive()
    {
        // Sends only the request name; the reward count shown on the page is not passed along.
        MonoSingleton<Client>.inst.Request("ReceiveVSPointReward");
    }
}

public class UpgradeInfoPage : BasePage
{
    UpgradeInfoMode upgradeInfoMode;

    void Awake()
    {
        upgradeInfoMode = new UpgradeInfoMode();
        // The context is set in Awake, so the model exists before OnBringIn fills it.
        View.SetContext(upgradeInfoMode);
    }

    public override void OnCreate(Hashtable param)
    {
    }

    public override void OnBringIn(Hashtable param)
    {
        base.OnBringIn(param);
        InitPage();
    }

    void InitPage()
    {
        upgradeInfoMode.Title = MonoBehaviourSingleton<LanguageManager>.inst.GetValue("UpgradeInfoTitle");
        upgradeInfoMode.UpgradeInfo = MonoBehaviourSingleton<LanguageManager>.inst.GetValue("UpgradeInfo");
        // Recomputed on every bring-in, so the count follows the current VS points.
        upgradeInfoMode.RewardNum = VSPointToDiamond(UserProfile.inst.VSPoint);
    }

    int VSPointToDiamond(int VSPoint)
    {
        // Tiers are checked from the highest threshold down, and the first match wins. For
        // example, 12000 points fails 50000, 30000 and 20000, then returns 500 at the 10000 tier.
        if (VSPoint >= 50000) // 天神
        {
            return 1500;
        }
        else if (VSPoint >= 30000) // 王者
        {
            return 1000;
        }
        else if (VSPoint >= 20000) // 钻石
        {
            return 700;
        }
        else if (VSPoint >= 10000) // 铂金
        {
            return 500;
        }
        else if (VSPoint >= 5000) // 黄金
        {
            return 300;
        }
        else if (VSPoint >= 1000) // 白银
        {
            return 200;
        }
        else if (VSPoint >= 500) // 青铜
        {
            return 100;
        }
        else if (VSPoint >= 100) // 青铜
        {
            return 50;
        }
        else if (VSPoint >= 0) // 青铜
        {
            return 25;
        }

        // Reached only when the point total is negative.
        return 0;
    }
}
