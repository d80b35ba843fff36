/*
 * An aircraft whose hit points and normalSpeed come from VipPlaneData when graded; it never fires,
 * and its own Update moves it only during movies.
 */
using UnityEngine;
using Dravinix;

public class VipPlaneAction : UnitActionBase {

  public VipPlaneAction() {
  }

  public override void BeDestroy() {
    base.BeDestroy();

    Destroy( this.gameObject );
  }

  public override void InitUnitAction( Camps camp, UnitType unitType, SpecificType specificType ) {
    base.InitUnitAction( camp, unitType, specificType );

    // Created here so that SetGrade has a property to fill.
    unitProperty = new UnitProperty();
  }

  public override void SetGrade( int grade ) {
    base.SetGrade( grade );

    VipPlaneData data = new VipPlaneData();

    unitProperty.OriginalHP = data.HP;
    unitProperty.HP = unitProperty.OriginalHP;
    unitProperty.normalSpeed = data.speed;
  }


  /// <summary>
  /// Awakeの中で呼ばれるメソッド
  /// </summary>
  protected override void MyAwake() {
  }

  public override void MissileFire() {
  }

  public override void CannonFire() {
  }

  void Update() {
    if( MissionStateMachine.Inst.isInMovie ) {
      // Moves straight ahead at 200 units/s while a movie plays; outside movies this class does
      // not move it.
      myTransform.Translate( Vector3.forward * 200 * Time.deltaTime, Space.Self );
    }
  }
}
