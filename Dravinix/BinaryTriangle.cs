/*
 * Builds a binary tree of right triangles over integer grid coordinates, takes every node from
 * BinaryTrianglePool, and turns the leaves into mesh indices through IndicesPool.
 * SplitAllLeafRecursive subdivides down to a minimum height. The four edge split methods then give
 * one more split to leaves lying on a border, and record each split node in IndicesPool so it can
 * be reset later. AddToIndicesRecursive walks the finished tree. A node counts as a leaf when
 * m_leftChild is null, and every path here sets or clears both children together.
 */
using UnityEngine;

public class BinaryTriangle
{
    public BinaryTriangle m_leftChild = null;
    public BinaryTriangle m_rightChild = null;
    /// <summary>
    /// Every split puts the new vertex at the midpoint of the leftIndex–rightIndex edge, and that
    /// point becomes topIndex of both children.
    /// </summary>
    public int2 topIndex = new int2();
    public int2 leftIndex = new int2();
    public int2 rightIndex = new int2();

	public BinaryTriangle()
	{

	}

    /// <summary>
    /// Stores the three corners, then splits while two conditions hold: the top-to-left edge is
    /// longer than one grid step, and the distance from top to the midpoint of the left–right edge
    /// reaches minimalTriangleHeight. Both tests compare squares, so no root is taken. Example: top
    /// (0,0), left (16,0), right (0,16) gives edge square 256, midpoint (8,8) and height square
    /// 128; with a minimal height of 4 (square 16) the node splits.
    /// </summary>
    public void SplitAllLeafRecursive(float minimalTriangleHeight, int2 _topIndex, int2 _leftIndex, int2 _rightIndex)
    {
        topIndex = _topIndex;
        leftIndex = _leftIndex;
        rightIndex = _rightIndex;

        //两点间距离的平方等于(x1-x2)*(x1-x2)+(y1-y2)*(y1-y2)
         
        int edgeLengthSquare = (leftIndex.x - topIndex.x) * (leftIndex.x - topIndex.x)
                             + (leftIndex.y - topIndex.y) * (leftIndex.y - topIndex.y);//无开方运算
                        
        if (edgeLengthSquare <= 1)
        {
            return;//边长太小不分割,无开方运算加速,相当于递归出口
        }

        // Integer midpoint; an odd sum rounds down, e.g. (0+15)>>1 = 7.
        int centralX = (leftIndex.x + rightIndex.x) >> 1;
        int centralY = (leftIndex.y + rightIndex.y) >> 1;

        float heightSquare = (centralX - topIndex.x) * (centralX - topIndex.x)
                            + (centralY - topIndex.y) * (centralY - topIndex.y);
     
        if (heightSquare >= minimalTriangleHeight * minimalTriangleHeight)//高度满足则细分,无开方运算加速
        {
            // Children kept from an earlier call are reused instead of drawing two more from the
            // pool.
            if (m_leftChild == null)
            {
                m_leftChild = BinaryTrianglePool.GetInstance().GetTriangle();
                m_rightChild = BinaryTrianglePool.GetInstance().GetTriangle();
            }
            if (m_leftChild == null || m_rightChild == null)
            {
                m_leftChild = null;
                m_rightChild = null;
                return;
            }

            // The left child keeps the old top-left edge and the right child the old right-top
            // edge, so together they cover the parent. In the example above the children are
            // (8,8),(0,0),(16,0) and (8,8),(0,16),(0,0).
            int2 centralIndex = new int2(centralX, centralY);
            m_leftChild.SplitAllLeafRecursive(minimalTriangleHeight, centralIndex, topIndex, leftIndex);
            m_rightChild.SplitAllLeafRecursive(minimalTriangleHeight, centralIndex, rightIndex, topIndex);//递归细分
        }               
    }

    /// <summary>
    /// Depth-first, left before right: each leaf appends top, left, right to IndicesPool's
    /// temporary list, so triangle order follows the tree order.
    /// </summary>
    public void AddToIndicesRecursive()
    {      
        if (m_leftChild != null)
        {
            m_leftChild.AddToIndicesRecursive();
            m_rightChild.AddToIndicesRecursive();
        }
        else
        {
            IndicesPool indicesPool = IndicesPool.GetInstance();
            indicesPool.AddTmpIndices(topIndex);
            indicesPool.AddTmpIndices(leftIndex);
            indicesPool.AddTmpIndices(rightIndex);
        }
    }
    /// <summary>
    /// Splits once, at the edge midpoint, each leaf whose left–right edge lies on row
    /// northEdgeYIndex; inner nodes only pass the call down, and new children are not split again
    /// in the same call. Example: left (0,16), right (16,16), top (8,8) with row 16 gives
    /// (8,16),(8,8),(0,16) and (8,16),(16,16),(8,8).
    /// </summary>
    public void SplitNorth(int northEdgeYIndex)
    {
        if (m_leftChild == null)
        {
            if (leftIndex.y == rightIndex.y && leftIndex.y == northEdgeYIndex)
            {
                IndicesPool indicesPool = IndicesPool.GetInstance();
                // As in SplitAllLeafRecursive, an empty pool leaves this node a leaf.
                m_leftChild = BinaryTrianglePool.GetInstance().GetTriangle();
                m_rightChild = BinaryTrianglePool.GetInstance().GetTriangle();
                if (m_leftChild == null || m_rightChild == null)
                {
                    m_leftChild = null;
                    m_rightChild = null;
                    return;
                }
                // Recording the node lets IndicesPool clear its children and hand the two
                // triangles back to the pool later.
                indicesPool.AddSplitTriangle(this);

                int2 newTopIndex = new int2((leftIndex.x + rightIndex.x) >> 1, northEdgeYIndex);
                m_leftChild.topIndex = newTopIndex;
                m_rightChild.topIndex = newTopIndex;
                m_leftChild.leftIndex = topIndex;
                m_leftChild.rightIndex = leftIndex;
                m_rightChild.leftIndex = rightIndex;
                m_rightChild.rightIndex = topIndex;
            }
        }
        else
        {
            m_leftChild.SplitNorth(northEdgeYIndex);
            m_rightChild.SplitNorth(northEdgeYIndex);
        }
    }

