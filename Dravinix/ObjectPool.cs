/*
 * Reuses instances of one prefab instead of instantiating and destroying them repeatedly. The list
 * all records every instance the pool has instantiated. The stack available holds the inactive
 * ones ready for reuse. Spawn pops from available or instantiates a new one; Unspawn pushes an
 * instance back and deactivates it. When the pool is built as persistent, its pre-populated
 * instances survive scene loads: they are detached from their parent on Spawn and reparented under
 * PoolManager.Trans on Unspawn.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

[System.Serializable]
public class ObjectPool
{
    private GameObject prefab;

    private Stack<GameObject> available;

    private List<GameObject> all;

    private List<GameObject> persistentList = new List<GameObject>();

    public ObjectPool(GameObject prefab, int initialCapacity, int preInitCount, bool persistent)
    {
        persistentList.Clear();
        this.prefab = prefab;
        if(initialCapacity > 0)
        {   
            available = new Stack<GameObject>(initialCapacity);
            all = new List<GameObject>(initialCapacity);
        }
        else
        {
            available = new Stack<GameObject>();
            all = new List<GameObject>();
        }

        PrePopulate(preInitCount, persistent);
    }

    public GameObject Spawn(Vector3 pos, Quaternion rot)
    {
        GameObject obj = null;
        // Unity objects that have been destroyed compare equal to null, so destroyed entries left
        // on the stack are popped and discarded until a live one is found or the stack is empty.
        while (obj == null)
        {
            if (available.Count > 0)
            {
                obj = available.Pop();
            }
            else
            {
                break;
            }
        }
        if (obj == null)
        {
            // A new instance is recorded in all but not pushed onto available; it enters the stack
            // only when it is unspawned.
            obj = (GameObject)GameObject.Instantiate(prefab, pos, rot);
            all.Add(obj);
        }
        obj.transform.position = pos;
        obj.transform.rotation = rot;
        // The Contains lookup is a linear scan of persistentList on every spawn.
        if (persistentList.Contains(obj))
            obj.transform.parent = null;
        SetActive(obj, true);

        return obj;
    }

    public GameObject Spawn(Vector3 pos, Quaternion rot, Transform parent)
    {
        GameObject obj = Spawn(pos, rot);
        obj.transform.parent = parent;
        return obj;
    }

    public bool Unspawn(GameObject obj)
    {
        if (obj != null && persistentList.Contains(obj))
        {
            obj.transform.parent = PoolManager.Trans;
        }
        // This check stops an object from being pushed twice. A repeated Unspawn returns false and
        // leaves the object's active state alone. Like the persistent check above, it is a linear
        // scan.
        if (!available.Contains(obj))
        {
            available.Push(obj);
            SetActive(obj, false);
            return true;
        }
        return false;
    }

    public void UnspawnAll()
    {
        for (int i = 0; i < all.Count; i++)
        {
            GameObject tmp = all[i];

            // Only live, active instances are returned, so objects already in the stack are not
            // pushed again.
            if (tmp && tmp.activeSelf)
            {
                Unspawn(tmp);
            }
        }
    }

    // Pre-populates the pool with "n" instances ready for use
    private void PrePopulate(int count, bool persistent)
    {
        // Called from the constructor while available is still empty, so every Spawn here
        // instantiates a fresh object. All count objects are spawned before any is unspawned. The
        // persistent tag is added after Spawn, so the first spawn does not clear its parent. A
        // count of 0 does nothing; a negative count throws when the array is created.
        GameObject[] objectPopulate = new GameObject[count];

        for (int i = 0; i < count; i++)
        {
            objectPopulate[i] = Spawn(Vector3.zero, Quaternion.identity);

            if (persistent)
            {
                GameObject.DontDestroyOnLoad(objectPopulate[i]);
                persistentList.Add(objectPopulate[i]);
            }
            SetActive(objectPopulate[i], true);
        }

        for (int i = 0; i < count; i++)
        {
            Unspawn(objectPopulate[i]);
        }
    }

    // clears the pool (note does not destroy instances)
    public void Clear()
    {
        // UnspawnAll deactivates the live instances before both collections are emptied. After
        // that, the instances stay in the scene but the pool no longer tracks them.
        UnspawnAll();
        available.Clear();
        all.Clear();
    }

    public int GetCount()
    {
        return all.Count;
    }

    public int GetActiveCount()
    {
        // The result includes destroyed instances still listed in all, since those are never
        // removed from that list.
        return all.Count - available.Count;
    }

    public int GetAvailabledCount()
    {
        return available.Count;
    }

    public GameObject GetPrefab()
    {
        return prefab;
    }

    // destroys all instances managed by this pool
    public void DestroyAll()
    {
        // Destroy takes effect at the end of the frame, so the Clear that follows can still
        // deactivate these objects.
        foreach (GameObject obj in all)
            GameObject.Destroy(obj);
        Clear();
    }

    void SetActive(GameObject obj, bool val)
    {
        obj.SetActive(val);
    }
}
