using UnityEngine;

/// <summary>
/// Static per-plane record built by PlaneEtcInfoMgr from one XML element; the private tag drives
/// the three push/display flags below.
/// </summary>
public class PlaneEtcInfo
{
    /// <summary>
    /// 飞机名字
    /// </summary>
    public string Name;
    /// <summary>
    /// 飞机-个人记录中的类型ID
    /// </summary>
    public int Id;
    /// <summary>
    /// 飞机等级
    /// </summary>
    public PlaneCategory Category;
    /// <summary>
    /// 购买花费
    /// </summary>
    public Cost Cost;
    /// <summary>
    /// 解锁类型
    /// </summary>
    public PlaneUnlockType UnlockType;
    /// <summary>
    /// 解锁参数
    /// </summary>
    public object UnlockArg;
    /// <summary>
    /// 提前购买花费
    /// </summary>
    public int AdvPayDiamond;
    /// <summary>
    /// 显示放大系数
    /// </summary>
    public float Scale;
    /// <summary>
    /// 限定天数 (当UnlockType为Activity=7时才用)
    /// </summary>
    public int Duration;
    /// <summary>
    /// 模型放大系数
    /// </summary>
    public float ModelScale;
    /// <summary>
    /// 机舱模型格子位置偏移
    /// </summary>
    public Vector3 Pos;
    /// <summary>
    /// 科技树中权值水平初值 新加星级会发生偏移 兼容射击游戏(0) 飞行游戏有常规飞机解锁(1) 赛星徽章解锁(2) 新手飞机(3)
    /// </summary>
    public TechnologPriceSys TechPriceSys;
    /// <summary>
    /// 活动飞机购买花费金币数 UnlockType为Activity=7时才用，非钻石花费
    /// </summary>
    public int ActivityCost;
    /// <summary>
    /// Raw tag from config. Tag 2 blocks push, tag 1 blocks hangar pre-display, tag 3 does both and
    /// also marks a store-push plane; any other value allows everything.
    /// </summary>
    int tag;

    public PlaneEtcInfo()
    {
    }


    public void SetTag(int tag)
    {
        this.tag = tag;
    }
    /// <summary>
    /// 是否允许被急速推送
    /// </summary>
    public bool CanBePush
    {
        get
        {
            // Tags 2 and 3 opt out; every other value, including 0 and unknown ones, allows push.
            if (this.tag == 2 || this.tag == 3)
                return false;
            else
                return true;
        }
    }
    /// <summary>
    /// 是否允许在机库中展示，但是需要解锁之后才能购买，现在只有新加坡的IRAF，新马的WZ
    /// </summary>
    public bool CanDisplayInHangarBeforeOwn
    {
        get
        {
            // Tags 1 and 3 hide the plane until owned; 3 shares this with IsStorePushPlane.
            if (this.tag == 1 || this.tag == 3)
                return false;
            else
                return true;
        }
    }
    /// <summary>
    /// 是否是店内推送的飞机
    /// </summary>
    public bool IsStorePushPlane
    {
        get
        {
            if (this.tag == 3)
                return true;
            else
                return false;
        }
    }

    public override string ToString()
    {
        return string.Format("[PlaneEtcInfo: Name={0}, Id={1}, Category={2}, Cost={3}, UnlockType={4}, UnlockArg={5}, AdvPayDiamond={6}, Scale={7}, Duration={8}, ModelScale={9}, Pos={10}, TechPriceSys={11}, ActivityCost={12}, Tag={13}]",
            Name, Id, Category, Cost, UnlockType, UnlockArg, AdvPayDiamond, Scale, Duration, ModelScale, Pos, TechPriceSys, ActivityCost, tag);
    }
}
