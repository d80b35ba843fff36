/*
 * A jamming aircraft that broadcasts EnableLocker false when initialized and true when destroyed,
 * has a fixed 50 hit points, and flies on its own each frame.
 */
using UnityEngine;
using Dravinix;

public class JammerPlaneAction : UnitActionBase {

  public JammerPlaneAction() {
  }

  public override void BeDestroy() {
    Messenger<bool>.Broadcast( "EnableLocker", true );

    base.BeDestroy();

    Destroy( this.gameObject );
  }

  public override void InitUnitAction( Camps camp, UnitType unitType, SpecificType specificType ) {
    base.InitUnitAction( camp, unitType, specificType );

    unitProperty = new UnitProperty();

    Messenger<bool>.Broadcast( "EnableLocker", false );
  }

  public override void SetGrade( int grade ) {
    base.SetGrade( grade );

    unitProperty.OriginalHP = 50f;
    unitProperty.HP = unitProperty.OriginalHP;
    unitProperty.normalSpeed = 100f;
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
    // During a movie it flies straight ahead at a fixed 200 units/s, ignoring normalSpeed.
    if( MissionStateMachine.Inst.isInMovie ) {
      myTransform.Translate( Vector3.forward * 200 * Time.deltaTime, Space.Self );
    } else {
      myTransform.Translate( Vector3.forward * unitProperty.normalSpeed * Time.deltaTime, Space.Self );
      // Outside movies it moves at 100 units/s while turning 10°/s, which traces a circle of about
      // 100 / 0.1745 ≈ 573 units radius, one lap every 36 s.
      myTransform.Rotate( Vector3.up * 10 * Time.deltaTime, Space.Self );
    }
  }
}
