/*
 * Holds one career subtask with two flags, completed and isNew. SubtaskStatusMgr sets them after a
 * fight and reads them for stars and rewards.
 */
using UnityEngine;

/// <summary>
/// 子任务状态
/// </summary>
public class SubtaskStatus
{
    //子任务信息
    private CareerSubtask subTask;
    public CareerSubtask SubTask { get { return subTask; } }
    //是否完成
    bool completed;
    public bool Completed { get { return completed; } }
    //是否是新获得的星级
    bool isNew;
    public bool IsNew { get { return isNew; } }

    #region Init

    public SubtaskStatus(CareerSubtask subTask)
    {
        this.subTask = subTask;
        // isNew keeps its default of false. Only SetIsNew changes it.
        completed = false;
    }

    #endregion

    #region OUTPUT

    //记录完成状态
    public void SetCompleted(bool value)
    {
        completed = value;
    }

    //记录是否是新达到的状态
    public void SetIsNew(bool value)
    {
        this.isNew = value;
    }

    #endregion
}
