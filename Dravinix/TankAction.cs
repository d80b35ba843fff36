/*
 * Tank behaviour: InitUnitAction gives the tank a new UnitProperty, and SetGrade then fills in its
 * HP. BeDestroy runs the base teardown before removing the GameObject. Both fire methods do
 * nothing.
 */
using UnityEngine;
using Dravinix;

public class TankAction : UnitActionBase {

  public TankAction() {
  }

  public override void BeDestroy() {
    base.BeDestroy();

    Destroy( this.gameObject );
  }

  public override void InitUnitAction( Camps camp, UnitType unitType, SpecificType specificType ) {
    base.InitUnitAction( camp, unitType, specificType );

    // SetGrade writes into this new object, so InitUnitAction must run before SetGrade.
    unitProperty = new UnitProperty();
  }

  /// <summary>
  /// グレードに合わせて、プロパティーを調整する
  /// </summary>
  public override void SetGrade( int grade ) {
    base.SetGrade( grade );

    // HP comes from BuildingData, the same as buildings.
    BuildingData data = new BuildingData();

    unitProperty.OriginalHP = data.HP;
    // The tank starts at full health, with HP equal to OriginalHP.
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
