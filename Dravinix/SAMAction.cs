/*
 * Controls a stand-alone missile ground unit: InitUnitAction sets up a non-cannon ground property
 * and finds its missile and launcher child transforms, and SetGrade loads SamData into hit points,
 * timing and missile settings. Missiles fire from the missile child toward the target. On
 * destruction it plays a ground explosion before removing the object.
 */
using UnityEngine;

/// <summary>
/// Sam（誘導弾を発射する移動地上物）用の制御クラス
/// </summary>
public class SamAction : GroundAction {
  Transform leftMissile;
  Transform missileFirer;

  public SamAction() {
  }

  protected override void MyAwake() {
  }

  public override void InitUnitAction( Camps camp, UnitType unitType, SpecificType specificType ) {
    base.InitUnitAction( camp, unitType, specificType );

    // Replaces the GroundProperty that GroundAction created, with unitProperty pointing at the
    // same instance.
    groundProperty = new GroundProperty();
    groundProperty.isCannon = false;
    unitProperty = groundProperty;

    // Transform.Find with a plain name searches only direct children, and Update needs both
    // children to exist whenever a target is set.
    leftMissile = transform.Find("missile");
    missileFirer = transform.Find("missileFirer");
  }

  public override void CannonFire() {
    CannonFire_Base( cannonProperty, myTransform, myTransform );
  }

  public override void MissileFire() {
    if( target ) {
      MissileFire_Base( missileProperty, myTransform, target, leftMissile, camp, -1 );
    }
  }

  public override void SetGrade( int grade ) {
    SamData data = new SamData();

    groundProperty.OriginalHP = data.HP;
    groundProperty.HP = groundProperty.OriginalHP;
    groundProperty.beforeAttackTime = data.beforeAttackTime;
    groundProperty.attackInterval = data.attackInteval;

    cannonProperty = new CannonProperty();

    missileProperty = new MissileProperty();
    missileProperty.damage = data.missileDamage;
    missileProperty.colliderSize = 30;
    missileProperty.liveTime = 8;
    missileProperty.lockDistance = data.attackDistance;
    missileProperty.speed = 700;
    missileProperty.maxRotateAngle = data.missileMaxRotateAngle;
    missileProperty.limitRotateAngle1 = data.limitRotateAngle;
  }

  public override void BeDestroy() {
    base.BeDestroy();

    //爆炸特效-----------------------------
    ExplosionManager.inst.GroundUnitExplosion( myTransform.position );
    Destroy( this.gameObject );
  }

  void OnDestroy() {
  }

  void Update() {
    if( target ) {
      leftMissile.LookAt( target );
      missileFirer.LookAt( target );
    }
  }
}
