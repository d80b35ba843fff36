/*
 * Holds the triangle index tables loaded from a TriangleArray resource, plus two growable buffers.
 * In tmpIndices, BinaryTriangle leaves write flattened vertex indices; splitTriangleList records
 * border splits so they can be undone. Both buffers reset by zeroing their count and keep their
 * memory.
 */
using UnityEngine;
public class IndicesPool
{
    //'indices' stands for a 'tIndicesArray' asset
    public int[/*DetailLevel*/][/*Direction*/][/*Triangle*/] indices;
    private int[] tmpIndices;
    private int nextTmpIndices;

    BinaryTriangle m_leftTriangle;
    BinaryTriangle m_rightTriangle;

    private int m_sectionVertexCountPerRow;

    //split
    private BinaryTriangle[] splitTriangleList;
    private int nextSplitTriangle;

    private IndicesPool() { }

    private static IndicesPool m_instance = null;

    public static IndicesPool GetInstance()
    {
        if (m_instance == null)
        {
            m_instance = new IndicesPool();
        }

        return m_instance;
    }
    //需在TerrainBTT的CreateTerrain方法中调用
    public void GenerateIndices(int detailLevelCount, int sectionVertexCountPerRow)
    {
        m_sectionVertexCountPerRow = sectionVertexCountPerRow;
        // indices stays null until this load runs, so GetIndices depends on GenerateIndices being
        // called first.
        TriangleArray theArray = Resources.Load("Terrain/triangleArray") as TriangleArray;
        indices = theArray.GetTArrays();
    }

    public int[] GetIndices(int detailLevel, int dir)
    {
        return indices[detailLevel][dir];
    }

    public void AddTmpIndices(int2 index)
    {
        if (tmpIndices == null || nextTmpIndices == tmpIndices.Length)
        {
            // Capacity starts at 1 and doubles when full: 1, 2, 4, 8 and so on.
            System.Array.Resize(ref tmpIndices, tmpIndices == null ? 1 : tmpIndices.Length * 2);
        }
        // Row-major flattening: with 17 vertices per row, (3,2) becomes 2·17+3 = 37.
        tmpIndices[nextTmpIndices++] = index.y * m_sectionVertexCountPerRow + index.x;
    }
    private void ResetTmpIndices()
    {
        nextTmpIndices = 0;
    }

    //cracking         

    private void ResetSplitTriangleList()
    {
        // Undoes each recorded split, then returns two triangles per split to BinaryTrianglePool
        // by rewinding its cursor, which matches only if those children were the last ones taken.
        for (int i = 0; i < nextSplitTriangle; i++)
        {
            splitTriangleList[i].m_leftChild = null;
            splitTriangleList[i].m_rightChild = null;
        }

        BinaryTrianglePool.GetInstance().RecycleBinaryTriangleBackward(nextSplitTriangle * 2);

        nextSplitTriangle = 0;
    }
    public void AddSplitTriangle(BinaryTriangle triangle)
    {
        if (splitTriangleList == null || nextSplitTriangle == splitTriangleList.Length)
        {
            System.Array.Resize(ref splitTriangleList, splitTriangleList == null ? 1 : splitTriangleList.Length * 2);
        }
        splitTriangleList[nextSplitTriangle++] = triangle;
    }               
}
