/*
 * Builds one terrain tile as a square grid of child sections meshed from a height-map asset.
 * SetDetailLevel then picks a detail level for each section from its camera distance, and Cull
 * picks an index pattern that matches each section's edges to finer neighbours. Generate must run
 * first. Cull compares against whatever level each neighbour last received, including sections of
 * adjacent tiles reached through TerrainBTT.GetTerrainTileAt. Sections are stored row-major by (x,
 * z), and every neighbour lookup relies on that layout.
 */
using UnityEngine;


public class TerrainTile : MonoBehaviour
{
	byte[] m_heightMap;
	int m_heightMapSize;
    int m_xVertexCount;
    int m_vertexStride;
	Mesh m_terrainMesh;
	Material m_mat;

	public GameObject[] m_sections;
    TerrainSection[] m_terrainSections;

	int m_sectionCount;
	int m_sectionCountPerRow;

    
	int m_detailLevelCount = 4;

    BoundingSphere m_boundingSphere;
	bool m_switchCal = true;

    /// <summary>
    /// The owning terrain and this tile's coordinates in it, which Cull uses to fetch adjacent
    /// tiles.
    /// </summary>
    TerrainBTT m_terrain;
    int m_tileX;
    int m_tileY;
    /// <summary>
    /// Squared distance thresholds, one fewer than the level count and in descending order;
    /// Generate fills them and SetDetailLevel reads them.
    /// </summary>
    float[] m_detailDist;
    int[] m_indices;



    public void Generate(string heightMapFileName, int heightMapSize, string textureFileName, int xVertexCount, int vertexStride, int sectionCountPerRow, TerrainBTT terrain, int tileX, int tileY, int detailLevelCount, float cameraFarDist, string matName)
    {
        m_terrain = terrain;
        m_tileX = tileX;
        m_tileY = tileY;
        m_detailLevelCount = detailLevelCount;
        m_detailDist = new float[m_detailLevelCount - 1];
        // Splits cameraFarDist into equal bands. Example: 400 with 4 levels gives subDist 100 and
        // thresholds 300², 200² and 100², that is 90000, 40000 and 10000; squaring lets
        // SetDetailLevel skip the square root.
        float subDist = cameraFarDist / m_detailLevelCount;
        for (int i = 0; i < m_detailLevelCount - 1; i++)
        {
            m_detailDist[i] = cameraFarDist - subDist;
            m_detailDist[i] = m_detailDist[i] * m_detailDist[i];
            cameraFarDist -= subDist;
        }

		Material terrainMat = Resources.Load(matName) as Material;

		Texture t = Resources.Load(textureFileName) as Texture;

        if (t == null)
        {
            print("load failed");
        }
        else
        {
			terrainMat.SetTexture("_MainTex", t);
        }
		

		TextAsset tA = Resources.Load(heightMapFileName, typeof(TextAsset)) as TextAsset;

		m_heightMap = tA.bytes;
		m_heightMapSize = heightMapSize;
		m_xVertexCount = xVertexCount;
		m_vertexStride = vertexStride;
		// Neighbouring sections share their edge vertices, hence the -1 and +1. Example: 129
		// vertices and 4 sections per row give 33 per section; if xVertexCount - 1 is not
		// divisible by sectionCountPerRow, the integer division drops the remainder.
		int sectionXVertexCount = (m_xVertexCount - 1) / sectionCountPerRow + 1;

        // Sections are created only when the bytes are present; otherwise the tile stays empty.
        if (m_heightMap == null)
        {
            print("heightMap load failed");
        }
        else
        {
            m_sectionCountPerRow = sectionCountPerRow;
            m_sectionCount = m_sectionCountPerRow * m_sectionCountPerRow;
            CreateSections(sectionXVertexCount, terrainMat);
            // Gathered after the sections are parented under this tile; Cull tests only the first
            // entry to decide whether to process the tile at all.
            r = gameObject.GetComponentsInChildren<Renderer>();
        }
    }

    Renderer[] r;

    
    /// <summary>
    /// Each section is a new child tagged "Terrain" (the tag must exist in the project, or Unity
    /// throws), stored at z * sectionCountPerRow + x, and shifted by its grid index times the
    /// section width.
    /// </summary>
    private void CreateSections(int sectionXVertexCount, Material mat)
    {
        m_sections = new GameObject[m_sectionCount];
        m_terrainSections = new TerrainSection[m_sectionCount];

        for (int z = 0; z < m_sectionCountPerRow; z++)
        {
            for (int x = 0; x < m_sectionCountPerRow; x++)
            {
                m_sections[z * m_sectionCountPerRow + x] = new GameObject();
                GameObject go = m_sections[z * m_sectionCountPerRow + x];
                go.name = "TerrainSection";
                go.tag = "Terrain";
				go.transform.parent = this.transform;
                TerrainSection section = go.AddComponent<TerrainSection>();
                m_terrainSections[z * m_sectionCountPerRow + x] = section;
                //translate
                float offset = (sectionXVertexCount - 1) * m_vertexStride;
                // Section width is (vertices - 1) * stride: with 33 vertices and stride 2 it is
                // 64, so section (2, 1) is moved by (128, 0, 64) from where it was created.
                go.transform.Translate(x * offset, 0, z * offset);

                section.Generate(sectionXVertexCount, m_heightMap, m_heightMapSize, mat, x, z, m_vertexStride, m_sectionCountPerRow);
            }
        }
    }

