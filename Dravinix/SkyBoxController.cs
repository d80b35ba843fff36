/*
 * Moves the skybox to the active camera each frame and holds it at a per-terrain height until the
 * camera climbs past 1500. A second skybox is mirrored below.
 */
using UnityEngine;
using Dravinix;

public class SkyBoxController : MonoBehaviour
{
    [UnityEngine.Serialization.FormerlySerializedAs ("skybox2")]
    public Transform Skybox2;

    private float offset;

    private Vector3 position;
    

    // Use this for initialization
    void Start ()
    {
        // The offset must load before the first Refresh, or the skybox starts at height 0.
        RefreshSkyOffsetValue ();
        Refresh ();
    }

    // Update is called once per frame
    void Update ()
    {
        Refresh ();
    }

    private void RefreshSkyOffsetValue ()
    {
        // The active scene's name must match a TerrainName value exactly, or Enum.Parse throws.
        TerrainName _terrain = (TerrainName)System.Enum.Parse (typeof(TerrainName), UnityEngine.SceneManagement.SceneManager.GetActiveScene ().name);
        offset = CfgDataCollection.GetTerrainBoundaryCfgData(true).GetSkyboxOffset (_terrain);
    }

    public void Refresh ()
    {
        Camera currentCamera = null;
        // Prefers CameraManager's current camera and falls back to Camera.main; with neither, the
        // frame is skipped.
        if (MonoSingleton<CameraManager>.Exist () && MonoSingleton<CameraManager>.Inst.CurrentCamera) {
            currentCamera = MonoSingleton<CameraManager>.Inst.CurrentCamera;
        } else if (Camera.main != null) {
            currentCamera = Camera.main;
        }
        if (currentCamera == null)
            return;
        position = currentCamera.transform.position;
        float cameraY = position.y;
        // Above 1500 the skybox rises 0.7 per unit of camera height: a camera at 2500 gives offset
        // + 700.
        if (cameraY > 1500) {
            position.y = offset + (cameraY - 1500) * 0.7f;
        } else {
            position.y = offset;
        }
        transform.position = position;
        float groundBoundaryY = transform.position.y;
        Skybox2.position = new Vector3 (Skybox2.position.x, -groundBoundaryY, Skybox2.position.z);
    }
}
