/*
 * ICfgData for AvatarInfo and AvatarBoxInfo entries. Each kind is fetched by string id, listed in
 * full or by int type, and checked with IsOpen or IsBoxOpen; DefaultAvatarBox names one box.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Dravinix
{
    public interface IOwnAvatarCfgData : ICfgData
    {
        List<AvatarInfo> GetAllAvatarInfo();
        List<AvatarInfo> GetAllAvatarInfo(int avatarType);
        AvatarInfo GetAvatarInfo(string id);
        bool IsOpen(string id);
        AvatarBoxInfo GetAvatarBoxInfo(string id);
        List<AvatarBoxInfo> GetAllAvatarBoxInfo();
        List<AvatarBoxInfo> GetAllBoxInfo(int avatarBoxType);
        bool IsBoxOpen(string id);
        string DefaultAvatarBox { get; }

    }
}