    void CreateSections2(int sectionXVertexCount, Material mat)
    {
        for (int z = 0; z < m_sectionCountPerRow; z++)
        {
            for (int x = 0; x < m_sectionCountPerRow; x++)
            {
                GameObject go = m_sections[z * m_sectionCountPerRow + x];
                TerrainSection section = go.AddComponent<TerrainSection>();
                m_terrainSections[z * m_sectionCountPerRow + x] = section;
                float offset = (sectionXVertexCount - 1) * m_vertexStride;

                section.Generate(sectionXVertexCount, m_heightMap, m_heightMapSize, mat, x, z, m_vertexStride, m_sectionCountPerRow);
            }
        }
    }
	
    /// <summary>
    /// Takes a sphere from the shared pool and builds its tree from the four corner section
    /// coordinates, centred on the middle of the tile. Example: stride 2 and 129 vertices give
    /// length 256 and a centre at the tile position plus (128, 0, 128).
    /// </summary>
    public void CreateBoundingSphere()
    {
        BoundingSpherePool boundingSpherePool = BoundingSpherePool.getInstance();
        m_boundingSphere = boundingSpherePool.getBoundingSphere();
        int length = m_vertexStride * (m_xVertexCount - 1);
        int half = length >> 1;
        Vector3 center = gameObject.transform.position + new Vector3(half, 0, half);
        m_boundingSphere.GenerateSphereTreeRecursive(1, new int2(0, 0), new int2(m_sectionCountPerRow - 1, 0), new int2(0, m_sectionCountPerRow - 1), new int2(m_sectionCountPerRow - 1, m_sectionCountPerRow - 1), length, center);
    }

    /// <summary>
    /// Gives each section the index of the first threshold that its squared distance from the
    /// camera exceeds, measured from the section's transform position; a section inside every
    /// threshold gets the highest level. With the thresholds above, 350 units away is level 0, 250
    /// is 1, 150 is 2 and 50 is 3, so larger numbers mean nearer. With one level, every section
    /// gets 0.
    /// </summary>
    public void SetDetailLevel(Vector3 cameraPos)
    {
        for (int i = 0; i < m_sectionCount; i++)
        {
            TerrainSection section = m_terrainSections[i];

            Vector3 pos = m_sections[i].transform.position;
            Vector3 sub = cameraPos - pos;
            float dist = sub.x * sub.x + sub.y * sub.y + sub.z * sub.z;
            int j = 0;
            for (; j < m_detailLevelCount - 1; j++)
            {
                if (dist > m_detailDist[j])
                {
                    section.m_detailLevel = j;
                    break;
                }
            }
            if (j == m_detailLevelCount - 1)
            {
                section.m_detailLevel = j;
            }
        }
    }

    /// <summary>
    /// Row-major lookup; Cull calls it on an adjacent tile to reach the section across the shared
    /// edge.
    /// </summary>
    TerrainSection GetSectionAt(int sectionX, int sectionY)
    {
        return m_terrainSections[sectionY * m_sectionCountPerRow + sectionX];
    }

