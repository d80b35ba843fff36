/*
 * Base for weapons attached to a parent unit: on init it tags the object by camp and adds its
 * UnitManager to GameInfo's enemy or friend list, and on destruction it tells the parent.
 */
using UnityEngine;

/// <summary>
/// 地上物用のクラス
/// </summary>
public class ChildWeaponAction : GroundAction {

  protected ParentAction parentAction;
  public ChildWeaponAction() {
  }

  /// <summary>
  /// ユニットを初期化する
  /// [注意] UnitManager.Awakeで、すでにcampを設定してある
  /// </summary>
  public override void InitUnitAction( Camps camp, UnitType unitType, SpecificType specificType ) {
    base.InitUnitAction( camp, unitType, specificType );

    if( camp != MonoSingleton<GameInfo>.inst.camp ) {
      gameObject.tag = "Enemy";
      MonoSingleton<GameInfo>.inst.enemyUnitMangerList.Add( unitManager );
    } else if( camp == MonoSingleton<GameInfo>.inst.camp ) {
      gameObject.tag = "Friend";
      MonoSingleton<GameInfo>.inst.friendUnitMangerList.Add( unitManager );
      targetRect.gameObject.SetActive( false );
    }
  }


  /// <summary>
  /// BeDestroy uses parentAction, so this must be called before then; ParentAction calls it before
  /// it initializes each child.
  /// </summary>
  public void SetParentAction( ParentAction pa ) {
    parentAction = pa;
  }


  /// <summary>
  /// Awakeの中で呼ばれるメソッド
  /// </summary>
  protected override void MyAwake() {
  }

  /// <summary>
  /// グレードに合わせて、プロパティーを調整する
  /// </summary>
  public override void SetGrade( int grade ) {
    base.SetGrade( grade );
  }

  public override void BeDestroy() {
    base.BeDestroy();

    // This removes the weapon from the parent's list, which is why ParentAction.BeDestroy walks
    // that list from its end.
    parentAction.WeaponDestroy( unitManager );
  }

  public override void CannonFire() {
  }

  public override void MissileFire() {
  }
}
