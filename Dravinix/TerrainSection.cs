/*
 * Builds one square tile of a heightmap terrain as a Unity mesh. Generate adds the filter,
 * renderer, trigger collider and TerrainCrashTrigger components. It reads one height per vertex
 * straight from a byte heightmap that covers the whole terrain, and sets UVs so the tile maps onto
 * its own slice of a texture spanning that heightmap. Neighbouring tiles share their edge rows, so
 * tile (sectionX, sectionY) with n vertices per side starts at heightmap column sectionX*(n-1) and
 * row sectionY*(n-1). Triangle indices come from IndicesPool and can be replaced later through
 * SwitchIndices. OnBecameVisible and OnBecameInvisible keep isVisible in step with camera
 * visibility.
 */
using System.IO.Compression;
using ICSharpCode.SharpZipLib.Zip.Compression;
using ICSharpCode.SharpZipLib.Zip.Compression.Streams;
using UnityEngine;

public class TerrainSection : MonoBehaviour
{
    #region private members

    /// <summary>
    /// Row-major heightmap for the whole terrain, m_heightMapSize samples per row; each byte
    /// becomes byte/256 times TerrainBTT's maxHeight.
    /// </summary>
    private byte[] m_heightMap;
    private int m_heightMapSize;
    /// <summary>
    /// Vertices per side of this tile, so the tile spans n-1 heightmap steps.
    /// </summary>
    private int m_xVertexCount;
    private float m_vertexStride;
    private Mesh m_terrainMesh;
    private Mesh m_terrainMeshSecond;
    private bool m_switchMesh;
    private Material m_mat;
    private Texture m_tex;

    #endregion

    #region unity3d mesh stuff

    private Vector3[] m_vertexArray;
    private int[] m_indicesArray;
    private Vector2[] m_uvArray;

    #endregion

    private int m_sectionCountPerRow;

    public int m_sectionX, m_sectionY;
    public int m_detailLevel = 3;

    MeshFilter mf;
    MeshCollider mc;

    public bool isVisible;

    public void Generate(int xVertexCountPerRowInSection, byte[] heightData, int heightMapSize, Material mat,
        int sectionX, int sectionY,
        float vertexStride, int sectionCountPerRow)
    {
        gameObject.AddComponent<TerrainCrashTrigger>();
        gameObject.layer = 11;
        mf = gameObject.AddComponent<MeshFilter>();
        MeshRenderer mr = gameObject.AddComponent<MeshRenderer>();
        mc = gameObject.AddComponent<MeshCollider>();
        // As a trigger the collider reports overlaps without a physical response.
        mc.isTrigger = true;
        mr.sharedMaterial = mat;
        m_heightMap = heightData;
        m_heightMapSize = heightMapSize;
        m_xVertexCount = xVertexCountPerRowInSection;
        m_vertexStride = vertexStride;
        m_sectionX = sectionX;
        m_sectionY = sectionY;
        m_sectionCountPerRow = sectionCountPerRow;
        // Vertices are stored row-major: index i*n+j, with i along z and j along x.
        m_vertexArray = new Vector3[m_xVertexCount * m_xVertexCount];
        m_uvArray = new Vector2[m_xVertexCount * m_xVertexCount];
        FillVertexArrayAndUVArray();
        m_indicesArray = IndicesPool.GetInstance().GetIndices(0, 0);
        m_terrainMesh = new Mesh();
        m_terrainMesh.vertices = m_vertexArray;
        m_terrainMesh.triangles = m_indicesArray;
        m_terrainMesh.uv = m_uvArray;
        // Bounds are recomputed after the vertices are set so culling, and with it the visibility
        // callbacks, use the tile's real extent.
        m_terrainMesh.RecalculateBounds();
        mf.sharedMesh = m_terrainMesh;
        // The renderer and the collider use the same Mesh instance.
        mc.sharedMesh = m_terrainMesh;
    }


    void FillVertexArrayAndUVArray()
    {
        for (int i = 0; i < m_xVertexCount; i++)
        {
            int baseIndex = i * m_xVertexCount;
            for (int j = 0; j < m_xVertexCount; j++)
            {
                // fill vertices
                m_vertexArray[baseIndex + j].x = j * m_vertexStride;
                m_vertexArray[baseIndex + j].z = i * m_vertexStride;
                // Start of this tile in the heightmap; e.g. size 257, n 33, tile (2,1): 1*257*32 +
                // 2*32 = 8288, so vertex (j,i) reads row 32+i, column 64+j.
                int offset = m_sectionY * m_heightMapSize * (m_xVertexCount - 1) + m_sectionX * (m_xVertexCount - 1);
                m_vertexArray[baseIndex + j].y = GetHeightOnHeightMapWithOutLerp(j, i, offset);


                // fill uv
                if (j == 0)
                {
                    // UV x is the global column divided by size-1; with size 257, column 64 gives
                    // 0.25 and column 256 gives 1. All three branches use the same formula.
                    m_uvArray[baseIndex + j].x =
                        (float) (j + m_sectionX * (m_xVertexCount - 1)) / (float) (m_heightMapSize - 1);
                }
                else if (j == m_xVertexCount - 1)
                {
                    m_uvArray[baseIndex + j].x =
                        (float) (j + m_sectionX * (m_xVertexCount - 1)) / (float) (m_heightMapSize - 1);
                }
                else
                {
                    m_uvArray[baseIndex + j].x =
                        (float) (j + m_sectionX * (m_xVertexCount - 1)) / (float) (m_heightMapSize - 1);
                }

                // UV y follows the same rule along rows, so adjacent tiles meet at identical UVs
                // on shared edges.
                if (i == 0)
                {
                    m_uvArray[baseIndex + j].y =
                        (float) (i + m_sectionY * (m_xVertexCount - 1)) / (float) (m_heightMapSize - 1);
                }
                else if (i == m_xVertexCount - 1)
                {
                    m_uvArray[baseIndex + j].y =
                        (float) (i + m_sectionY * (m_xVertexCount - 1)) / (float) (m_heightMapSize - 1);
                }
                else
                {
                    m_uvArray[baseIndex + j].y =
                        (float) (i + m_sectionY * (m_xVertexCount - 1)) / (float) (m_heightMapSize - 1);
                }
            }
        }
    }


