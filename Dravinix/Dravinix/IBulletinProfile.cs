/*
 * Player record of checked bulletins, loaded from a list of objects, which lists the bulletins
 * still to display and marks one as checked.
 */
using System;
using System.Collections.Generic;

namespace Dravinix
{
    public interface IBulletinProfile
    {
        void LoadProfile(List<object> content);
        Boolean IsBulletinChecked(Int32 id);
        List<BulletinCfgItem> GetAllNeedDisplayBulletin();
        void CheckBulletin(Int32 id);
    }
}
