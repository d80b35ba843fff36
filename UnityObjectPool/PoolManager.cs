/*
 * Keeps one GameObjectPool per string key behind a static API. All pools share one holder
 * GameObject at (0, 0, 5000), and its PoolAttach releases every pool when the holder is destroyed.
 * Init registers a key once. CreatePooled and DestroyPooled look up the key on every call.
 */
using System.Collections.Generic;
using UnityEngine;

namespace UnityObjectPool
{
    /// <summary>
    /// Use the ObjectPool for MonoBehaviour that contains extra GameObject
    /// </summary>
    public class PoolManager : Singleton<PoolManager>, IPoolManager
    {
        private readonly Dictionary<string, GameObjectPool> _pools = new Dictionary<string, GameObjectPool>();
        private GameObject _attachedGo;
        public void Init(string key, GameObject prefab, int preInitCount = 0, bool hideInHierarchy = true)
        {
            // The holder is created on the first Init and reused for every later key.
            if (_attachedGo == null)
            {
                _attachedGo = new GameObject("GameObjectPool");
                _attachedGo.AddComponent<PoolAttach>().PoolManager = this;
                _attachedGo.transform.position = Vector3.forward*5000;
            }

            // A repeated key keeps its first pool and prefab, and the new prefab is ignored.
            if (_pools.ContainsKey(key))
            {
                Debug.LogError(key + "Already Inited");
                return;
            }
            _pools[key] = new GameObjectPool(prefab, _attachedGo.transform, hideInHierarchy);
            if (preInitCount > 0)
            {
                _pools[key].PreInstantiate(preInitCount);
            }
        }

        public static GameObject CreatePooled(string key, Vector3 position, Vector3 angle)
        {
            return CreatePooled(key, position, Quaternion.Euler(angle));
        }

        public static GameObject CreatePooled(string key, Vector3 position, Quaternion rotation)
        {
            if (Inst._pools.ContainsKey(key))
            {
                // An unknown key returns null without any log.
                return Inst._pools[key].Instantiate(position, rotation, Vector3.one);
            }
            return null;
        }

        /// <summary>
        /// If the key is not registered, the object is destroyed instead of recycled.
        /// </summary>
        public static void DestroyPooled(string key, GameObject obj)
        {
            if (Inst._pools.ContainsKey(key))
            {
                Inst._pools[key].Recycle(obj);
            }
            else
            {
                Object.Destroy(obj.gameObject);
            }
        }

        public void Release()
        {
            foreach (var pool in _pools.Values)
            {
                pool.Release();
            }
            // After Clear every key is unknown. CreatePooled then returns null and DestroyPooled
            // destroys objects until Init runs again. The holder itself is kept.
            _pools.Clear();
        }

        public int ActiveCount
        {
            get
            {
                var count = 0;
                // Sums across all keys: for example, pools with 2 and 3 objects handed out give 5.
                foreach (var pool in _pools)
                {
                    count += pool.Value.ActiveCount;
                }
                return count;
            }
        }

        public int TotalCount
        {
            // Walks the dictionary twice, once for each sum.
            get { return ActiveCount + AvailableCount; }
        }

        public int AvailableCount
        {
            get
            {
                var count = 0;
                foreach (var pool in _pools)
                {
                    count += pool.Value.Count;
                }
                return count;
            }
        }
    }
}
