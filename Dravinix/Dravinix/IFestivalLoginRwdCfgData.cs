/*
 * Festival login reward config, giving the festival active at a time, one festival by id, or all
 * of them.
 */
using System;
using System.Collections.Generic;

namespace Dravinix
{
    public interface IFestivalLoginRwdCfgData : ICfgData
    {
        FestivalLoginCfgItem GetActiveFestival(DateTime dateTime);
        FestivalLoginCfgItem GetFestival(Int32 id);
        List<FestivalLoginCfgItem> GetAllFestival();
    }
}
