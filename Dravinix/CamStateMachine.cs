/*
 * Singleton holding at most one active camera state. It runs that state's Execute in LateUpdate
 * unless paused, and swaps states through ChangeState. A null current state counts as the normal
 * view.
 */
using UnityEngine;

public class CamStateMachine : MonoSingleton<CamStateMachine>
{
	//状态机当前状态
	private CamState currentState = null;
  //暂停
  public bool isPause;

  private void Start()
  {

  }
  void LateUpdate()
  {
    if (isPause)
    {
      return;
    }
    if (currentState != null && currentState.isInState)
      currentState.Execute();

  }
  /// <summary>
  /// 切换状态的方法
  /// </summary>
  /// <param name="state"></param>
  public void ChangeState(CamState state)
  {
    //退出旧的状态

    if (currentState != null)
    {
      // The flag is cleared before Exit so LateUpdate stops executing the old state. Passing null
      // still exits it but leaves currentState pointing at it.
      currentState.isInState = false;
      currentState.Exit();

    }

    //切换状态到新的状态
    if (state != null)
    {
      currentState = state;
      currentState.isInState = true;
      currentState.machine = this;
      currentState.Enter();
    }

  }
	public override void Release()
	{

	}

  public void ToNormalState()
  {
    if (currentState != null)
    {
      currentState.isInState = false;
    }
    currentState = null;
    CameraManager.inst.UnShowTempCamera();
  }

  public bool IsInNormalState()
  {
    if (currentState == null)
    {
      return true;
    }
    return false;
  }
  public bool IsInVoidMissileState()
  {
    return currentState == CamVoidMissielState.GetInstacne();
  }
}