    //sectionX sectionY m_tileX m_tileY
    public void Cull(Vector3 viewSphereCenter, float radius , Vector3 cameraPos)
    {
        // Only the first gathered renderer's enabled flag gates the whole tile; when it is off, no
        // section's indices change.
        if (r[0].enabled)
        {
            TerrainSection west;
            TerrainSection east;
            TerrainSection south;
            TerrainSection north;

            IndicesPool indicesPool = IndicesPool.GetInstance();
            for (int i = 0; i < m_sectionCount; i++)
            {
                TerrainSection section = m_terrainSections[i];

                // Odd levels always take pattern 0; only even-level sections are matched to their
                // neighbours.
                if (section.m_detailLevel % 2 != 0)
                {
                    section.SwitchIndices(indicesPool.GetIndices(section.m_detailLevel, 0));
                }
                else
                {
                    // A side is flagged when the neighbour there has a higher level, meaning it is
                    // nearer the camera. North is +1 in y (index + sectionCountPerRow), south is
                    // -1, east is +1 in x and west is -1.
                    bool changeSouth = false;
                    bool changeNorth = false;
                    bool changeWest = false;
                    bool changeEast = false;
                    if (section.m_sectionX != 0)
                    {
                        west = m_terrainSections[i - 1];
                        if (west.m_detailLevel > section.m_detailLevel)
                        {
                            changeWest = true;
                        }
                    }
                    else
                    {
                        // At the tile's west edge, the neighbour is in the last column of the tile
                        // to the west; a missing tile leaves that side unflagged. The other three
                        // edges do the same with their own adjacent tile and row or column.
                        TerrainTile tile = m_terrain.GetTerrainTileAt(m_tileX - 1, m_tileY);
                        if (tile != null)
                        {
                            west = tile.GetSectionAt(m_sectionCountPerRow - 1, section.m_sectionY);
                            if (west.m_detailLevel > section.m_detailLevel)
                            {
                                changeWest = true;
                            }
                        }
                    }
                    if (section.m_sectionX != m_sectionCountPerRow - 1)
                    {
                        east = m_terrainSections[i + 1];
                        if (east.m_detailLevel > section.m_detailLevel)
                        {
                            changeEast = true;
                        }
                    }
                    else
                    {
                        TerrainTile tile = m_terrain.GetTerrainTileAt(m_tileX + 1, m_tileY);
                        if (tile != null)
                        {
                            east = tile.GetSectionAt(0, section.m_sectionY);
                            if (east.m_detailLevel > section.m_detailLevel)
                            {
                                changeEast = true;
                            }
                        }
                    }
                    if (section.m_sectionY != m_sectionCountPerRow - 1)
                    {
                        north = m_terrainSections[i + m_sectionCountPerRow];
                        if (north.m_detailLevel > section.m_detailLevel)
                        {
                            changeNorth = true;
                        }
                    }
                    else
                    {
                        TerrainTile tile = m_terrain.GetTerrainTileAt(m_tileX, m_tileY + 1);
                        if (tile != null)
                        {
                            north = tile.GetSectionAt(section.m_sectionX, 0);
                            if (north.m_detailLevel > section.m_detailLevel)
                            {
                                changeNorth = true;
                            }
                        }
                    }
                    if (section.m_sectionY != 0)
                    {
                        south = m_terrainSections[i - m_sectionCountPerRow];
                        if (south.m_detailLevel > section.m_detailLevel)
                        {
                            changeSouth = true;
                        }
                    }
                    else
                    {
                        TerrainTile tile = m_terrain.GetTerrainTileAt(m_tileX, m_tileY - 1);
                        if (tile != null)
                        {
                            south = tile.GetSectionAt(section.m_sectionX, m_sectionCountPerRow - 1);
                            if (south.m_detailLevel > section.m_detailLevel)
                            {
                                changeSouth = true;
                            }
                        }
                    }

                    // The chain runs from four flags down to none, so each of the 16 flag
                    // combinations reaches exactly one branch: 0 none, 1 north, 2 south, 3 west, 4
                    // east, 5 west+north, 6 north+east, 7 south+west, 8 east+south, 9
                    // west+east+north, 10 east+north+south, 11 east+south+west, 12
                    // south+west+north, 13 all, 14 north+south, 15 west+east.
                    if (changeWest && changeEast && changeNorth && changeSouth)
                    {
                        section.SwitchIndices(indicesPool.GetIndices(section.m_detailLevel, 13));
                    }
                    else if (changeWest && changeEast && changeNorth)
                    {
                        section.SwitchIndices(indicesPool.GetIndices(section.m_detailLevel, 9));
                    }
                    else if (changeEast && changeNorth && changeSouth)
                    {
                        section.SwitchIndices(indicesPool.GetIndices(section.m_detailLevel, 10));
                    }
                    else if (changeEast && changeSouth && changeWest)
                    {
                        section.SwitchIndices(indicesPool.GetIndices(section.m_detailLevel, 11));
                    }
                    else if (changeSouth && changeWest && changeNorth)
                    {
                        section.SwitchIndices(indicesPool.GetIndices(section.m_detailLevel, 12));
                    }
                    else if (changeWest && changeEast)
                    {
                        section.SwitchIndices(indicesPool.GetIndices(section.m_detailLevel, 15));
                    }
                    else if (changeNorth && changeSouth)
                    {
                        section.SwitchIndices(indicesPool.GetIndices(section.m_detailLevel, 14));
                    }
                    else if (changeWest && changeNorth)
                    {
                        section.SwitchIndices(indicesPool.GetIndices(section.m_detailLevel, 5));
                    }
                    else if (changeNorth && changeEast)
                    {
                        section.SwitchIndices(indicesPool.GetIndices(section.m_detailLevel, 6));
                    }
                    else if (changeEast && changeSouth)
                    {
                        section.SwitchIndices(indicesPool.GetIndices(section.m_detailLevel, 8));
                    }
                    else if (changeSouth && changeWest)
                    {
                        section.SwitchIndices(indicesPool.GetIndices(section.m_detailLevel, 7));
                    }
                    else if (changeSouth)
                    {
                        section.SwitchIndices(indicesPool.GetIndices(section.m_detailLevel, 2));
                    }
                    else if (changeNorth)
                    {
                        section.SwitchIndices(indicesPool.GetIndices(section.m_detailLevel, 1));
                    }
                    else if (changeWest)
                    {
                        section.SwitchIndices(indicesPool.GetIndices(section.m_detailLevel, 3));
                    }
                    else if (changeEast)
                    {
                        section.SwitchIndices(indicesPool.GetIndices(section.m_detailLevel, 4));
                    }
                    else
                    {
                        section.SwitchIndices(indicesPool.GetIndices(section.m_detailLevel, 0));
                    }
                }
            }
        }
    }
}