    /// <summary>
    /// Writes two triangles per quad, six indices each, so the array must hold 6*(n-1)^2 entries;
    /// for n=33, quad (0,0) yields 0,33,1 and 1,33,34.
    /// </summary>
    void FillIndicesArrayAndNormalArray()
    {
        int index = 0;
        for (int i = 0; i < m_xVertexCount - 1; i++)
        {
            for (int j = 0; j < m_xVertexCount - 1; j++)
            {
                // fill indices;
                m_indicesArray[index + 0] = i * m_xVertexCount + j;
                m_indicesArray[index + 1] = (i + 1) * m_xVertexCount + j;
                m_indicesArray[index + 2] = i * m_xVertexCount + j + 1;
                m_indicesArray[index + 3] = i * m_xVertexCount + j + 1;
                m_indicesArray[index + 4] = (i + 1) * m_xVertexCount + j;
                m_indicesArray[index + 5] = (i + 1) * m_xVertexCount + j + 1;
                index += 6;
            }
        }
    }

    /// <summary>
    /// Stretches the tile's vertex grid over the whole heightmap and interpolates bilinearly
    /// between the four surrounding samples; e.g. n=33, size 257: vertex 1 lands on sample 8.0
    /// exactly.
    /// </summary>
    float GetHeightOnHeightMap(int vertexX, int vertexY)
    {
        float globelToRoleHeightMapScaleX = (float) (vertexX) / (m_xVertexCount - 1) * (m_heightMapSize - 1);
        float globelToRoleHeightMapScaleY = (float) (vertexY) / (m_xVertexCount - 1) * (m_heightMapSize - 1);
        int heightMapX = (int) (globelToRoleHeightMapScaleX);
        int heightMapY = (int) (globelToRoleHeightMapScaleY);
        float scaleX = globelToRoleHeightMapScaleX - heightMapX;
        float scaleZ = globelToRoleHeightMapScaleY - heightMapY;
        // The last column or row (e.g. sample 256 of 257) has no right or lower neighbour, so the
        // else branch reads a single sample.
        if (heightMapX < m_heightMapSize - 1 && heightMapY < m_heightMapSize - 1)
        {
            int heightTopLeft = m_heightMap[heightMapY * m_heightMapSize + heightMapX];
            int heightTopRitht = m_heightMap[heightMapY * m_heightMapSize + heightMapX + 1];
            int heightBottomLeft = m_heightMap[(heightMapY + 1) * m_heightMapSize + heightMapX];
            int heightBottomRight = m_heightMap[(heightMapY + 1) * m_heightMapSize + heightMapX + 1];
            float lerpResult0 = (1 - scaleX) * heightTopLeft + scaleX * heightTopRitht;
            float lerpResult1 = (1 - scaleX) * heightBottomLeft + scaleX * heightBottomRight;
            float lerpResult = (1 - scaleZ) * lerpResult0 + scaleZ * lerpResult1;
            lerpResult = lerpResult
                         / 256.0f
                         * MonoSingleton<TerrainBTT>.inst.maxHeight;
            return lerpResult;
        }
        else
        {
            float result = m_heightMap[heightMapY * m_heightMapSize + heightMapX];
            result = result
                     / 256.0f
                     * MonoSingleton<TerrainBTT>.inst.maxHeight;
            return result;
        }
    }

    /// <summary>
    /// No interpolation: this assumes tile vertices line up one-to-one with heightmap samples,
    /// which the offset from FillVertexArrayAndUVArray provides; byte 255 gives 255/256 of
    /// maxHeight.
    /// </summary>
    float GetHeightOnHeightMapWithOutLerp(int vertexX, int vertexY, int offset)
    {
        float result = m_heightMap[vertexY * m_heightMapSize + vertexX + offset];
        result = result
                 / 256.0f
                 * MonoSingleton<TerrainBTT>.inst.maxHeight;
        return result;
    }

    public void SwitchIndices(int[] indices)
    {
        // Reference comparison: passing the same array instance skips resetting the triangles.
        if (m_indicesArray == indices)
        {
            return;
        }

        // Changes the Mesh that the collider also holds.
        mf.sharedMesh.triangles = indices;
        m_indicesArray = indices;
    }

    void OnBecameVisible()
    {
        isVisible = true;
    }

    void OnBecameInvisible()
    {
        isVisible = false;
    }

    void OnDestroy()
    {
        // The material is shared, so clearing its main texture affects every object that uses it.
        if (renderer.sharedMaterial.mainTexture != null)
        {
            renderer.sharedMaterial.mainTexture = null;
        }
    }
}
