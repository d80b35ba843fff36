/*
 * Singleton camera state with empty handlers. CamStateMachine compares its current state against
 * this instance to report the void-missile view.
 */
using UnityEngine;

public class CamVoidMissielState : CamState
{
  public static CamVoidMissielState GetInstacne()
  {
    if (_instance == null)
    {
      _instance = new CamVoidMissielState();
    }
    return _instance;
  }
  public override void Enter()
  {
  }

  public override void Execute()
  {
  }

  public override void Exit()
  {
  }
  // 静态唯一实例
  private static CamVoidMissielState _instance;
  private Camera tempCamera;
  private Camera mainCamera;
  private MissileInfo missileInfo;
  private Transform plane;
}
