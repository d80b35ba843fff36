/*
 * Pools instances of one prefab component type T. Instantiate hands out a queued inactive instance
 * or a new clone. Recycle parks an instance under the holder transform. Release destroys what is
 * queued. ActiveCount rises on each Instantiate and falls on each Recycle.
 */
using System.Collections.Generic;
using UnityEngine;

namespace UnityObjectPool
{
    public class ObjectPool<T> where T : Component
    {
        private T _prefab;

        /// <summary>
        /// Contains only parked inactive instances. The 10 given in the constructor is just the
        /// starting capacity.
        /// </summary>
        private readonly Queue<T> _pool;

        private Transform _parent;

        private bool _hideInHierarchy;

        public int ActiveCount { get; private set; }

        public int Count
        {
            get { return _pool.Count; }
        }

        public ObjectPool(T prefab, Transform parent, bool hideInHierarchy)
        {
            _parent = parent;
            _prefab = prefab;
            _hideInHierarchy = hideInHierarchy;
            _pool = new Queue<T>(10);
        }

        public T Instantiate(Vector3 position, Quaternion rotation)
        {
            T t;
            if (_pool.Count == 0)
            {
                // A fresh clone is given no parent, so it lands at the scene root at the given
                // position, while pre-instantiated clones start under _parent.
                t = (T)Object.Instantiate(_prefab, position, rotation);
                if (_hideInHierarchy)
                {
                    t.gameObject.hideFlags = HideFlags.HideInHierarchy;
                }
            }
            else
            {
                t = _pool.Dequeue();

                // Detaches a reused instance from the holder before it is placed in world space.
                t.transform.parent = null;
                t.transform.position = position;
                t.transform.rotation = rotation;

                t.gameObject.SetActive(true);
            }

            ActiveCount++;

            return t;
        }



        public void PreInstantiate(int count)
        {
            for (int i = 0; i < count; i++)
            {
                // Each clone is deactivated before it is queued. ActiveCount is unchanged, so a
                // count of 3 raises Count by 3 and leaves ActiveCount as it was.
                var t = (T)Object.Instantiate(_prefab, _parent);

                t.gameObject.SetActive(false);
                if (_hideInHierarchy)
                {
                    t.gameObject.hideFlags = HideFlags.HideInHierarchy;
                }

                _pool.Enqueue(t);
            }
        }

        public T Instantiate(Vector3 position, Quaternion rotation, Vector3 scale)
        {
            var t = Instantiate(position, rotation);
            // Overrides whatever scale a reused instance kept from its last use.
            t.transform.localScale = scale;
            return t;
        }

        /// <summary>
        /// There is no duplicate check: recycling an instance twice queues it twice and lowers
        /// ActiveCount by two.
        /// </summary>
        public void Recycle(T obj)
        {
            obj.gameObject.SetActive(false);
            obj.transform.SetParent(_parent);
            _pool.Enqueue(obj);
            ActiveCount--;
        }

        public void Release()
        {
            // Instances that are still handed out survive, and ActiveCount is not reset.
            while (_pool.Count > 0)
            {
                Object.Destroy(_pool.Dequeue().gameObject);
            }
        }
    }
}
