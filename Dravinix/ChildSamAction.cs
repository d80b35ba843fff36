/*
 * Controls a missile launcher mounted on a parent unit: InitUnitAction sets up a non-cannon ground
 * property, SetGrade loads SamData into hit points, attack timing and missile settings, and
 * MissileFire launches from missilePos, which Update keeps pointed at the target.
 */
using UnityEngine;

/// <summary>
/// Sam（誘導弾を発射する移動地上物）用の制御クラス
/// </summary>
public class ChildSamAction : ChildWeaponAction {
  public Transform missilePos;

  public ChildSamAction() {
  }

  public override void InitUnitAction( Camps camp, UnitType unitType, SpecificType specificType ) {
    base.InitUnitAction( camp, unitType, specificType );

    // Replaces the GroundProperty that GroundAction created, so SetGrade fills this new instance,
    // which unitProperty also points to.
    groundProperty = new GroundProperty();
    groundProperty.isCannon = false;
    unitProperty = groundProperty;
  }

  /// <summary>
  /// Awakeの中で呼ばれるメソッド
  /// </summary>
  protected override void MyAwake() {
  }

  public override void SetGrade( int grade ) {
    base.SetGrade( grade );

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
    missileProperty.limitRotateAngle1 = 20f;
  }

  public override void BeDestroy() {
    base.BeDestroy();

    Destroy( this.gameObject );
  }

  public override void CannonFire() {
  }

  public override void MissileFire() {
    // Nothing is fired while no target is set.
    if( target ) {
      MissileFire_Base( missileProperty, myTransform, target, missilePos, camp, -1 );
    }
  }

  void Update() {
    if( target ) {
      missilePos.LookAt( target );
    }
  }
}
