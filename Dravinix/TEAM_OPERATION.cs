/// <summary>
/// CREATE is 0 and KICK is 8; JOIN here is 2, not TEAM_CMD.JOIN's 7.
/// </summary>
public enum TEAM_OPERATION     // 具体操作
{
    CREATE = 0,       // 创建
    EDIT,          // 编辑
    JOIN,          // 加入
    REFUSE,        // 拒绝
    AGREE,         // 接受
    DEMOTION,      // 降级
    PEMOTION,      // 升级
    LEFT,          // 离开
    KICK          // 踢除
}
