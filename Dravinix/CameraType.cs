/// <summary>
/// The battle cameras that CameraManager switches between.
/// </summary>
public enum CameraType
{
    MainCam,
    SecCam,
    TempCam,
    HUDCam,
    MovieCam,
    WatchCam,
}
