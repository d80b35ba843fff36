using UnityEngine;
using Dravinix;

/// <summary>
/// 地上物用のクラス
/// </summary>
public abstract class GroundAction : UnitActionBase {

  /// <summary>
  /// 地上物のプロパティー
  /// </summary>
  public GroundProperty groundProperty;

  protected GroundAction() {
  }

  /// <summary>
  /// ユニットを初期化する
  /// [注意] UnitManager.Awakeで、すでにcampを設定してある
  /// </summary>
  public override void InitUnitAction( Camps camp, UnitType unitType, SpecificType specificType ) {
    base.InitUnitAction( camp, unitType, specificType );

    groundProperty = new GroundProperty();
  }

  /// <summary>
  /// Awakeの中で呼ばれるメソッド
  /// </summary>
  protected override void MyAwake() {
  }
}
