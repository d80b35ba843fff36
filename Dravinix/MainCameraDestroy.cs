/*
 * Sets this object's camera far clip plane from CameraManager on Awake, and records when the
 * application quits.
 */
using UnityEngine;

public class MainCameraDestroy : MonoBehaviour
{
  void Awake()
  {
      camera.farClipPlane = CameraManager.farClipPlane;
  }
  void OnDestroy()
  {
    if (gameQuit || Application.isLoadingLevel)
    {
      return;
    }
  }
  private bool gameQuit = false;
  void OnApplicationQuit()
  {
    gameQuit = true;
  }

}