    /// <summary>
    /// Same as SplitNorth for a leaf whose left–right edge is vertical on column eastEdgeXIndex;
    /// the new vertex keeps that x and takes the middle y.
    /// </summary>
    public void SplitEast(int eastEdgeXIndex)
    {
        if (m_leftChild == null)
        {
            if (leftIndex.x == rightIndex.x && leftIndex.x == eastEdgeXIndex)
            {
                IndicesPool indicesPool = IndicesPool.GetInstance();
                m_leftChild = BinaryTrianglePool.GetInstance().GetTriangle();
                m_rightChild = BinaryTrianglePool.GetInstance().GetTriangle();
                if (m_leftChild == null || m_rightChild == null)
                {
                    m_leftChild = null;
                    m_rightChild = null;
                    return;
                }
                indicesPool.AddSplitTriangle(this);

                int2 newTopIndex = new int2(leftIndex.x, (leftIndex.y + rightIndex.y) >> 1);
                m_leftChild.topIndex = newTopIndex;
                m_rightChild.topIndex = newTopIndex;
                m_leftChild.leftIndex = topIndex;
                m_leftChild.rightIndex = leftIndex;
                m_rightChild.leftIndex = rightIndex;
                m_rightChild.rightIndex = topIndex;
            }
        }
        else
        {
            m_leftChild.SplitEast(eastEdgeXIndex);
            m_rightChild.SplitEast(eastEdgeXIndex);
        }
    }

    /// <summary>
    /// Same as SplitNorth with the edge fixed at row 0.
    /// </summary>
    public void SplitSouth()
    {
        if (m_leftChild == null)
        {
            if (leftIndex.y == rightIndex.y && leftIndex.y == 0)
            {
                IndicesPool indicesPool = IndicesPool.GetInstance();
                m_leftChild = BinaryTrianglePool.GetInstance().GetTriangle();
                m_rightChild = BinaryTrianglePool.GetInstance().GetTriangle();
                if (m_leftChild == null || m_rightChild == null)
                {
                    m_leftChild = null;
                    m_rightChild = null;
                    return;
                }
                indicesPool.AddSplitTriangle(this);

                int2 newTopIndex = new int2((leftIndex.x + rightIndex.x) >> 1, 0);
                m_leftChild.topIndex = newTopIndex;
                m_rightChild.topIndex = newTopIndex;
                m_leftChild.leftIndex = topIndex;
                m_leftChild.rightIndex = leftIndex;
                m_rightChild.leftIndex = rightIndex;
                m_rightChild.rightIndex = topIndex;
            }
        }
        else
        {
            m_leftChild.SplitSouth();
            m_rightChild.SplitSouth();
        }
    }

    /// <summary>
    /// Same as SplitEast with the edge fixed at column 0.
    /// </summary>
    public void SplitWest()
    {
        if (m_leftChild == null)
        {
            if (leftIndex.x == rightIndex.x && leftIndex.x == 0)
            {
                IndicesPool indicesPool = IndicesPool.GetInstance();
                m_leftChild = BinaryTrianglePool.GetInstance().GetTriangle();
                m_rightChild = BinaryTrianglePool.GetInstance().GetTriangle();
                if (m_leftChild == null || m_rightChild == null)
                {
                    m_leftChild = null;
                    m_rightChild = null;
                    return;
                }
                indicesPool.AddSplitTriangle(this);

                int2 newTopIndex = new int2(0, (leftIndex.y + rightIndex.y) >> 1);
                m_leftChild.topIndex = newTopIndex;
                m_rightChild.topIndex = newTopIndex;
                m_leftChild.leftIndex = topIndex;
                m_leftChild.rightIndex = leftIndex;
                m_rightChild.leftIndex = rightIndex;
                m_rightChild.rightIndex = topIndex;
            }
        }
        else
        {
            m_leftChild.SplitWest();
            m_rightChild.SplitWest();
        }
    }
}
