/*
 * A suicide unit with 30 hit points that steers at its target outside movies. On touching the
 * target it damages nearby enemy units and then destroys itself through ApplyDamage.
 */
using UnityEngine;
using Dravinix;

public class SuicideAction : UnitActionBase {
  public Transform gunPos;

  public SuicideAction() {
  }

  public override void InitUnitAction( Camps camp, UnitType unitType, SpecificType specificType ) {
    base.InitUnitAction( camp, unitType, specificType );

    unitProperty = new UnitProperty();
    unitProperty.OriginalHP = 30;
    // SetGrade is empty, so these 30 hit points stay as set.
    unitProperty.HP = unitProperty.OriginalHP;
  }

  /// <summary>
  /// Awakeの中で呼ばれるメソッド
  /// </summary>
  protected override void MyAwake() {
  }


  public override void BeDestroy() {
    base.BeDestroy();

    Destroy( this.gameObject );
  }

  public override void CannonFire() {
  }

  public override void MissileFire() {
  }
  /// <summary>
  /// グレードに合わせて、プロパティーを調整する
  /// </summary>
  public override void SetGrade( int grade ) {
  }

  void Update() {
    if( !MissionStateMachine.Inst.isInMovie && target ) {
      Quaternion wantedRot = Quaternion.LookRotation( target.position - myTransform.position );
      myTransform.rotation = Quaternion.RotateTowards( myTransform.rotation, wantedRot, 130 );
    }

    // Forward motion at 200 units/s goes on during movies; only the steering pauses.
    myTransform.Translate( Vector3.forward * 200 * Time.deltaTime );
  }

  public override void ApplyDamage( string damageName, float damage, bool isLocal = true ) {
    base.ApplyDamage( damageName, damage );
  }

  void OnTriggerEnter( Collider other ) {

    if( other.transform == target || other.transform.root == target ) {
      // Bits 10 and 11 give 1024 | 2048 = 3072, so the sphere finds colliders only on those two
      // layers.
      int layerMask = (1 << 10) | (1 << 11);

      Collider[] colliders = Physics.OverlapSphere( myTransform.position, 100f, layerMask );


      for( int i = 0; i < colliders.Length; i++ ) {
        Transform collider;
        // A collider on an object without a UnitManager is credited to its root, where the
        // UnitManager is looked up.
        if( colliders[i].transform.GetComponent<UnitManager>() != null ) {
          collider = colliders[i].transform;
        } else {
          collider = colliders[i].transform.root;
        }

        // Only units whose root tag is hostile to this unit's tag in the current game mode take
        // the 500 damage.
        if( Utils.IsEnemyTag( collider.root.tag, gameObject.tag, MonoSingleton<BeforeGameInfo>.inst.gameMode ) ) {
          UnitManager um = collider.GetComponent<UnitManager>();
          if( um != null ) {
            um.ApplyDamage( string.Empty, 500f );
            ExplosionManager.inst.MissileToTerrainExplosion( collider.position );
          }
        }
      }
      // 9999 is far above its 30 hit points, so this unit is removed after the blast.
      ApplyDamage( string.Empty, 9999, true );
    }
  }
}
