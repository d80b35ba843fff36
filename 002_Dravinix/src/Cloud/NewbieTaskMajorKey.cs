namespace Cloud
{
    /// <summary>
    /// Target types of the newbie carnival's major tasks (the "tt" of the task table) whose progress
    /// the client reads itself; the server counts the other types.
    /// </summary>
    public enum NewbieTaskMajorKey
    {
        TargetTypeLevelUp = 1,
        TargetTypeLadderWin = 2,
        TargetTypeFlightTime = 3,
    }
}
