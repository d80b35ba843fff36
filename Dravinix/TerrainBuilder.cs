/*
 * Builds one standalone 65×65 terrain mesh at Start from a raw byte height map. It fills positions
 * and UVs, then triangle indices and smoothed normals, and assigns the result to the MeshFilter on
 * the same GameObject. Vertices are 200 units apart, so the mesh covers 12800 units per side, and
 * byte heights are scaled into the range 0 to just under 1200.
 */
using UnityEngine;

public class TerrainBuilder : MonoBehaviour
{
    private byte[]   m_heightMap;
    private int      m_heightMapSize = 65;//from 64

    private Mesh     m_terrainMesh;  
    private Vector3[] m_vertexArray;
    private int[]   m_indicesArray;
    private Vector3[] m_normalArray;
    private Vector2[] m_uvArray;
    private int m_xVertexCount = 65;//from 64
    private float m_vertexStride = 200f;//from 100

    void Start()
    {
        m_heightMap = rawReader.readFile("Assets/Resources/Scripts/Terrain/terrainBlock/hm1.bytes", m_heightMapSize*m_heightMapSize);
        
		// Missing data leaves the object without a mesh.
		if (m_heightMap == null)
		{
			print("no data");
			return;
		}

        m_vertexArray = new Vector3[m_xVertexCount * m_xVertexCount];
        // 64×64 cells, two triangles each, three indices per triangle: 24576 entries.
        m_indicesArray = new int[(m_xVertexCount - 1)* (m_xVertexCount - 1) * 2 * 3];
        m_normalArray = new Vector3[m_xVertexCount * m_xVertexCount];
        m_uvArray = new Vector2[m_xVertexCount * m_xVertexCount];
		
        fillVertexArrayAndUVArray();
        fillIndicesArrayAndNormalArray();//need to fill after fillVertexArray
        

        m_terrainMesh = new Mesh();
        m_terrainMesh.vertices = m_vertexArray;
        m_terrainMesh.triangles = m_indicesArray;
        m_terrainMesh.normals = m_normalArray;
        m_terrainMesh.uv = m_uvArray;
        gameObject.GetComponent<MeshFilter>().mesh = m_terrainMesh;
    }
    void Update()
    {

    }

    void fillVertexArrayAndUVArray()
    {
        for (int j = 0; j < m_xVertexCount; j++ )
        {
            int jj = j * m_xVertexCount;
            for (int i = 0; i < m_xVertexCount; i++ )
            {
                // UVs run from 0 to 1 across the grid, so vertex 32 sits at 0.5.
                m_vertexArray[jj + i].x = i * m_vertexStride;
                m_vertexArray[jj + i].z = j * m_vertexStride;
                m_vertexArray[jj + i].y = getHeightOnHeightMap(i, j);
                m_uvArray[jj + i].x = (float)i / (float)(m_xVertexCount - 1);
                m_uvArray[jj + i].y = (float)j / (float)(m_xVertexCount - 1);
            }
        }
    }

