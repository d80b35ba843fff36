/*
 * Holds one AI plane's tuning values and current target, and owns the AIStateMachine whose states
 * read and write these public fields every tick. The constructor loads the plane action, the plane
 * model transforms and the configuration: intelligence parameters, speed, agility, lock range and
 * reaction angle. It then picks an initial state by distance. The state machine is created before
 * the configured values are assigned, so anything its global states read on entry sees the field
 * initializers instead.
 */
using System;
using UnityEngine;

using Dravinix;

[Serializable]
public class AIEntity : IAIPlaneEntity
{
    public AIEntity(AIPlaneAction planeAction)
    {
        aiPlaneAction = planeAction;
        AITrans = planeAction.UnitManager.Keeper.Root;
        Fighter = planeAction.UnitManager.Keeper.Model;
        sm = new AIStateMachine(this);
        // 载入 AI 属性
        AIPlaneAttr aiAttr = CfgDataCollection.GetAIPlaneAttrCfgData().GetAIPlaneAttr(planeAction.AiID);
        // 载入 飞机属性
        Dravinix.PlaneProperty planeProp = planeAction.PlaneProperty;
        // 读取 AI 智能行为参数
        SetIntelligent(planeAction.AiID);
        // 飞机初始速度
        CurrentSpeed = planeProp.NormalSpeed;
        // 载入 飞机敏捷度
        SetAgility(planeProp.RotateSpeed);
        // 载入 锁定目标距离
        float lockR = aiAttr.GetAttrValueOrDefault(Dravinix.ParameterType.missileLockRange);
        // The range is stored squared so it can be compared with squared distances without a
        // square root; for example, the default lock range of 2000 gives 4,000,000.
        sqrLockDistance = Mathf.Pow(lockR, 2);
        // 载入 最大搜寻角度
        canSeeAngle = aiAttr.GetAttrValueOrDefault(Dravinix.ParameterType.reactionAngle);
        // 设置行为切换参数
        AIUtilities.ChangeStateByDistance(this);
    }

    private Transform _targetTrans;
    private UnitManager _targetUnitManager;

    public int intelligent = 0;          // 智商设置
    public float CurrentSpeed { get; set; }      // 飞机由AI决定的速度
    public float searchTime = 3.0f;       // 搜寻目标后行进时间
    public float searchRotateSpeed = 40.0f; // 搜寻目标时的旋转速度
    public float otherRotateSpeed = 30.0f; // 其它状态的旋转速度

    public float canSearchTime = 30.0f;    // 搜索行为间隔时间
    public bool isRobotAI = false;       // 是否为高级 AI
    public float fireProb = 0.7f;         // AI开火概率
    public float aerobaticReactDelay = 1f;  // 执行(每个)特技的延时间隔
    public bool isInAerobatic = false;   // 是否处于特技行为中
    public AIAerobaticType aerobaticCmd = AIAerobaticType.none;    // 特技指令
    public float lastChangeDirectionTime = 0; //上一次变向飞机决策时间
    public float changeDirectionTime = 30.0f;   //飞机变化方向间隔
    public float enterAerobaticProb = 0.2f;   // 随机进入特技行为的概率
    public float startSpeedUpTime = -1;  //开始加速的时间
    public float speedUpVelocity = 1;  //加速时的速度
    public bool currentLeft = true;    // 判断左右转向
    public float lastFireMissileTime = 0; // 上一次发射导弹时间
    public float fireMissileInterval = 10.0f;  // 导弹发射间隔时间
    public float sqrLockDistance = Mathf.Pow(2000, 2);  // 锁定目标距离参数
    public float canSeeAngle = 30.0f;   // 进入视线进行格斗的角度参数
    /// <summary>
    /// The value is squared to match the other squared-distance checks: 1600 squared is 2,560,000.
    /// </summary>
    public readonly float enterCannonDistance = Mathf.Pow(1600, 2);    // 进入格斗的距离参数
    public float lastEnterTime = 0;
    public float lastEnterStateTime = 0;   // 上一次变向飞机决策时间
    public Quaternion lastRunAwayQuaternion = Quaternion.identity;   // 逃跑方向
    public float lastRotateTime = 0;  // 上一次转向时间
    public float flameTraceLastJudgeTime = 0;  // 上一次抛诱饵时间
    public float flameTraceIntevalTime = 20f;   // 判断抛诱饵的时间间隔
    public float flameTraceProb = 0.3f;  // 是否跟踪的概率
    public float lastSearchSpecialBackTime = 0.0f;
    public AIPlaneAction aiPlaneAction { get; private set; }
    public Transform Fighter { get; private set; }
    public Transform AITrans { get; private set; }
    public AIStateMachine sm { get; private set; }
    public float RotateZVelocity { get; set; }
    /// <summary>
    /// The setter refreshes the cached UnitManager only when the target changes to a non-null
    /// transform. Setting null keeps the previously cached UnitManager.
    /// </summary>
    public Transform targetTransform
    {
        get
        {
            return this._targetTrans;
        }
        set
        {
            if (value != this._targetTrans)
            {
                this._targetTrans = value;
                if (this._targetTrans != null)
                {
                    this._targetUnitManager = this._targetTrans.GetComponent<UnitManager>();
                }
            }
        }
    }

    /// <summary>
    /// A read-only view of the same backing field that targetTransform uses.
    /// </summary>
    public Transform AttackTarget
    {
        get
        {
            return this._targetTrans;
        }
    }

    public UnitManager targetUnitManager
    {
        get
        {
            return this._targetUnitManager;
        }
    }

    public void ExecuteMachine()
    {
        if (sm != null)
        {
            sm.machineExcute();
        }
    }

    // 读取智能行为参数
    private void SetIntelligent(int aiId)
    {
        var pAiCfg = CfgDataCollection.GetAIActionParaCfgData(true);
        AIActionPara aaPara = pAiCfg.GetAIActionPara(aiId);
        // Ordinary NPC IDs get only the table values; every other ID also takes the advanced
        // flags.
        if (PropertyCfg.IsOrdinaryNpcPlane(aiId))
        {
            setIntelligentOrdinary(aaPara);
        }
        else
        {
            setIntelligentAdvanced(aaPara);
        }
    }

    // 读取行为参数
    private void setIntelligentOrdinary(AIActionPara aaPara)
    {
        intelligent = aaPara.ActionLev;
        searchTime = aaPara.SearchDuration;
        // Picks one SearchInterval entry at random; the integer Random.Range excludes its upper
        // bound, so the index stays within the array.
        canSearchTime = aaPara.SearchInterval[UnityEngine.Random.Range(0, aaPara.SearchInterval.Length)];
        fireProb = aaPara.FireProb;
        aerobaticReactDelay = aaPara.ReactDelay;
        enterAerobaticProb = aaPara.EnterSpecialProb;
    }

    // 读取高级参数
    private void setIntelligentAdvanced(AIActionPara aaPara)
    {
        // Advanced planes take the ordinary values first, then are flagged as robot AI and get a
        // missile interval of 3 instead of the default 10.
        setIntelligentOrdinary(aaPara);
        this.isRobotAI = true;
        this.fireMissileInterval = 3;
    }

    // 读取敏捷度
    private void SetAgility(float rotateSpeed)
    {
        searchRotateSpeed = rotateSpeed;
        // Other states turn 10 slower than search; for example, a rotate speed of 40 gives 40 and
        // 30, matching the field defaults.
        otherRotateSpeed = rotateSpeed - 10;
    }

    public void DrawDebugGUI()
    {

    }

    public void DrawDebugGizmos()
    {
    }
}
