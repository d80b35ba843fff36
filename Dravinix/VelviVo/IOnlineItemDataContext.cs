/*
 * A context bound to a Photon.PlayerAgent through SetUp, with an Update method and a Vector3
 * ItemPos.
 */
using UnityEngine;

namespace VelviVo
{     
    public interface IOnlineItemDataContext
    {
        void SetUp(Photon.PlayerAgent playerAgent);
        void Update();
        Vector3 ItemPos {get;}
        Photon.PlayerAgent PlayerAgent { get;}
    }
}
