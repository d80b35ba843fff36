/*
 * Shows a bonus list passed in through Refresh instead of loading its own. On bring-in it sets a
 * success title and an intro chosen by the GiftType value in TempData; any other type leaves Intro
 * unchanged.
 */
using UnityEngine;
using System.Collections.Generic;
using EZData;

public class ActivityBonusPage : DailyBonusPage
{
    public override void OnTapReceive()
    {
        PageController.inst.ClickFirstMask();
    }

    /// <summary>
    /// 设置
    /// </summary>
    public void Refresh(List<BonusItem> _bonusList)
    {
        bonusList = _bonusList;
    }

    /// <summary>
    /// Left empty, so the page fetches no list of its own and the list comes only through Refresh.
    /// </summary>
    protected override void GetBonusList() { }

    protected override void OnPageEvtBringIn()
    {
        base.OnPageEvtBringIn();
        string type = TempData.inst.Get("GiftType").ToString();
        Title = LanguageManager.inst.GetValue("ReceiveSuccess");
        if (type == GiftType.A.ToString())
        {
            Intro = LanguageManager.inst.GetValue("ReceivedGiftA");
        }
        else if (type == GiftType.B.ToString())
        {
            Intro = LanguageManager.inst.GetValue("ReceivedGiftB", ChannelManager.inst.GetChannelName());
        }
    }
}
