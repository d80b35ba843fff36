/// <summary>
/// Team command codes valued 0 to 8, so UPDATE_GROUP is the default and QUIT is 8.
/// </summary>
public enum TEAM_CMD           // 协议命令
{
    UPDATE_GROUP = 0,           // 侦听目标团体建立人
    UPDATE_PROFILE,
    DELETE_MSG,
    BATTLE,
    PROCESS_ERROR,
    PROCESS_INFO,
    FORBIDDEN_TEXT,
    JOIN,
    QUIT
}