    void fillIndicesArrayAndNormalArray()
    {
        int tmpIndex = 0;
        for (int y = 0; y < m_xVertexCount - 1; y++)
        {
            for (int x = 0; x < m_xVertexCount - 1; x++)
            {
                // Each cell gives two triangles, (x,y),(x,y+1),(x+1,y) and
                // (x+1,y),(x,y+1),(x+1,y+1), which share the diagonal from (x+1,y) to (x,y+1).
                m_indicesArray[tmpIndex + 0] = y * m_xVertexCount + x;
                m_indicesArray[tmpIndex + 1] = (y + 1) * m_xVertexCount + x;
                m_indicesArray[tmpIndex + 2] = y * m_xVertexCount + x + 1;
                
                m_indicesArray[tmpIndex + 3] = y * m_xVertexCount + x + 1;
                m_indicesArray[tmpIndex + 4] = (y + 1) * m_xVertexCount + x;
                m_indicesArray[tmpIndex + 5] = (y + 1) * m_xVertexCount + x + 1;
                tmpIndex = tmpIndex + 6;

                // Unnormalized face normals are added to each triangle's corners, so larger faces
                // weigh more; on flat ground both cross products point along +y with length 200² =
                // 40000.
                Vector3 tmpVec3 = m_vertexArray[y * m_xVertexCount + x + 1] - m_vertexArray[y * m_xVertexCount + x];
                Vector3 tmpVec4 = m_vertexArray[y * m_xVertexCount + x] - m_vertexArray[(y + 1) * m_xVertexCount + x];               

                Vector3 theVector = Vector3.Cross(tmpVec3, tmpVec4);

                m_normalArray[y * m_xVertexCount + x] += theVector;
                m_normalArray[y * m_xVertexCount + x + 1] += theVector;
                m_normalArray[(y + 1) * m_xVertexCount + x] += theVector;

                Vector3 tmp1 = m_vertexArray[y * m_xVertexCount + x + 1] - m_vertexArray[(y + 1) * m_xVertexCount + x];
                Vector3 tmp2 = m_vertexArray[(y + 1) * m_xVertexCount + x] - m_vertexArray[(y + 1) * m_xVertexCount + x + 1];

                Vector3 theVec0 = Vector3.Cross(tmp1, tmp2);

                m_normalArray[y * m_xVertexCount + x + 1] += theVec0;
                m_normalArray[(y + 1) * m_xVertexCount + x] += theVec0;
                m_normalArray[(y + 1) * m_xVertexCount + x + 1] += theVec0;
            }
        }

        // Normalizing after all the sums gives each vertex the weighted average direction of its
        // faces.
        for (int y = 0; y < m_xVertexCount; y++ )
        {
            int yy = y * m_xVertexCount;
            for (int x = 0; x < m_xVertexCount; x++ )
            {
                m_normalArray[yy + x] = Vector3.Normalize(m_normalArray[yy + x]);   
            }
        }
    }


    float getHeightOnHeightMap(int vertexX, int vertexY)
    { 
        // With vertex and height-map counts both 65, i/64·64 is exact, so every coordinate falls
        // on a sample and both fractions are 0; the blend only matters if the two counts differ.
        float xVertexCoordOnHeightMap = (vertexX / (float)(m_xVertexCount - 1)) * (m_heightMapSize - 1);
        float yVertexCoordOnHeightMap = (vertexY / (float)(m_xVertexCount - 1)) * (m_heightMapSize - 1);

        int xFloorOnHeightMap = (int)xVertexCoordOnHeightMap;
        int yFloorOnHeightMap = (int)yVertexCoordOnHeightMap;

        float xFractionOnHeightMap = xVertexCoordOnHeightMap - xFloorOnHeightMap;
        float yFractionOnHeightMap = yVertexCoordOnHeightMap - yFloorOnHeightMap;

        // The last row and column (floor 64) have no +1 neighbour, so they read their own sample
        // directly. Example: a byte of 128 becomes 128/256·1200 = 600.
        if (xFloorOnHeightMap < m_heightMapSize - 1 && yFloorOnHeightMap < m_heightMapSize - 1)
        {
            float ul = m_heightMap[yFloorOnHeightMap * m_heightMapSize + xFloorOnHeightMap];
            float ur = m_heightMap[yFloorOnHeightMap * m_heightMapSize + xFloorOnHeightMap + 1];
            float ll = m_heightMap[(yFloorOnHeightMap + 1) * m_heightMapSize + xFloorOnHeightMap];
            float lr = m_heightMap[(yFloorOnHeightMap + 1) * m_heightMapSize + xFloorOnHeightMap + 1];

            float u = (1.0f - xFractionOnHeightMap) * ul + xFractionOnHeightMap * ur;
            float l = (1.0f - xFractionOnHeightMap) * ll + xFractionOnHeightMap * lr;

            float y = (1.0f - yFractionOnHeightMap) * u + yFractionOnHeightMap * l;

            y = ((float)y / 256.0f) * 1200;
            return y;
        }
        else
        {
            return (m_heightMap[yFloorOnHeightMap * m_heightMapSize + xFloorOnHeightMap] / 256.0f) * 1200;
        }
    }
}
