/*
 * Team chat item that binds the sender title, the relative send time and the item type through
 * EZData properties. Setting ChatItemType picks a background sprite from BKGS and makes that
 * sprite's transform the maxBounds. Update refreshes the time text every frame while that sprite
 * is visible, measuring the age against server time.
 */
using UnityEngine;
using System;

public class UITeamChatMsgItem : UIChatMsgItem
{
    public long SendTime;

    // 0 :	Public Chat
    // 1 : Request
    // 2 : Versus


    public UISprite[] BKGS = new UISprite[4];

    #region Model
    private readonly EZData.Property<string> _privateSenderTitleProperty = new EZData.Property<string>();
    public EZData.Property<string> SenderTitleProperty
    {
        get
        {
            return _privateSenderTitleProperty;
        }
    }
    public string SenderTitle {
        get { return SenderTitleProperty.GetValue(); }
        set { SenderTitleProperty.SetValue(value); }
    }

    private readonly EZData.Property<string> _privateTimeProperty = new EZData.Property<string>();
    public EZData.Property<string> TimeProperty
    {
        get
        {
            return _privateTimeProperty;
        }
    }
    public string Time {
        get { return TimeProperty.GetValue(); }
        set { TimeProperty.SetValue(value); }
    }

    private readonly EZData.Property<int> _privateChatItemTypeProperty = new EZData.Property<int>();
    public EZData.Property<int> ChatItemTypeProperty
    {
        get
        {
            return _privateChatItemTypeProperty;
        }
    }
    public int ChatItemType {
        get { return ChatItemTypeProperty.GetValue(); }
        set { ChatItemTypeProperty.SetValue(value);
            this.maxBounds = BKGS[ChatItemType].transform;}
    }
    #endregion

    void Update()
    {
        bool visible = BKGS[ChatItemType].isVisible;
        if (visible)
        {
            // Converts milliseconds to whole seconds. For example, 89600 ms becomes 89.6, which
            // rounds to 90 s; that falls in the MinutesAgo branch with 90 / 60 = 1.
            double sec = System.Math.Round((MonoBehaviourSingleton<TimeManager>.inst.ServerTime_MS - SendTime) / 1000d);
            int time = (int)sec;
            // Shows JustNow when the age is under 60 s. A send time ahead of server time gives a
            // negative age, which also lands here.
            if (time < 60)
            {
                this.Time =MonoBehaviourSingleton<LanguageManager>.inst.GetValue("JustNow");
            }
            else if (time < 60 * 60)
            {
                this.Time = MonoBehaviourSingleton<LanguageManager>.inst.GetValue("MinutesAgo", time / 60);
            }
            else if (time < 60 * 60 * 24)
            {
                this.Time = MonoBehaviourSingleton<LanguageManager>.inst.GetValue("HoursAgo", time / (60 * 60));
            }
            else
            {
                this.Time = MonoBehaviourSingleton<LanguageManager>.inst.GetValue("DaysAgo", time / (60 * 60 * 24));
            }
        }

    }
    public void UpdateParams(DisplayMsg message)
    {
        this.SenderAlias = message.senderAlias;
		// The default of 1 does not survive a failed parse, because TryParse writes 0 on failure.
		// A non-numeric avatar therefore yields sprite 0.
		int senderAvatarBuffer = 1;
		int.TryParse (message.senderAvatar, out senderAvatarBuffer);
		SenderAvatar = UIDataUtils.GetAvatarSprite(senderAvatarBuffer);
        this.SenderId = message.senderId;
        this.Msg = message.msg;
        this.SendTime = message.time;
    }
}
