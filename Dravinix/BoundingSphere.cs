/*
 * Builds a quadtree of bounding spheres over a square grid region and tests nodes against another
 * sphere. GenerateSphereTreeRecursive takes its nodes from BoundingSpherePool, gives each node its
 * grid corners, center and radius, and splits it into four quarters until the level count runs
 * out. Cull compares one node with a given sphere.
 */
using UnityEngine;

public class BoundingSphere
{
    //树形结构
    public BoundingSphere upperLeft;
    public BoundingSphere upperRight;
    public BoundingSphere lowerLeft;
    public BoundingSphere lowerRight;

    public float m_radius;
    public Vector3 m_center;
    public int2 m_ul;
    public int2 m_ur;
    public int2 m_ll;
    public int2 m_lr;

    //calculation variable
    private Vector3 distVec;
    private float distSquare;
    private float radiusPlus;
    private float radiusPlusSquare;       
    
    public BoundingSphere()
    {
        
    }
    public void GenerateSphereTreeRecursive(int recursiveLevel, int2 ul, int2 ur, int2 ll, int2 lr, int sectionEdgeLength, Vector3 center)
    {
        BoundingSpherePool spherePool = BoundingSpherePool.getInstance();

        m_ur = ur;
        m_ul = ul;
        m_ll = ll;
        m_lr = lr;
        m_center = center;

        // The radius is half the section's diagonal, widened by the constant 1200 term. Example:
        // edge 640 gives 320·1.41421 ≈ 452.5, then √(452.5² + 1200²) ≈ 1282.5.
        int childSectionEdgeLength = sectionEdgeLength >> 1;
        m_radius = childSectionEdgeLength * 1.41421f;//球半径计算公式
        m_radius = Mathf.Sqrt(m_radius * m_radius + 1200 * 1200);//1200为terrain最大高程
                
        // A call with recursiveLevel 1 makes a leaf, so level n builds n layers of nodes.
        recursiveLevel--;
        if (recursiveLevel == 0)
        {
            return;
        }

        this.upperLeft = spherePool.getBoundingSphere();
        this.upperRight = spherePool.getBoundingSphere();
        this.lowerLeft = spherePool.getBoundingSphere();
        this.lowerRight = spherePool.getBoundingSphere();


        // Takes the midpoint of the left/right and top/bottom indices as the split point.
        int xCentralIndex = (ul.x + ur.x) >> 1;
        // Right and lower quarters start one index past the midpoint, so no grid index falls in
        // two quarters; x from 0 to 63 splits into 0–31 and 32–63.
        int yCentralIndex = (ul.y + lr.y) >> 1;

      
        // Child centers move a quarter of the parent edge in x and z, toward −z for the upper
        // quarters and +z for the lower ones; y stays the same.
        int childCenterOffset = childSectionEdgeLength >> 1;
        this.upperLeft.GenerateSphereTreeRecursive(recursiveLevel, ul, new int2(xCentralIndex, ul.y), new int2(ul.x, yCentralIndex), new int2(xCentralIndex, yCentralIndex), childSectionEdgeLength, new Vector3(center.x - childCenterOffset, center.y, center.z - childCenterOffset));
        this.upperRight.GenerateSphereTreeRecursive(recursiveLevel, new int2(xCentralIndex + 1, ul.y), ur, new int2(xCentralIndex + 1, yCentralIndex), new int2(ur.x, yCentralIndex), childSectionEdgeLength, new Vector3(center.x + childCenterOffset, center.y, center.z - childCenterOffset));
        this.lowerLeft.GenerateSphereTreeRecursive(recursiveLevel, new int2(ul.x, yCentralIndex + 1), new int2(xCentralIndex, yCentralIndex + 1), ll, new int2(xCentralIndex, lr.y), childSectionEdgeLength, new Vector3(center.x - childCenterOffset, center.y, center.z + childCenterOffset));
        this.lowerRight.GenerateSphereTreeRecursive(recursiveLevel, new int2(xCentralIndex + 1, yCentralIndex + 1), new int2(ur.x, yCentralIndex + 1), new int2(xCentralIndex + 1, lr.y), lr, childSectionEdgeLength, new Vector3(center.x + childCenterOffset, center.y, center.z + childCenterOffset));
    }

    /// <summary>
    /// Returns true only when the spheres are apart, meaning the squared center distance exceeds
    /// the squared radius sum; touching or overlapping spheres return false. Intermediate values go
    /// into fields and are overwritten on each call.
    /// </summary>
    public bool Cull(float radius, Vector3 center)
    {
        distVec = center - m_center;
        distSquare = distVec.x * distVec.x + distVec.y * distVec.y + distVec.z * distVec.z;
        radiusPlus = radius + m_radius;
        radiusPlusSquare = radiusPlus * radiusPlus;

        return (distSquare - radiusPlusSquare > 0.0f);
    }
}
