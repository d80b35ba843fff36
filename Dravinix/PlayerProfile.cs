using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

using Dravinix;
using GameFramework;
using Common;

/// <summary>
/// Class PlayerProfile.
/// 玩家数据类, 包含各个方面的信息，比如VS点，剑，经验值
/// </summary>
public class PlayerProfile
{
    /// <summary>
    /// User Id.
    /// 用户id
    /// </summary>
    public int id { get; set; }

    /// <summary>
    /// User name.
    /// 用户名
    /// </summary>
    public string UserAlias { get; set; }

    /// <summary>
    /// Profile pic url.
    /// 头像URL
    /// </summary>
    public string UserAvatar { get; set; }

    /// <summary>
    /// Player's tag in MMO Room List.
    /// 玩家的MMO服务器房间列表标签  @see : Tag in RoomOptions (https://doc.photonengine.com/en/realtime/current/reference/room-properties)
    /// </summary>
    public string PlayerTag { get { return PlayerTagManager.Encode(this.id); } }

    /// <summary>
    /// Exp.
    /// 经验值
    /// </summary>
    private int exp;

    public int Exp
    {
        get { return exp; }
        set
        {
            exp = value;
            // Setting Exp also recomputes Level and ExpProgress from the exp config, so Exp should
            // be assigned after any direct Level value.
            this.Level = CfgDataCollection.GetExpCfgData(true).GetLevel(value);
            this.ExpProgress = CfgDataCollection.GetExpCfgData(true).CalcLevelProgress(value);
        }
    }

    /// <summary>
    /// Level.
    /// 玩家等级
    /// </summary>
    public int Level { get; set; }

    /// <summary>
    /// Level Progress.
    /// 等级进度
    /// </summary>
    public float ExpProgress { get; private set; }

    /// <summary>
    /// VS现有点数.
    /// </summary>
    public int VSPoint { get; set; }

    public int SeasonVSPoint { get; set; }

    public readonly PlaneProfile PlaneProfile = new PlaneProfile();
    public readonly ReputationProfile ReputationProfile = new ReputationProfile();
    public readonly GameEtcProfile GameEtcProfile = new GameEtcProfile();

    /// <summary>
    /// 战机数据, 由服务器发送.
    /// </summary>
    public string OwnerPlanes { set { PlaneProfile.LoadProfile(value); } }


    public int TeamId { get; set; }
    public string TeamAvatar { get; set; }
    public string TeamName { get; set; }

    public string Reputation { set { ReputationProfile.LoadProfile(value); } }

    public string GameEtc { set { GameEtcProfile.LoadProfile(value); } }

    /// <summary>
    /// Sets each writable property that the server's player record names, in the import order.
    /// </summary>
    public PlayerProfile(Dictionary<string, object> dict)
    {
        foreach (var pi in _propertyInfos)
        {
            if (pi.CanWrite && dict.ContainsKey(pi.Name))
            {
                pi.SetValue(this, Utils.ReadType(dict[pi.Name], pi.PropertyType), null);
            }
        }
    }

    /// <summary>
    /// 这里定义一些字段的解析优先级  越大越前
    /// 默认为0
    /// </summary>
    static Dictionary<string, int> ProfilePropertyImportOrderWeight = new Dictionary<string, int>()
    {
        {"id",int.MaxValue},
        {"Zone",1000},
        {"LuaDebug",-1000},
    };

    static List<PropertyInfo> _propertyInfos;

    static PlayerProfile()
    {
        PropertyInfo[] infos = typeof(PlayerProfile).GetProperties(BindingFlags.Public | BindingFlags.Instance);
        List<PropertyInfo> values = new List<PropertyInfo>();
        foreach (var item in infos)
        {
            values.Add(item);
        }

        // Sorted highest weight first. The sort is not stable, so properties with equal weights
        // have no fixed order.
        values.Sort((x, y) =>
        {
            int xValue = 0;
            int yValue = 0;
            PlayerProfile.ProfilePropertyImportOrderWeight.TryGetValue(x.Name, out xValue);
            PlayerProfile.ProfilePropertyImportOrderWeight.TryGetValue(y.Name, out yValue);

            // Subtraction cannot overflow here because the weights shown stay between -1000 and
            // int.MaxValue, and int.MaxValue minus 0 or minus 1000 stays in range. A large
            // negative weight could overflow.
            return yValue - xValue;
        });

        _propertyInfos = values;
    }
}
