/*
 * Plays an aircraft entry animation by temporarily moving the player and its CameraOffset child
 * under this rig's animated transforms. PlayPlayerBeginAnim resets the rig, aligns it with the
 * player and reparents the player and CameraOffset. It also attaches the movie camera to the main
 * camera with a configured near clip plane, then starts a clip. Update polls the Animation
 * component, and once it stops, FinishPlayerBeginAnim puts everything back. BattleManager's
 * IsInMovie flag is set for the duration.
 */
using UnityEngine;
using Dravinix;

//战机的进场动画
public class EnterAnimMgr : MonoBehaviour
{
  public enum AnimState
  {
    None,
    Playing,
  }
  /// <summary>
  /// Set in Awake and cleared in OnDestroy, so static callers see null when no rig exists.
  /// </summary>
  private static EnterAnimMgr _inst = null;

  //空战主角
  public Transform actorTrans;
  public Transform unitTrans;
  public Transform cameraTrans;
  private Transform myTrans;

  private Animation myAnimation;
  private Transform playerParent;
  private Transform cameraParent;
  private float nearClipPlaneBackup;
  private AnimState animState;

  //播放的动画片段
  public AnimationClip[] playerAnimClips;
  private float begainPlayTime;
  public int PlayerAnimClipsCount
  {
    get
    {
      if (playerAnimClips != null) return playerAnimClips.Length;
      else return 0;
    }
  }
  public static EnterAnimMgr Inst
  {
    get
    {
      return _inst;
    }
  }
  public static bool IsAnimPlaying
  {
    get
    {
      if (_inst != null)
      {
        return _inst.IsPlaying;
      }
      return false;
    }
  }
  void Awake()
  {
    _inst = this;
    myTrans = transform;
    myAnimation = animation;
  }
  void Update()
  {
    if (animState == AnimState.Playing)
    {
      // Restoration runs once, because FinishPlayerBeginAnim sets the state back to None.
      if (!EnterAnimMgr.IsAnimPlaying)
      {
        FinishPlayerBeginAnim();
      }
    }
  }
  void OnDestroy()
  {
    _inst = null;
  }
  private bool IsPlaying
  {
    get
    {
      return myAnimation.isPlaying;
    }
  }
  public float PlayedTime
  {
    get
    {
      return Time.time - begainPlayTime;
    }
  }
  //播放开场动画（战机在跑道）时的随机效果
  public void PlayPlayerBeginAnimRandom()
  {
    if (playerAnimClips.Length > 0)
    {
      int clipIdx = UnityEngine.Random.Range(0, playerAnimClips.Length);
      PlayPlayerBeginAnim(clipIdx);
    }
  }
  //播放开场动画（战机在跑道）时的指定的效果
  public void PlayPlayerBeginAnim(int clipIdx)
  {
    ResetHierarchy();

    GameObject player = GameInfo.inst.Player;
    // The original parent is saved so FinishPlayerBeginAnim can restore it.
    playerParent = player.transform.parent;
    myTrans.position = player.transform.position;
    myTrans.rotation = player.transform.rotation;
    player.transform.parent = unitTrans;
    player.transform.localRotation = Quaternion.identity;
    player.transform.localPosition = Vector3.zero;

    Camera movieCam = CameraManager.inst.movieCamera;
    // Backed up before being replaced by the configured value, and restored on finish.
    nearClipPlaneBackup = movieCam.nearClipPlane;
    movieCam.nearClipPlane = DataMgrSingleton<GameEtcCfgMgr>.Inst.EnterAnimCameraNCP;

    Transform camOffsetTrans = player.transform.Find("CameraOffset");

    camOffsetTrans.parent = cameraTrans;
    camOffsetTrans.transform.localPosition = Vector3.zero;
    camOffsetTrans.transform.localRotation = Quaternion.identity;

    cameraParent = movieCam.transform.parent;
    movieCam.transform.parent = CameraManager.inst.mainCamera.transform;
    movieCam.transform.localPosition = Vector3.zero;
    movieCam.transform.localRotation = Quaternion.identity;

    CameraManager.inst.ShowMovieCamera(false);

    if (playerAnimClips.Length > 0)
    {
      // An index at or past the end falls back to clip 0; with 3 clips, index 5 plays clip 0.
      if (clipIdx >= playerAnimClips.Length)
      {
        clipIdx = 0;
      }
      myAnimation.clip = playerAnimClips[clipIdx];
      myAnimation.Play();
      begainPlayTime = Time.time;

      animState = AnimState.Playing;
      BattleManager.Inst.IsInMovie = true;
    }
  }
  //重置场景层次结构
  private void ResetHierarchy()
  {
    actorTrans.localPosition = Vector3.zero;
    actorTrans.localRotation = Quaternion.identity;
    // The camera pivot starts 200 units ahead along local forward, while actor and unit start at
    // the rig origin.
    cameraTrans.localPosition = Vector3.zero + Vector3.forward * 200;
    cameraTrans.localRotation = Quaternion.identity;
    unitTrans.localPosition = Vector3.zero;
    unitTrans.localRotation = Quaternion.identity;
  }
  //完成播放开场动画（战机在跑道）时的效果
  private void FinishPlayerBeginAnim()
  {
    GameObject player = GameInfo.inst.Player;
    player.transform.parent = playerParent;
    Camera movieCam = CameraManager.inst.movieCamera;
    movieCam.nearClipPlane = nearClipPlaneBackup;
    movieCam.transform.parent = cameraParent;
    // CameraOffset is found again by name under cameraTrans, where it was moved on play.
    cameraTrans.Find("CameraOffset").parent = player.transform;

    CameraManager.inst.UnShowMovieCamera(false);

    animState = AnimState.None;
    BattleManager.Inst.IsInMovie = false;
  }
}
