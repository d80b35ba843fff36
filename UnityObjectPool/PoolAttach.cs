/*
 * Ties a pool manager's lifetime to its holder GameObject: destroying the holder calls Release on
 * the manager. Three read-only counts are shown with ShowInInspector, and each reads 0 when no
 * manager is set.
 */
using UnityEngine;

namespace UnityObjectPool
{
    public class PoolAttach : MonoBehaviour
    {
        public IPoolManager PoolManager;

        void OnDestroy()
        {
            if (PoolManager != null)
            {
                PoolManager.Release();
            }
        }

        [ShowInInspector]
        public int TotalCount
        {
            get
            {
                return PoolManager != null ? PoolManager.TotalCount : 0;
            }
        }

        [ShowInInspector]
        public int ActiveCount
        {
            get { return PoolManager != null ? PoolManager.ActiveCount : 0; }
        }

        [ShowInInspector]
        public int AvailableCount
        {
            get
            {
                return PoolManager != null ? PoolManager.AvailableCount : 0;
            }
        }
    }
}
