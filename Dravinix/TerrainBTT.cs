/*
 * Builds the terrain as a 4×4 grid of TerrainTile objects and refreshes it once a second.
 * CreateTerrain fills both pools and loads the index tables. It then creates, places and parents
 * each tile with its own height map, texture and material resources, and starts the repeating
 * UpdateTerrain, which Release stops. UpdateTerrain first sets every tile's detail level from the
 * camera position, then culls every tile against a sphere ahead of the camera.
 */
using UnityEngine;

public class TerrainBTT : MonoSingleton<TerrainBTT>
{
    private TerrainTile[] m_terrainTiles;
    public Transform viewSphereCenterObject;
    public Camera cam;
    private float viewSphereRadius;
    private int m_vertexStride = 160;
    public int m_detailLevelCount = 4;   //2~4 Unchangeable now
    private Vector3 viewSphereCenter;

    public float maxHeight = 2000;//the max height of height map

    const int m_tileCountPerRow = 4;
    const int m_sectionCountPerRowInTile = 4;

    int terrainIndex;
    int line;
    int i;
    int j;
    Transform camTrans;
    int fCount = 0;

    //terrainIndex [1~7]
    public void CreateTerrain(int terrainIndex,float maxHeight)
    {
        // Index 8 builds nothing and starts no updates.
        if (terrainIndex == 8)
        {
            return;
        }
        this.maxHeight = maxHeight;

        cam=MonoBehaviourSingleton<CameraManager>.inst.CurrentCamera;

        // The pools must exist before tiles are generated; 17 is the vertex count per section row
        // used to flatten grid indices.
        BinaryTrianglePool.GetInstance().CreatePool(3000);//3000//.控制缩放时计算面片上限数
        IndicesPool.GetInstance().GenerateIndices(m_detailLevelCount, 17);//17//真实顶点数量


        GameObject terrain = new GameObject("Terrain");
        terrain.tag = "Terrain";
        int allTileLength = m_tileCountPerRow * m_tileCountPerRow;//be fixed

        GameObject[] tileGameObject = new GameObject[allTileLength];
        m_terrainTiles = new TerrainTile[allTileLength];

        int myTmpLine = 0;
        int tindex = 0;

        // 4·160·32 = 20480 is half the 40960-unit width of four 10240-unit tiles, so shifting
        // every tile by it centers the grid on the origin. Example: the tile at column 1, row 2
        // moves to (10240, 0, 20480), then to (−10240, 0, 0).
        int offset = (int)(m_tileCountPerRow * m_vertexStride * (64 / 2));//////the terrain offset,make the center of terrain model locates at (0,y,0);

        for (int lineIndex = 0; lineIndex < m_tileCountPerRow; lineIndex++)
        {
            myTmpLine = lineIndex * m_tileCountPerRow;
            for (int innerIndex = 0; innerIndex < m_tileCountPerRow; innerIndex++)
            {
                tindex = myTmpLine + innerIndex;
                tileGameObject[tindex] = new GameObject();
                tileGameObject[tindex].name = "terrainTile";
                m_terrainTiles[tindex] = tileGameObject[tindex].AddComponent<TerrainTile>();
                //Asset HeightMap + Splatting

                m_terrainTiles[tindex].Generate("Terrain/terrain" + terrainIndex + "/hm" + (tindex + 1).ToString(), 65, "Terrain/terrain" + terrainIndex + "/tx" + (tindex + 1).ToString(), 65, (int)m_vertexStride, m_sectionCountPerRowInTile, this, innerIndex, lineIndex, m_detailLevelCount, cam.far, "Terrain/terrainMats/m" + (tindex + 1));
                m_terrainTiles[tindex].transform.Translate(innerIndex * (64*m_vertexStride), 0, lineIndex * (64 * m_vertexStride));
                m_terrainTiles[tindex].transform.Translate(-offset, 0, -offset);

               
                tileGameObject[tindex].transform.parent = terrain.transform;
                m_terrainTiles[tindex].CreateBoundingSphere();//use it when root object is acessed(awake())                
            }
        }
        tileGameObject = null;

        // Example: for aspect 16/9 the root is √(0.1055 + 0.4444) ≈ 0.742, so the radius is about
        // 0.89 times the far plane.
        viewSphereRadius = Mathf.Sqrt((1.0f/ (3* cam.aspect * cam.aspect)) + (4.0f/9.0f)) * cam.far * 1.2f;

        InvokeRepeating("UpdateTerrain", 0, 1);//立即开始,每秒更新一次
    }

    public override void Release()
    {
        CancelInvoke("UpdateTerrain");
    }

    public void UpdateTerrain()
    {

        // The view sphere sits 0.8 far-plane lengths ahead of the current camera, which is read
        // fresh on every update.
        viewSphereCenter = MonoBehaviourSingleton<CameraManager>.inst.CurrentCamera.transform.forward * 0.8f * MonoBehaviourSingleton<CameraManager>.inst.CurrentCamera.far+ MonoBehaviourSingleton<CameraManager>.inst.CurrentCamera.transform.position;

        // i, j and line are fields reused as loop counters; every tile's detail level is set in
        // this pass before any tile is culled in the next.
        for (i = 0; i < m_tileCountPerRow; i++)
        {
            line = (i * m_tileCountPerRow);
            for (j = 0; j < m_tileCountPerRow; j++)
            {
                m_terrainTiles[line + j].SetDetailLevel(MonoBehaviourSingleton<CameraManager>.inst.CurrentCamera.transform.position);
            }
        }


        for (i = 0; i < m_tileCountPerRow; i++)
        {
            line = (i * m_tileCountPerRow);
            for (j = 0; j < m_tileCountPerRow; j++)
            {
                m_terrainTiles[line + j].Cull(viewSphereCenter, viewSphereRadius, MonoBehaviourSingleton<CameraManager>.inst.CurrentCamera.transform.position);
            }
        }

        
    }

    public TerrainTile GetTerrainTileAt(int tileX, int tileY)
    {
        if (tileX < 0 || tileY < 0 || tileX >= m_tileCountPerRow || tileY >= m_tileCountPerRow)
        {
            return null;
        }
        // Row-major lookup, so (1,2) reads tile 9; coordinates outside 0–3 return null.
        return m_terrainTiles[tileY * m_tileCountPerRow + tileX];
    }
}
