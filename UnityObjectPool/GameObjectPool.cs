/*
 * Reuses instances of one prefab GameObject instead of creating and destroying them each time.
 * Instantiate takes an inactive object from the queue when one is waiting and otherwise clones the
 * prefab. Recycle deactivates an object, moves it under the holder and queues it again. Release
 * destroys only the queued objects. ActiveCount is kept by hand: it goes up on each Instantiate
 * and down on each Recycle.
 */
using System.Collections.Generic;
using UnityEngine;

namespace UnityObjectPool
{
    public class GameObjectPool
    {
        private GameObject _prefab;

        /// <summary>
        /// Holds only inactive objects that wait for reuse. Objects that have been handed out are
        /// not tracked anywhere.
        /// </summary>
        private readonly Queue<GameObject> _pool;

        private Transform _parent;

        private bool _hideInHierarchy;

        public int ActiveCount { get; private set; }

        public int Count
        {
            get { return _pool.Count; }
        }

        public GameObjectPool(GameObject prefab, Transform parent, bool hideInHierarchy)
        {
            _parent = parent;
            _prefab = prefab;
            _hideInHierarchy = hideInHierarchy;
            _pool = new Queue<GameObject>(10);
        }

        public GameObject Instantiate(Vector3 position, Quaternion rotation)
        {
            GameObject go;
            if (_pool.Count == 0)
            {
                // A fresh clone stays under the holder transform, but a reused object below is
                // moved to the scene root. So the parent of a returned object depends on which
                // branch ran.
                go = Object.Instantiate(_prefab, _parent);
                if (_hideInHierarchy)
                {
                    go.hideFlags = HideFlags.HideInHierarchy;
                }
                go.transform.position = position;
                go.transform.rotation = rotation;
            }
            else
            {
                go = _pool.Dequeue();
                go.transform.parent = null;
                go.transform.position = position;
                go.transform.rotation = rotation;

                go.gameObject.SetActive(true);
            }

            ActiveCount++;

            return go;
        }

        public void PreInstantiate(int count)
        {
            // A count of zero or less creates nothing. Objects made here start inactive and leave
            // ActiveCount unchanged.
            for (int i = 0; i < count; i++)
            {
                var go = Object.Instantiate(_prefab, _parent);
                if (_hideInHierarchy)
                {
                    go.hideFlags = HideFlags.HideInHierarchy;
                }
                go.gameObject.SetActive(false);

                _pool.Enqueue(go);
            }
        }

        public GameObject Instantiate(Vector3 position, Quaternion rotation, Vector3 scale)
        {
            var go = Instantiate(position, rotation);
            // Set after Instantiate so that a reused object does not keep the scale it had when it
            // was recycled.
            go.transform.localScale = scale;
            return go;
        }

        /// <summary>
        /// Nothing checks for duplicates: returning the same object twice queues it twice and
        /// lowers ActiveCount twice.
        /// </summary>
        public void Recycle(GameObject obj)
        {
            obj.gameObject.SetActive(false);
            obj.transform.SetParent(_parent);
            _pool.Enqueue(obj);
            ActiveCount--;
        }

        public void Release()
        {
            // Handed-out objects and ActiveCount are left as they are. Unity's Object.Destroy
            // takes effect at the end of the frame.
            while (_pool.Count > 0)
            {
                Object.Destroy(_pool.Dequeue().gameObject);
            }
        }
    }
}
