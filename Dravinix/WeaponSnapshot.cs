/// <summary>
/// 武器配载快照，用于序列化
/// </summary>
public class WeaponSnapshot {
    //炮弹ID
    public string cannon;
    //导弹ID
    public string missile;
}
