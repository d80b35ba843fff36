/// <summary>
/// One goal of a career mission and the number that it is measured against.
/// </summary>
public class CareerSubtask
{
    public CareerSubtask(CareerSubtaskType taskType, int taskArg)
    {
        TaskType = taskType;
        TaskArg = taskArg;
    }

    public CareerSubtaskType TaskType { get; private set; }
    public int TaskArg { get; private set; }

    /// <summary>
    /// What completing the subtask for the first time earns.
    /// </summary>
    public int RewardExp;
    public int RewardGold;
    public int RewardCrystal;
}
