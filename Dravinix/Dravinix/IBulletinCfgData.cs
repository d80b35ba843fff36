/*
 * Bulletin text config that returns the bulletins active at a given time, or one bulletin by id.
 */
using System;
using System.Collections.Generic;

namespace Dravinix
{
    public interface IBulletinCfgData : ITextCfgData
    {
        List<BulletinCfgItem> GetAllActiveBulletin(DateTime dateTime);
        BulletinCfgItem GetBulletinCfgItem(Int32 id);
    }
}
