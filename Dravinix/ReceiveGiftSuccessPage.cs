/*
 * Reuses the daily bonus layout as a confirmation after a gift is received. The title is set once
 * at creation. Each bring-in chooses the intro text from the gift type and shows the rewards
 * passed in the parameters. Both receive and close only hide the page.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Collections;
using EZData;

public class ReceiveGiftSuccessPage : DailyBonusPage
{
    public ReceiveGiftSuccessPage(){}

    public override void OnTapReceive()
    {
        Hide();
    }

    /// <summary>
    /// Left empty, so bonusList only ever holds a list passed in the parameters.
    /// </summary>
    protected override void GetBonusList()
    {
    }
    
    public override void OnCreate(Hashtable param)
    {
        Title = MonoBehaviourSingleton<LanguageManager>.inst.GetValue("ReceiveSuccess");
    }
    public override void OnBringIn(System.Collections.Hashtable param)
    {
        // The base OnBringIn is not called, so the daily refresh does not run here. A missing
        // giftType yields null and leaves Intro unchanged.
        string giftType = (string)param["giftType"];

        if (giftType == GiftType.A.ToString())
        {
            Intro = MonoBehaviourSingleton<LanguageManager>.inst.GetValue("ReceivedGiftA");
        }
        else if (giftType == GiftType.B.ToString())
        {
            // The gift B text is formatted with the current channel name.
            Intro = MonoBehaviourSingleton<LanguageManager>.inst.GetValue("ReceivedGiftB", MonoBehaviourSingleton<ChannelManager>.inst.GetChannelName());
        }

        // Rows are not cleared first; GetItem reuses existing rows by index.
        if (param.ContainsKey("bonusList"))
        {
            bonusList = (List<BonusItem>)param["bonusList"];
            if (bonusList.Count > 0)
            {
                for (int i = 0; i < bonusList.Count; i++)
                {
                    BonusItem bonusItem = bonusList[i];
                    BonusPageItem pageItem = GetItem(i);
                    BindBonusPageItem(bonusItem, pageItem);
                }
            }
        }

    }

    // 关闭按钮
    public void ClickClose()
    {
        Hide();
    }
}
