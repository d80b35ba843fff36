/*
 * Hands out preallocated BinaryTriangle objects from a fixed array through one cursor, like a
 * stack: GetTriangle takes the next one, clearing its children, and RecycleBinaryTriangleBackward
 * moves the cursor back.
 */
using UnityEngine;

public class BinaryTrianglePool
{
    private BinaryTriangle[] m_triangles;
    private int nextTriangle;
    private int maxTriangleCount;
    
    private BinaryTrianglePool() {}
    private static BinaryTrianglePool m_instance = null;

    public static BinaryTrianglePool GetInstance()
    {
        if (m_instance == null)
        {
            m_instance = new BinaryTrianglePool();
        }

        return m_instance;
    }
    //池的规模可在Start方法中调用此方法变化
    //default tri count=3000;
    public void CreatePool(int triNum)
    {
        m_triangles = new BinaryTriangle[triNum];
        for (int i = 0; i < triNum; i++)
        {
            m_triangles[i] = new BinaryTriangle();
        }
        nextTriangle = 0;
        maxTriangleCount = triNum;
    }
    //返回可用triangle
    public BinaryTriangle GetTriangle()
    {
        // Before CreatePool runs, both counters are 0, so this returns null; it also returns null
        // once the array is used up.
        if (nextTriangle >= maxTriangleCount)
        {
            return null;
        }

        nextTriangle++;
        m_triangles[nextTriangle - 1].m_leftChild = null;
        m_triangles[nextTriangle - 1].m_rightChild = null;
        return m_triangles[nextTriangle - 1];
    }
    //回收
    public void RecycleBinaryTriangleBackward(int count)
    {
        // Only rewinds the cursor, so it frees the most recently handed out triangles, whichever
        // nodes still hold them.
        nextTriangle -= count;
    }
}
