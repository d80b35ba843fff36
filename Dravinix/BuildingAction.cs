/*
 * Gives a static building a plain UnitProperty, sets its hit points from BuildingData when graded,
 * and on destruction plays a ground explosion at its position before removing the object; it never
 * fires.
 */
using UnityEngine;
using Dravinix;

public class BuildingAction : UnitActionBase {
  public BuildingAction() {
  }

  public override void BeDestroy() {
    base.BeDestroy();

    //爆炸特效-----------------------------
    ExplosionManager.inst.GroundUnitExplosion( myTransform.position );
    Destroy( gameObject );
  }

  public override void InitUnitAction( Camps camp, UnitType unitType, SpecificType specificType ) {
    base.InitUnitAction( camp, unitType, specificType );

    // InitUnitAction must run before SetGrade, because SetGrade writes into the unitProperty
    // created here.
    unitProperty = new UnitProperty();
  }

  /// <summary>
  /// グレードに合わせて、プロパティーを調整する
  /// </summary>
  public override void SetGrade( int grade ) {
    base.SetGrade( grade );

    BuildingData data = new BuildingData();

    unitProperty.OriginalHP = data.HP;
    unitProperty.HP = unitProperty.OriginalHP;
  }

  /// <summary>
  /// Awakeの中で呼ばれるメソッド
  /// </summary>
  protected override void MyAwake() {
  }

  /// 照準の中心が遠い所にあるため、地対空では発射しない
  public override void MissileFire() {
  }

  /// 照準の中心が遠い所にあるため、地対空では発射しない
  public override void CannonFire() {       
  }
}
