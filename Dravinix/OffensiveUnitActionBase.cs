/*
 * Base for units that fire missiles and cannon shells. It holds the weapon properties and the
 * last-used fire ids, and offers shared parameter dictionaries that subclasses refill before
 * sending a fire message. The two base helpers take a projectile from its object pool at the given
 * pose and hand it the attacker, property and fire id.
 */
using System.Collections.Generic;
using ObscuredTypes;
using UnityEngine;
using Dravinix;

/// <summary>
/// 单位的动作实现基类
/// </summary>
public abstract class OffensiveUnitActionBase : UnitActionBase
{
    #region public field..

    /// <summary>
    /// 对空导弹属性
    /// </summary>
    public Dravinix.MissileProperty MissilePropertyToAir;

    /// <summary>
    /// 对地导弹属性
    /// </summary>
    public Dravinix.MissileProperty MissilePropertyToGround;

    /// <summary>
    /// 主炮属性
    /// </summary>
    public CannonProperty CannonProperty;

    /// <summary>
    /// 上次主炮发射Id
    /// </summary>
    public ObscuredInt LastCannonFireId;

    /// <summary>
    /// 上次对空导弹发射Id
    /// </summary>
    public ObscuredInt LastMissileFireId;

    /// <summary>
    /// 上次对地导弹发射Id
    /// </summary>
    public ObscuredInt LastMissileGrFireId;

    #endregion

    #region cannon fire parameters..
    
    /// <summary>
    /// 主炮开火参数
    /// </summary>
    protected readonly Dictionary<byte, object> CannonFireParameters = new Dictionary<byte, object>(7);

    #endregion

    #region missile fire parameters..

    /// <summary>
    /// 导弹开火参数
    /// </summary>
    protected readonly Dictionary<byte, object> MissileFireParameters = new Dictionary<byte, object>(6);

    #endregion

    /// <summary>
    /// 构造函数
    /// </summary>
    protected OffensiveUnitActionBase()
    {}

    /// <summary>
    /// 构建单位数据
    /// </summary>
    /// <param name="parameters"></param>
    /// <param name="revive"></param>
    public override void BuildUnit(Dictionary<byte, object> parameters, bool revive)
    {
        base.BuildUnit(parameters, revive);
    }

    #region region private..

    /// <summary>
    /// 发射导弹基础实现
    /// </summary>
    protected void MissileFire_Base( int fireId,UnitManager unitManager, Dravinix.MissileProperty missileProperty, float startSpeed, Vector3 rotateSpeed, Vector3 postion, Quaternion rotation, UnitManager missileTarget, bool isLocal)
    {
        var missile = UnityObjectPool.GenericPoolManager<MissileTrace>
            .CreatePooled(postion, rotation);
        // The missile is taken from the pool at the final pose before SetUp. The caller chooses
        // position and rotation; isLocal is forwarded as given.
        missile.SetUp(fireId, unitManager,  missileProperty,startSpeed,rotateSpeed,missileTarget,isLocal);
    }

    /// <summary>
    /// 主炮发射基础实现
    /// </summary>
    /// <param name="attacker"></param>
    /// <param name="cannonProperty"></param>
    /// <param name="postion"></param>
    /// <param name="rotation"></param>
    protected void CannonFire_Base(UnitManager attacker, CannonProperty cannonProperty,
        Vector3 postion, Quaternion rotation,int fireId, bool isLocal)
    {
        // Each shell's rotation gets a small random spread: insideUnitSphere components lie within
        // -1 to 1, read as degrees, so each axis deviates by under one degree.
        var bullet =
            UnityObjectPool.GenericPoolManager<BulletMove>.CreatePooled(postion, rotation * Quaternion.Euler(Random.insideUnitSphere));
        bullet.InitBullet(attacker, cannonProperty,fireId, isLocal);
    }

    #endregion
}
