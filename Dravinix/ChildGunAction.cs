/*
 * Drives a gun turret mounted on a parent unit: once graded it holds AAGunData values in its
 * cannon settings, fires from gunPos, and each frame aims gunPos near its target with random
 * spread.
 */
using UnityEngine;

public class ChildGunAction : ChildWeaponAction {

  public Transform gunPos;
  AAGunData data;

  public ChildGunAction() {
  }

  public override void InitUnitAction( Camps camp, UnitType unitType, SpecificType specificType ) {
    base.InitUnitAction( camp, unitType, specificType );

    groundProperty.isCannon = true;
    unitProperty = groundProperty;
  }

  protected override void MyAwake() {
  }

  public override void SetGrade( int grade ) {
    base.SetGrade( grade );

    // Update does no aiming until this line has created data.
    data = new AAGunData();

    groundProperty.OriginalHP = data.HP;
    groundProperty.HP = groundProperty.OriginalHP;

    missileProperty = new MissileProperty();

    cannonProperty = new CannonProperty();
    cannonProperty.damage = data.cannonDamage;
    cannonProperty.distance = data.attackDistance;
    cannonProperty.speed = 800f;
    cannonProperty.colliderSize = 20f;
    cannonProperty.interval = data.interval;
  }

  public override void BeDestroy() {
    base.BeDestroy();

    Destroy(gameObject);
  }


  public override void CannonFire() {
    CannonFire_Base( cannonProperty, myTransform, gunPos );
  }

  public override void MissileFire() {
  }

  void Update() {
    if( target && data ) {
      // The aim point is 300 × deltaTime forward in the target's local space (6 units at 0.02 s)
      // plus data.targetMoveVec, converted to world space, and then moved data.range units in a
      // random direction.
      gunPos.LookAt( target.TransformPoint( new Vector3( 0, 0, 300 * Time.deltaTime ) + data.targetMoveVec ) + Random.onUnitSphere * data.range );
    }
  }
}
