/// <summary>
/// Owner is 1 and the rest follow up to Expired at 7, so 0 names no member.
/// </summary>
public enum PlaneState
{
    Owner = 1, // 拥有
    Unlocked, // 未解锁
    BuyEarly, // 提前解锁
    Locked, // 未解锁
    PushBuy, // 推送购买
    TestFly, // 试飞
    Expired  // 飞机过期，仅试飞飞机需要处理
}
