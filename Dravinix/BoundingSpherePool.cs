/*
 * Keeps a fixed array of BoundingSphere objects, 80 when the lazily built singleton is created,
 * and hands them out in order with their four child links cleared.
 */
using UnityEngine;

public class BoundingSpherePool
{
    BoundingSphere[] m_spheres;
    int m_maxSphereCount;
    int m_nextSphere;

    private BoundingSpherePool() 
    {
        createPool(80);
    }

    private static BoundingSpherePool m_instance = null;

    public static BoundingSpherePool getInstance()
    {
        if (m_instance == null)
        {
            m_instance = new BoundingSpherePool();
        }

        return m_instance;
    }

    /// <summary>
    /// Calling this again replaces the array and restarts the cursor; spheres handed out earlier
    /// stay with their holders.
    /// </summary>
    public void createPool(int maxCount)
    {
        m_spheres = new BoundingSphere[maxCount];
        for (int i = 0; i < maxCount; i++)
        {
            m_spheres[i] = new BoundingSphere();
        }
        m_maxSphereCount = maxCount;
        m_nextSphere = 0;
    }   

    //返回可用的sphere,为了内存分配统一，固定从ObjectPool得到N个Sphere去插入树结，N理论上等于下层triangle总结数，又不易超过固定值。
    //然后若有某种情况下缺少sphere则返回null
    public BoundingSphere getBoundingSphere()
    {
        // Returns null once every sphere has been handed out; nothing in this class moves the
        // cursor back.
        if (m_nextSphere == m_maxSphereCount)
        {
            return null;
        }
        m_nextSphere++;

        m_spheres[m_nextSphere - 1].upperLeft = null;
        m_spheres[m_nextSphere - 1].upperRight = null;
        m_spheres[m_nextSphere - 1].lowerLeft = null;
        m_spheres[m_nextSphere - 1].lowerRight = null;
        return m_spheres[m_nextSphere-1];
    }
}
