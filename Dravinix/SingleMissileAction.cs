/*
 * A missile that homes on the player from Start onward; on hitting the player it explodes,
 * attaches the movie camera to the player, and deactivates itself.
 */
using UnityEngine;

public class SingleMissileAction : MonoBehaviour {
  Transform myTransform;

  /// <summary>
  /// 攻撃目標
  /// </summary>
  Transform target;

  void Start() {
    myTransform = transform;

    target = MonoSingleton<GameInfo>.inst.Player.transform;
  }

  void Update() {

    if( target ) {
      Quaternion wantedRot = Quaternion.LookRotation( target.position - myTransform.position );
      // Turns up to 130 degrees per frame, not scaled by frame time, then flies forward at 700
      // units/s.
      myTransform.rotation = Quaternion.RotateTowards( myTransform.rotation, wantedRot, 130 );
    }

    transform.Translate( Vector3.forward * 700 * Time.deltaTime, Space.Self );
  }

  void OnTriggerEnter( Collider other ) {

    if( other.transform == target || other.transform.root == target ) {

      ExplosionManager.inst.MissileExplosionLong( myTransform.position );
      MonoSingleton<CameraManager>.inst.movieCamera.transform.parent = MonoSingleton<GameInfo>.inst.Player.transform;
      gameObject.SetActive( false );
    }
  }
}
