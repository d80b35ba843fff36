using UnityEngine;

namespace VelviVo
{     
    /// <summary>
    /// Drives one online item from a PlayerAgent. Call SetUp before Update.
    /// </summary>
    public interface IOnlineItemDataContext
    {
        void SetUp(PlayerAgent playerAgent);
        void Update();
        Vector3 ItemPos {get;}
        PlayerAgent PlayerAgent { get;}
    }
}
