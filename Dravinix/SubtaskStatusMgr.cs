/*
 * Lazily created singleton that grades a finished career mission. Each CalcSubtask entry sets the
 * mode and mission ID, rebuilds the status list for that pair, stores the fight results and calls
 * CalcSetSubtask. That method marks subtasks complete in list order and stops at the first
 * failure, so the completed count is the star count. Subtasks at or past the previously recorded
 * star count are flagged as new, and the count is recorded. The reward getters sum experience and
 * gold over completed entries, and pay crystal rewards from the first three entries only when
 * those are new.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// 子任务统计管理
/// </summary>
public class SubtaskStatusMgr
{
    //子任务列表
    private List<SubtaskStatus> subtaskStatusList = new List<SubtaskStatus>();
    public List<SubtaskStatus> SubtaskStatusList { get { return subtaskStatusList; } }
    //胜利条件
    private bool victory;
    //击杀敌人数量
    private int killEnemyNum;
    //排名
    private int rank;
    //炮弹命中率
    private float cannonHitRate;
    //当前任务信息
    private CareerTask careerTask;
    //游戏类型
    private GameModes gameMode;
    //任务ID
    private int missionID;

    #region Init

    /// <summary>
    /// Private, so the only instance comes through Inst.
    /// </summary>
    private SubtaskStatusMgr()
    {
    }

    static SubtaskStatusMgr _inst = null;
    public static SubtaskStatusMgr Inst
    {
        get
        {
            if (_inst == null)
            {
                _inst = new SubtaskStatusMgr();
            }
            return _inst;
        }
    }
    #endregion

    #region OUTPUT

    /// <summary>
    /// 计算Duel子任务
    /// </summary>
    /// <param name="duelID">任务ID</param>
    /// <param name="victory">是否胜利</param>
    public void CalcSubtask_Duel(int duelID, bool victory)
    {
        gameMode = GameModes.DUEL;
        missionID = duelID;
        InitSubtaskStatusList();
        // Duel and Boss read kills from FightStatusDataMgr. rank and cannonHitRate keep whatever
        // an earlier call left, because only the Scuffle and CannonOnly entries set them.
        killEnemyNum = MonoSingleton<FightStatusDataMgr>.inst.KillEnemyNum;
        this.victory = victory;
        CalcSetSubtask();
    }

    /// <summary>
    /// 计算Boss战子任务
    /// </summary>
    /// <param name="bossID">boss战ID</param>
    /// <param name="victory">是否胜利</param>
    public void CalSubtask_Boss(int bossID, bool victory)
    {
        gameMode = GameModes.BOSS;
        missionID = bossID;
        InitSubtaskStatusList();
        killEnemyNum = MonoSingleton<FightStatusDataMgr>.inst.KillEnemyNum;
        this.victory = victory;
        CalcSetSubtask();
    }

    /// <summary>
    /// 炮弹模式
    /// </summary>
    /// <param name="missionID"></param>
    /// <param name="cannonHitRate"></param>
    /// <param name="victory"></param>
    public void CalSubtask_CannonOnly(int missionID, float cannonHitRate, bool victory)
    {
        gameMode = GameModes.CANNON_ONLY;
        this.missionID = missionID;
        InitSubtaskStatusList();
        killEnemyNum = MonoSingleton<FightStatusDataMgr>.inst.KillEnemyNum;
        this.victory = victory;
        this.cannonHitRate = cannonHitRate;
        CalcSetSubtask();
    }

    /// <summary>
    /// 混战模式
    /// </summary>
    /// <param name="missionID"></param>
    /// <param name="rank"></param>
    /// <param name="killEnemyNum"></param>
    public void CalSubtask_Scuffle(int missionID, int rank,int killEnemyNum)
    {
        gameMode = GameModes.SCUFFLE;
        this.missionID = missionID;
        InitSubtaskStatusList();
        this.killEnemyNum = killEnemyNum;
        this.rank = rank;
        CalcSetSubtask();
    }

    //初始化子任务状态列表
    private void InitSubtaskStatusList()
    {
        // The order of TaskList sets the star order and decides which entries the crystal getters
        // read.
        CareerTask careerTask = DataMgrSingleton<CareerTaskMgr>.Inst.GetCareerTask(gameMode, missionID);
        subtaskStatusList = new List<SubtaskStatus>();
        foreach (CareerSubtask task in careerTask.TaskList)
        {
            subtaskStatusList.Add(new SubtaskStatus(task));
        }
    }

    //计算所有子任务的完成情况
    private void CalcSetSubtask()
    {
        if (subtaskStatusList == null)
            return;
        var completedNum = 0;
        foreach (var subtaskStatus in subtaskStatusList)
        {
            bool completed = false;
            switch (subtaskStatus.SubTask.TaskType)
            {
                case CareerSubtaskType.Victory:
                    if (victory)
                    {
                        completed = true;
                    }
                    break;
                case CareerSubtaskType.HpLimit:
                    if (MonoBehaviourSingleton<GameInfo>.inst.Player != null)
                    {
                        UnitManager playerUnitMgr = MonoBehaviourSingleton<GameInfo>.inst.Player.GetComponent<UnitManager>();
                        if (playerUnitMgr != null)
                        {
                            float playerHpRate = playerUnitMgr.GetHpRate();
                            // TaskArg is a percentage. For example, a TaskArg of 60 needs
                            // GetHpRate() to be at least 0.6. With no player or no UnitManager,
                            // the subtask fails.
                            if (playerHpRate >= (subtaskStatus.SubTask.TaskArg * 0.01f))
                            {
                                completed = true;
                            }
                        }
                    }
                    break;
                case CareerSubtaskType.KillNum:
                    if (killEnemyNum >= subtaskStatus.SubTask.TaskArg)
                    {
                        completed = true;
                    }
                    break;
                case CareerSubtaskType.TimeLimit:
                    // Passes when the fight's GameTime is at or under TaskArg.
                    if (FightTimeMgr.Inst.GameTime <= subtaskStatus.SubTask.TaskArg)
                    {
                        completed = true;
                    }
                    break;
                case CareerSubtaskType.HitRate://命中率（炮弹关专用）
                    // cannonHitRate is a fraction. For example, 0.75 times 100 gives 75, which
                    // meets a TaskArg of 75.
                    if (cannonHitRate * 100 >= subtaskStatus.SubTask.TaskArg)
                    {
                        completed = true;
                    }
                    break;
                case CareerSubtaskType.Rank:
                    // A lower rank is better. For example, rank 2 passes a TaskArg of 3.
                    if (rank <= subtaskStatus.SubTask.TaskArg)
                    {
                        completed = true;
                    }
                    break;
            }
            // Subtask types not listed above leave completed false, so they end the scan.
            if (completed)
            {
                subtaskStatus.SetCompleted(completed);
                completedNum++;
            }
            else
            {   //前一个未完成，后面的就不用判断了
                // For example, pass, fail, pass gives a completedNum of 1, and the third subtask
                // stays incomplete.
                break;
            }
        }
        //看有几颗新的星
        var recordStarNum = CareerRecordMgr.Inst.GetStarNum(gameMode, missionID);
        // For example, with 1 recorded star and 3 completed now, indexes 1 and 2 are new. With the
        // same count or fewer, nothing is new.
        for (int i = 0; i < subtaskStatusList.Count; i++)
        {
            if (subtaskStatusList[i].Completed)
            {
                if (i >= recordStarNum)
                {   //现在达到的比之前记录的多，则是新达到的星级
                    subtaskStatusList[i].SetIsNew(true);
                }
            }
        }
        // Stores this fight's count, even when it is below the earlier record.
        CareerRecordMgr.Inst.RecordStarNum(gameMode, missionID, completedNum);
    }

    /// <summary>
    /// 获取子任务状态
    /// </summary>
    /// <param name="taskIdx"></param>
    /// <returns></returns>
    public SubtaskStatus GetSubtaskStatus(int taskIdx)
    {
        // Returns null for an index outside the list instead of throwing.
        return subtaskStatusList.Where((item, idx) => idx == taskIdx).FirstOrDefault();
    }

    /// <summary>
    /// 获得经验
    /// </summary>
    /// <returns></returns>
    public int GetRewardExp()
    {
        int exp = 0;
        foreach (var item in subtaskStatusList)
        {
            if (item.Completed)
            {
                // Every completed subtask pays experience, whether or not it is new.
                exp += item.SubTask.RewardExp;
            }
        }
        return exp;
    }

    /// <summary>
    /// 获得金钱
    /// </summary>
    /// <returns></returns>
    public int GetRewardGold()
    {
        int gold = 0;
        foreach (var item in subtaskStatusList)
        {
            if (item.Completed)
            {
                gold += item.SubTask.RewardGold;
            }
        }
        return gold;
    }

    /// <summary>
    /// 获得能源碎片
    /// </summary>
    /// <returns></returns>
    public int GetRewardPowerFragment()
    {
        int powerFragment = 0;
        // Pays only when the first star is newly earned. The crystal getters index the list
        // directly, so a list shorter than index 0, 1 or 2 throws.
        if (subtaskStatusList[0].IsNew)
        {
            powerFragment = subtaskStatusList[0].SubTask.RewardCrystal;
        }
        return powerFragment;
    }

    /// <summary>
    /// 获得能源碎块
    /// </summary>
    /// <returns></returns>
    public int GetRewardPowerShard()
    {
        int powerShard = 0;
        // The second subtask's RewardCrystal, paid only when newly earned.
        if (subtaskStatusList[1].IsNew)
        {
            powerShard = subtaskStatusList[1].SubTask.RewardCrystal;
        }
        return powerShard;
    }

    /// <summary>
    /// 获得能源碎晶
    /// </summary>
    /// <returns></returns>
    public int GetRewardPowerCrystal()
    {
        int powerCrystal = 0;
        // The third subtask's RewardCrystal, paid only when newly earned.
        if (subtaskStatusList[2].IsNew)
        {
            powerCrystal = subtaskStatusList[2].SubTask.RewardCrystal;
        }
        return powerCrystal;
    }

    #endregion
}
