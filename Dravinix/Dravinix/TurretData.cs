using System;
using XLua;
using UnityEngine;

namespace Dravinix
{
    /// <summary>
    /// Cannon turret stats for one level; the fields are public so they can be filled straight from
    /// config data.
    /// </summary>
    public class CannonBatteryData
    {
        /// <summary>
        /// 等级
        /// </summary>
        public int Level;
        /// <summary>
        /// 炮台ID
        /// </summary>
        public int CannonId;
        // The "mdl" config value under the name LabWeaponAttrMgr gives it.
        public int Model { get { return CannonId; } set { CannonId = value; } }
        /// <summary>
        /// 总生命值
        /// </summary>
        public int Hp;
        /// <summary>
        /// 伤害值
        /// </summary>
        public float Damage;
        /// <summary>
        /// 攻击范围
        /// </summary>
        public float Range;
        /// <summary>
        /// 发射持续时间
        /// </summary>
        public float Duration;
        /// <summary>
        /// 发射频率(发/秒)
        /// </summary>
        public int Frequency = 1;
        /// <summary>
        /// 发射最小间隔
        /// </summary>
        public float MinInterval;
        /// <summary>
        /// 发射最大间隔
        /// </summary>
        public float MaxInterval;

        public override string ToString()
        {
            return DataUtil.ToString(this);
        }
    }

    /// <summary>
    /// Missile launcher stats for one level; TraceAngle is left empty when it is not used.
    /// </summary>
    public class MissileBatteryData
    {
        /// <summary>
        /// 等级
        /// </summary>
        public int Level;
        /// <summary>
        /// 导弹发射器ID
        /// </summary>
        public int MissileId;
        // The "mdl" config value under the name LabWeaponAttrMgr gives it.
        public int Model { get { return MissileId; } set { MissileId = value; } }
        /// <summary>
        /// 总生命值
        /// </summary>
        public int Hp;
        /// <summary>
        /// 伤害值
        /// </summary>
        public float Damage;
        /// <summary>
        /// 攻击范围
        /// </summary>
        public float Range;
        /// <summary>
        /// 追踪敏感度（不使用时配空）
        /// </summary>
        public float TraceAngle;
        /// <summary>
        /// 发射最小间隔
        /// </summary>
        public float MinInterval;
        /// <summary>
        /// 发射最大间隔
        /// </summary>
        public float MaxInterval;

        public override string ToString()
        {
            return DataUtil.ToString(this);
        }
    }
}
