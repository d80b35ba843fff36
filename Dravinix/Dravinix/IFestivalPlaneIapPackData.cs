/*
 * Festival plane in-app purchase packs: the pack active at a given time, and the pack currently
 * pushed.
 */
using System;

namespace Dravinix
{
    /// <summary>
    /// 节日礼包
    /// </summary>
    public interface IFestivalPlaneIapPackData : ICfgData
    {
        FestivalPlaneIapPackItem GetActiveFestivalPlaneIapPackItem(DateTime dateTime);
        FestivalPlaneIapPackItem GetCurrentPushPack();
    }
}
