/*
 * A page announcing a new season. On creation it fills a bindable title from the language table
 * and a reward amount from game config; the receive button asks the server for the reward and
 * closes the page.
 */
using System.Collections;
using EZData;

public class NewSeasonInfoPage : BasePage
{
    private readonly Property<string> _privateTitleProperty = new Property<string>();

    public Property<string> TitleProperty
    {
        get { return _privateTitleProperty; }
    }
    public string Title
    {
        get { return TitleProperty.GetValue(); }
        set { TitleProperty.SetValue(value); }
    }
    private readonly Property<int> _privateRewardProperty = new Property<int>();

    public Property<int> RewardProperty
    {
        get { return _privateRewardProperty; }
    }
    public int Reward
    {
        get { return RewardProperty.GetValue(); }
        set { RewardProperty.SetValue(value); }
    }

    public void ClickClose()
    {
        Hide();
    }

    public override void OnCreate(Hashtable param)
    {
        Title = MonoBehaviourSingleton<LanguageManager>.inst.GetValue("NewSeasonInfoTitle");
        Reward = DataMgrSingleton<GameEtcCfgMgr>.Inst.NewSeasonReward;
    }

    /// <summary>
    /// The page closes right after sending the request, without waiting for a reply.
    /// </summary>
    public void ClickReceive()
    {
        MonoSingleton<Client>.inst.Request("ReceiveNewSeasonReward");
        ClickClose();
    }
}
