namespace VelviVo
{
    /// <summary>
    /// Page ids that PageHepler.RedircetToPage switches to; tasks and configs give them as numbers
    /// (1001 main page, 1012 first shop tab ...). The shop tabs (Hypermarket_Gold to
    /// Hypermarket_Give) and RefitPlane, RefitWing, Equipment are consecutive, in tab order.
    /// </summary>
    public enum PageSwitchID
    {
        PageSwitchID_HideAllPop = 1000,
        PageSwitchID_MainPage = 1001,
        PageSwitchID_DailySign = 1002,
        PageSwitchID_LuckyChest = 1003,
        PageSwitchID_KeyPage = 1004,
        PageSwitchID_SelectPlane = 1005,
        PageSwitchID_VS = 1008,
        PageSwitchID_ActiveRoom = 1009,
        PageSwitchID_QuickGameMode = 1010,
        PageSwitchID_Weapon = 1011,
        PageSwitchID_Hypermarket_Gold = 1012,
        PageSwitchID_Hypermarket_Diamond = 1013,
        PageSwitchID_Hypermarket_GoldPackage = 1014,
        PageSwitchID_Hypermarket_DiamondPackage = 1015,
        PageSwitchID_Hypermarket_PlanePackage = 1016,
        PageSwitchID_Hypermarket_CoatPackage = 1017,
        PageSwitchID_Hypermarket_Gift = 1018,
        PageSwitchID_Hypermarket_Give = 1019,
        PageSwitchID_Repository = 1020,
        PageSwitchID_RefitPlane = 1022,
        PageSwitchID_RefitWing = 1023,
        PageSwitchID_Equipment = 1024,
        PageSwitchID_Chat = 1025,
        PageSwitchID_Chat2 = 1026,
        PageSwitchID_Chat3 = 1027,
        PageSwitchID_TaskPage = 1028,
        PageSwitchID_FriendPage = 1029,
        PageSwitchID_SeasonAirport = 1030,
    }
}
