namespace Cloud
{
    /// <summary>
    /// Target types of the newcomer event's major tasks (the "tt" column of the newbie carnival
    /// table) whose progress the client reads from the profile itself; other types come from the
    /// server's cached amounts.
    /// </summary>
    public enum NewbieTaskMajorKey
    {
        TargetTypeLevelUp = 1,
        TargetTypeLadderWin = 2,
        TargetTypeFlightTime = 3,
    }
}
