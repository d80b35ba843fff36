namespace VelviVo
{
    /// <summary>
    /// Page names passed to PageMgr by their ToString().
    /// </summary>
    public enum Page
    {
        Task_AchievePage,
        PopPage_ShowReward,
    }
}
