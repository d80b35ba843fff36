/*
 * Gives one pool per component type T behind a static API. Init builds a holder GameObject with a
 * PoolAttach and an ObjectPool<T> whose parked objects live under that holder. CreatePooled works
 * only after Init. DestroyPooled hands an object back to the pool, or destroys it outright when no
 * pool exists.
 */
using System;
using UnityEngine;

namespace UnityObjectPool
{
    /// <summary>
    /// Use the ObjectPool for MonoBehaviour that contains no extra GameObject
    /// </summary>
    public class GenericPoolManager<T> : Singleton<GenericPoolManager<T>>,IPoolManager where T : Component
    {
        private ObjectPool<T> _pool;

        private bool _inited;

        private GameObject _attachedGo;
        
        public void Init(T prefab, int preInitCount = 0, bool hideInHierarchy = true)
        {
            _attachedGo = new GameObject(String.Format("{0}Pool", typeof (T)));
            _attachedGo.AddComponent<PoolAttach>().PoolManager = this;
            // Set before the pool is built, so objects pre-instantiated under the holder sit at
            // its offset of (0, 0, 5000).
            _attachedGo.transform.position = Vector3.forward*5000;
            _pool = new ObjectPool<T>(prefab, _attachedGo.transform, hideInHierarchy);
            if (preInitCount > 0)
            {
                _pool.PreInstantiate(preInitCount);
            }
            // Set last, so CreatePooled keeps refusing until the pool and any pre-instantiation
            // are done.
            _inited = true;
        }

        public int ActiveCount
        {
            // Reads the pool of the singleton instance, not the pool of the object the property is
            // called on.
            get { return Inst._pool.ActiveCount; }
        }

        public int TotalCount
        {
            get { return ActiveCount + AvailableCount; }
        }

        public int AvailableCount
        {
            get { return Inst._pool.Count; }
        }


        public static T CreatePooled(Vector3 position, Quaternion rotation)
        {
            // Until Init has run, this logs an error and returns null.
            if (!Inst._inited)
            {
                Debug.LogError("Not Init");
                return null;
            }
            // Scale is reset to one on each hand-out.
            return Inst._pool != null ? Inst._pool.Instantiate(position, rotation, Vector3.one) : null;
        }

        public static T CreatePooled(Vector3 position)
        {
            return CreatePooled(position, Quaternion.identity);
        }

        public static T CreatePooled(Vector3 position, Vector3 angle)
        {
            return CreatePooled(position, Quaternion.Euler(angle));
        }

        public static void DestroyPooled(T obj)
        {
            // Does not check _inited. Without a pool the object is destroyed instead of kept.
            if (Inst._pool != null)
            {
                Inst._pool.Recycle(obj);
            }
            else
            {
                UnityEngine.Object.Destroy(obj.gameObject);
            }
        }

        /// <summary>
        /// Called by PoolAttach when the holder GameObject is destroyed. Frees parked objects only.
        /// </summary>
        public void Release()
        {
            if (_pool != null)
            {
                _pool.Release();
            }
        }
    }
}
