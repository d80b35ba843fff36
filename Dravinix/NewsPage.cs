/*
 * A news sub-page whose bound properties control the message, a download button's visibility and a
 * compensation claim entry. The message and download visibility are set once on creation. The
 * compensation flag is refreshed each time the page is brought in and whenever the profile update
 * message arrives, and the table layout is then recomputed. The message listener is registered
 * only while the component is enabled.
 */
using System.Collections;
using EZData;
using UnityEngine;

public class NewsPage : SubPage
{
    public UITable table;
    private readonly StringProperty _privateMsgProperty = new StringProperty();

    public StringProperty MsgProperty
    {
        get { return _privateMsgProperty; }
    }

    public string Msg
    {
        get { return MsgProperty.GetValue(); }
        set { MsgProperty.SetValue(value); }
    }

    void OnEnable()
    {
        Messenger.AddListener("UserProfileUpdated", UserProfileUpdated);
    }
    void OnDisable()
    {
        Messenger.RemoveListener("UserProfileUpdated", UserProfileUpdated);
    }

    private readonly BoolProperty _privateBOVisibleProperty = new BoolProperty();

    /// <summary>
    /// expose the private property
    /// </summary>
    public BoolProperty BOVisibleProperty
    {
        get { return _privateBOVisibleProperty; }
    }

    public bool BOVisible
    {
        get { return BOVisibleProperty.GetValue(); }
        set { BOVisibleProperty.SetValue(value); }
    }

    private readonly BoolProperty _privateCompensation38VisibleProperty = new BoolProperty();

    /// <summary>
    /// expose the private property
    /// </summary>
    public BoolProperty Compensation38VisibleProperty
    {
        get { return _privateCompensation38VisibleProperty; }
    }

    public bool Compensation38Visible
    {
        get { return Compensation38VisibleProperty.GetValue(); }
        set { Compensation38VisibleProperty.SetValue(value); }
    }

    public override void OnCreate(Hashtable data)
    {
        BOVisible = DataMgrSingleton<GameEtcCfgMgr>.Inst.BOVisible;

        // A different fair-play text key is used when the channel id is "Admob".
        if (MonoBehaviourSingleton<ChannelManager>.inst.GetChannelId() == "Admob")
        {
            Msg = MonoBehaviourSingleton<LanguageManager>.inst.GetValue("FairPlayMsg_MAC");
        }
        else
        {
            Msg = MonoBehaviourSingleton<LanguageManager>.inst.GetValue("FairPlayMsg");
        }
    }

    public override void OnBringIn(Hashtable param)
    {
        base.OnBringIn(param);
        Compensation38Visible = Singleton<CompensationAndRewardManager>.inst.Compensation38Visible;
        StartCoroutine(reposition());
    }

    void UserProfileUpdated()
    {
        Compensation38Visible = Singleton<CompensationAndRewardManager>.inst.Compensation38Visible;
        StartCoroutine(reposition());
    }

    public void DownloadBO()
    {
        Application.OpenURL(MonoSingleton<GameConfigManager>.inst.config.BO_url);
    }

    /// <summary>
    /// Waits one frame before asking the table to reposition, so the visibility change takes effect
    /// before layout. It does nothing when the object is inactive or no table is assigned.
    /// </summary>
    IEnumerator reposition()
    {
        if (gameObject.activeInHierarchy && table)
        {
            yield return null;
            table.repositionNow = true;
        }
    }

    public void ReceiveCompensation38()
    {
        // Sends the request only; Compensation38Visible is not changed here.
        MonoSingleton<Client>.inst.Request("ReceiveCompensation38");
    }

}
