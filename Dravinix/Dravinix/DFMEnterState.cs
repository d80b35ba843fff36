using UnityEngine;

namespace Dravinix
{
	public class DFMEnterState : DFMState {
	    private static DFMEnterState _instance;
	    private Transform myTransform;
	    private Transform target;
		private Vector3 preTargetPos;
	    private float beginTime;
	    private float needTime;

	    public static DFMEnterState GetInstacne()
	    {
	        if (_instance == null)
	        {
	            _instance = new DFMEnterState();
	        }
	        return _instance;
	    }

#if HOTFIX_ENABLE
        [XLua.Hotfix]
#endif
        public override void Enter()
	    {
	        myTransform = machine.transform;
			target = machine.playerPlaneAction.LockedTarget;
	        DFMStateMachine.dfmStateEnum = global::DfmStateEnum.Entering;
	        beginTime = Time.time;
	        if (target && myTransform)
	        {
	            MonoSingleton<CamStateMachine>.Inst.ChangeCamState(CamDfmEnterState.GetInstacne());
                UnitsAudioHelper.PlayClip("EnterDfm", myTransform);

				preTargetPos = target.position;
	        }
	        else
	        {
	            machine.ChangeState(DFMExitState.GetInstacne());
	        }
	    }

#if HOTFIX_ENABLE
        [XLua.Hotfix]
#endif
        public override void Execute()
	    {
	        target = machine.playerPlaneAction.LockedTarget;
	        if (Time.time - beginTime > needTime)
	        {
	            machine.ChangeState(DFMFollowState.GetInstacne());
	            return;
	        }
	        if (!target)
	        {
	            machine.ChangeState(DFMExitState.GetInstacne());
	            return;
	        }
	        //计算出炮弹飞行时间
	        float lenth = Vector3.Distance(target.position, myTransform.position);
	        float t = lenth / CfgDataCollection.GetPlaneCommonAttrCfgData(true).CannonSpeed;

			//计算目标前进量
			Vector3 targetVelocity = (target.position - preTargetPos) / Time.deltaTime;
			//计算目标最终位置
			Vector3 targetEndPos = target.position + targetVelocity * t;

	        Quaternion targetRotation = Quaternion.LookRotation(targetEndPos - myTransform.position, target.up);
			preTargetPos = target.position;

	        myTransform.rotation = Quaternion.RotateTowards(myTransform.rotation, targetRotation, 30 * Time.deltaTime);
		}

#if HOTFIX_ENABLE
        [XLua.Hotfix]
#endif
        public override void Exit()
	    {
		    
	    }
	}
}
