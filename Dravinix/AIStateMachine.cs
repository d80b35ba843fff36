/*
 * Runs one AIEntity's behaviour. Each tick it walks an ordered list of global states; the first
 * whose AIExcute returns true takes the whole tick, and otherwise the current state runs. Movement
 * states are created on first use and cached one per type, so re-entering a type reuses its
 * instance and fields. Search and cannon states are cached too, but each missile entry builds a
 * new instance. ChangeMoveToState may swap the requested movement type for its configured mirror
 * before entering it.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Dravinix;

public class AIStateMachine
{
    private State currentState;

    private AIEntity ownerEntity;

    /// <summary>
    /// 无目标时的搜索状态
    /// </summary>
    private SearchTargetState searchTargetState;

    /// <summary>
    /// 炮击状态
    /// </summary>
    private CannonFireState fireCannonState;

    /// <summary>
    /// 导弹状态
    /// </summary>
    private MissileFireState fireMissileState;

    private List<State> globalStateList = new List<State>();

    /// <summary>
    /// Holds at most one movement state instance per type.
    /// </summary>
    private Dictionary<AIMoveStateType, AIMoveStateBeta> moveStateDic = new Dictionary<AIMoveStateType, AIMoveStateBeta>(new AIMoveStateTypeComparer());

    public AIStateMachine(AIEntity ownerEntity)
    {
        this.ownerEntity = ownerEntity;
        moveStateDic.Clear();
        InitGlobalState();
    }

    public void ChangeMoveToState(AIMoveStateType moveStateType)
    {
        // The type actually entered can differ from the requested one; see ModifyStateType.
        AIMoveStateType openStateType = ModifyStateType(moveStateType);
        AIMoveStateBeta state = GetOrCreateMoveState(openStateType);
        ChangeState(state);
    }

    private AIMoveStateBeta GetOrCreateMoveState(AIMoveStateType moveStateType)
    {
        AIMoveStateBeta state = null;
        if (!moveStateDic.TryGetValue(moveStateType, out state))
        {
            state = CreateMoveState(moveStateType);
            // The instance is cached under the requested type even when CreateMoveState fell back
            // to a different type.
            moveStateDic[moveStateType] = state;
        }
        return state;
    }

    private AIMoveStateBeta CreateMoveState(AIMoveStateType moveStateType)
    {
        AIMoveStateBeta state = null;
        switch (moveStateType)
        {
            case AIMoveStateType.far_top:
            case AIMoveStateType.far_topLeft:
            case AIMoveStateType.far_topRight:
            case AIMoveStateType.far_down:
            case AIMoveStateType.far_downLeft:
            case AIMoveStateType.far_downRight:
            case AIMoveStateType.far_leftHoriz:
            case AIMoveStateType.far_leftHorizIn:
            case AIMoveStateType.far_leftHorizOut:
            case AIMoveStateType.far_rightHoriz:
            case AIMoveStateType.far_rightHorizIn:
            case AIMoveStateType.far_rightHorizOut:
                {
                    state = new AIMs_far();
                }
                break;
            case AIMoveStateType.mid_leftHoriz:
            case AIMoveStateType.mid_leftHorizIn:
            case AIMoveStateType.mid_leftHorizOut:
            case AIMoveStateType.mid_leftTop:
            case AIMoveStateType.mid_leftTopIn:
            case AIMoveStateType.mid_leftTopOut:
            case AIMoveStateType.mid_leftDown:
            case AIMoveStateType.mid_leftDownIn:
            case AIMoveStateType.mid_leftDownOut:
            case AIMoveStateType.mid_rightHoriz:
            case AIMoveStateType.mid_rightHorizIn:
            case AIMoveStateType.mid_rightHorizOut:
            case AIMoveStateType.mid_rightTop:
            case AIMoveStateType.mid_rightTopIn:
            case AIMoveStateType.mid_rightTopOut:
            case AIMoveStateType.mid_rightDown:
            case AIMoveStateType.mid_rightDownIn:
            case AIMoveStateType.mid_rightDownOut:
            case AIMoveStateType.mid_top:
            case AIMoveStateType.mid_topIn:
            case AIMoveStateType.mid_topOut:
            case AIMoveStateType.mid_down:
            case AIMoveStateType.mid_downIn:
            case AIMoveStateType.mid_downOut:
                {
                    state = new AIMs_mid();
                }
                break;
            case AIMoveStateType.near_leftCircle:
                {
                    state = new AIMs_near_leftCircle();
                }
                break;
            case AIMoveStateType.near_leftSpiral:
                {
                    state = new AIMs_near_leftSpiral();
                }
                break;
            case AIMoveStateType.near_leftFlee:
                {
                    state = new AIMs_near_leftFlee();
                }
                break;
            case AIMoveStateType.near_rightCircle:
                {
                    state = new AIMs_near_rightCircle();
                }
                break;
            case AIMoveStateType.near_rightSpiral:
                {
                    state = new AIMs_near_rightSpiral();
                }
                break;
            case AIMoveStateType.near_rightFlee:
                {
                    state = new AIMs_near_rightFlee();
                }
                break;
            case AIMoveStateType.etc_leftCross:
                {
                    state = new AIMs_etc_leftCross();
                }
                break;
            case AIMoveStateType.etc_rightCross:
                {
                    state = new AIMs_etc_rightCross();
                }
                break;
            default:
                UnityEngine.Debug.LogError("invalid state: " + moveStateType);
                // Unknown types log an error and get a generic state configured as
                // far_leftHorizIn, so callers still receive a usable state.
                moveStateType = AIMoveStateType.far_leftHorizIn;
                state = new AIMoveStateGen();
                break;
        }
        // Loads the configuration once per instance, since instances are cached and reused.
        state.InitMoveState(moveStateType);
        return state;
    }

    /// <summary>
    /// 调整状态类型
    /// </summary>
    private AIMoveStateType ModifyStateType(AIMoveStateType originStateType)
    {
        AIMoveStateType openStateType = originStateType;
        Transform target = ownerEntity.targetTransform;
        if (target == null)
            return openStateType;
        AIMoveStateParam param = CfgDataCollection.GetAIMoveStateParamCfgData().GetParam(originStateType);
        // Only types whose configuration keeps the trend and names a mirror type can be swapped.
        if (param == null || !param.keepTrend)
            return openStateType;
        if (param.symStateType == AIMoveStateType.none)
            return openStateType;
        int lr = 0;
        Vector3 vAI = ownerEntity.AITrans.forward;
        Vector3 vTarget = target.right;
        // lr is 2 when the plane's forward has a component along the target's right vector, and 1
        // otherwise, including exactly perpendicular.
        if (Vector3.Dot(vAI, vTarget) > 0)
            lr = 2;
        else
            lr = 1;
        float fProb = CfgDataCollection.GetAIMoveStateParamCfgData().GetAiKeepDirProb(ownerEntity.intelligent);
        int dirFlag = param.dirFlag;
        // oriStateType is whichever of the pair has a dirFlag matching the current side. For
        // example, with dirFlag 1 and lr 2 it is the mirror, so with a keep probability of 0.7 the
        // mirror is entered about 70% of the time.
        AIMoveStateType oriStateType = (dirFlag == lr ? param.msType : param.symStateType);
        AIMoveStateType symStateType = (dirFlag == lr ? param.symStateType : param.msType);
        openStateType = (UnityEngine.Random.Range(0.0f, 1.0f) < fProb ? oriStateType : symStateType);
        return openStateType;
    }

    public void EnterSearchTargetState()
    {
        if (this.searchTargetState == null)
        {
            this.searchTargetState = new SearchTargetState();
        }
        this.ChangeState(this.searchTargetState);
    }

    public void EnterFireCannonState()
    {
        if (this.fireCannonState == null)
        {
            this.fireCannonState = new CannonFireState();
        }
        this.ChangeState(this.fireCannonState);
    }

    public void EnterFireMissileState()
    {
        // Unlike search and cannon, every missile entry builds a new state, so it starts with
        // fresh fields.
        this.fireMissileState = new MissileFireState();
        this.ChangeState(this.fireMissileState);
    }

    public void ChangeState(State state)
    {
        if (currentState != null)
        {
            currentState.AIExit(ownerEntity);
        }
        this.SetCurrentState(state);
        // The new state's AIEnter runs after the old state's AIExit, so any entity field written
        // on exit can be overwritten on entry.
        currentState.AIEnter(ownerEntity);
    }

    public void machineExcute()
    {
        if (globalStateList.Count != 0)
        {
            foreach (var gstate in globalStateList)
            {
                if (gstate == null)
                {
                    continue;
                }
                if (gstate.AIExcute(ownerEntity))
                {
                    // When TargetNullState claims the tick, the machine also switches to search;
                    // other global states only block the current state for this tick.
                    if (gstate is TargetNullState)
                    {
                        this.EnterSearchTargetState();
                    }
                    return;
                }
            }
        }
        // Nothing runs here until some caller has made a first ChangeState.
        if (currentState != null)
        {
            currentState.AIExcute(ownerEntity);
        }
    }

    /// <summary>
    /// List order sets priority, because machineExcute stops at the first global state that returns
    /// true.
    /// </summary>
    private void InitGlobalState()
    {
        // 影片说明状态
        this.globalStateList.Add(new InMovieState());
        // 避障状态
        this.globalStateList.Add(new AvoidObstacleState());
        // 高度调整状态
        this.globalStateList.Add(new AvoidTerrianByHeightState());
        // 战斗防止出界
        this.globalStateList.Add(new AvoidOutRangeState());
        // 无目标状态
        this.globalStateList.Add(new TargetNullState());
        // 上版战斗
        this.globalStateList.Add(new AIAerobaticState());
        // 烟雾拖尾
        if (PropertyCfg.NeedFlameTraceStateNpc(this.ownerEntity.aiPlaneAction.AiID))
        {
            this.globalStateList.Add(new FireDecoyState());
        }
        // 加减速行为
        this.globalStateList.Add(new AdjustSpeedState());

        // Each global state gets AIEnter once, here at construction; this class never calls their
        // AIExit.
        EnterAllGlobalState();
    }

    /// <summary>
    /// Sets the state without calling AIExit or AIEnter; ChangeState is the path that runs both.
    /// </summary>
    public void SetCurrentState(State state)
    {
        this.currentState = state;
    }

    public State getCurrentState()
    {
        return currentState;
    }

    public void EnterAllGlobalState()
    {
        for (int i = 0; i < globalStateList.Count; i++)
        {
            globalStateList[i].AIEnter(ownerEntity);
        }
    }
}
