/*
 * Controls a unit made of a body plus the weapon children listed in childUnitManagerList.
 * InitUnitAction tags the body by camp, links each child's gun or SAM action to this parent,
 * initializes it, and gives it a ground MissileTargetManager. SetGrade then grades each child and
 * starts its GrAIStateMachine. BeDestroy destroys every remaining child, and each child removes
 * itself from the list through WeaponDestroy.
 */
using System.Collections.Generic;
using UnityEngine;
using Dravinix;

public class ParentAction : UnitActionBase {

  /// <summary>
  /// 子オブジェクトのUnitManager
  /// UnitManagerが生成されたタイミングで、
  /// Player, ServerObjectStatusManager, NetworkViewオブジェクトが子オブジェクトから親オブジェクトに移るため
  /// 初期化処理が不要
  /// </summary>
  public List<UnitManager> childUnitManagerList;

  public ParentAction() {
  }

  public override void InitUnitAction( Camps camp, UnitType unitType, SpecificType specificType ) {
    base.InitUnitAction( camp, unitType, specificType );

    unitProperty = new UnitProperty();

    if( camp != MonoSingleton<GameInfo>.inst.camp ) {
      gameObject.tag = "Enemy";
    } else if( camp == MonoSingleton<GameInfo>.inst.camp ) {
      gameObject.tag = "Friend";
    }

    for( int i = 0; i < childUnitManagerList.Count; i++ ) {

      //Typeによって、Actionを変える
      if( childUnitManagerList[i].GetComponent<ChildGunAction>() != null ) {
        childUnitManagerList[i].unitAction = childUnitManagerList[i].GetComponent<ChildGunAction>();
      } else if( childUnitManagerList[i].GetComponent<ChildSamAction>() != null ) {
        childUnitManagerList[i].unitAction = childUnitManagerList[i].GetComponent<ChildSamAction>();
      }

      childUnitManagerList[i].unitAction.isTarget = false;
      ((ChildWeaponAction)childUnitManagerList[i].unitAction).SetParentAction( this );
      childUnitManagerList[i].unitAction.InitUnitAction( camp, unitType, specificType );
      childUnitManagerList[i].targetManager = childUnitManagerList[i].gameObject.AddComponent<MissileTargetManager>();
      childUnitManagerList[i].targetManager.targetType = TargetType.GROUND;
    }
  }

  public void WeaponDestroy( UnitManager um ) {
    // Unknown or already removed managers are ignored, so repeated calls have no effect.
    if( childUnitManagerList.Contains( um ) ) {
      childUnitManagerList.Remove( um );
    }
  }

  public override void ApplyDamage( string damageName, float damage, bool isLocal = true ) {
    base.ApplyDamage( damageName, damage );
  }

  /// <summary>
  /// Awakeの中で呼ばれるメソッド
  /// </summary>
  protected override void MyAwake() {
  }

  public override void BeDestroy() {
    base.BeDestroy();

    // Each child's BeDestroy calls WeaponDestroy, which removes it from this list, so walking from
    // the last index keeps the remaining indexes valid.
    for( int i = childUnitManagerList.Count - 1; i >= 0; i-- ) {
      childUnitManagerList[i].unitAction.BeDestroy();
    }
  }

  void EndSink() {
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
    base.SetGrade( grade );

    for( int i = 0; i < childUnitManagerList.Count; i++ ) {
      childUnitManagerList[i].unitAction.SetGrade( grade );

      // Each child must carry a GrAIStateMachine; it is started and graded after the child's own
      // SetGrade.
      GrAIStateMachine grMachine = childUnitManagerList[i].GetComponent<GrAIStateMachine>();
      grMachine.StartOfGrAIStateMachine();
      grMachine.SetGrade( grade );
    }

    BuildingData data = new BuildingData();
    unitProperty.OriginalHP = data.HP;
    unitProperty.HP = unitProperty.OriginalHP;
  }

  void Update() {
    if( Input.GetKeyDown( "d" ) ) {
      BeDestroy();
    }
  }
}
