/**
 * IAP推荐包奖励界面
 **/
public class IapBonusPage : DailyBonusPage
{
    /// <summary>
    /// Claims the IAP pack bonus instead of the daily one, then closes.
    /// </summary>
    public override void OnTapReceive()
    {
        BonusRecordMgr.Inst.ReceiveIapBonus();
        Hide();
    }

    protected override void GetBonusList()
    {
        bonusList = BonusRecordMgr.Inst.IapBonusList;
    }

    protected override void OnPageEvtBringIn()
    {
        base.OnPageEvtBringIn();
        string[] packValues = new string[] { "PrimarySupply", "MidSupply", "SeniorSupply" };

        // IapBonusLevel 1 to 3 picks the pack name; for example, level 2 gives MidSupply. This
        // runs after the base refresh, so it replaces the base title and intro.
        Title = MonoBehaviourSingleton<LanguageManager>.inst.GetValue(packValues[BonusRecordMgr.Inst.IapBonusLevel-1]);
        Intro = MonoBehaviourSingleton<LanguageManager>.inst.GetValue("IapBounsMsg");
    }
}
