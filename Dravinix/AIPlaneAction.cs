/*
 * Sets up an AI-controlled plane from its spawn parameters and carries out the weapon calls its AI
 * makes. InitUnitAction reads the AI id, the kill score and the weapon properties. The cannon
 * methods run as CannonFireStart, then CannonFire once per shot, then CannonFireStop, and they
 * share one fire id and a shot counter. Missile and decoy shots each take a fresh fire id, spawn
 * locally, then report to Game.CloudContainer through the reused parameter dictionaries of the
 * base class. Fire positions come from the plane's hierarchy keeper when it has the mounts, else
 * from the base class.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Dravinix;

/// <summary>
/// An AI plane: its AI entity steers it and calls the fire methods below; shots are made here and
/// sent to the cloud like the player's.
/// </summary>
public class AIPlaneAction : PlaneActionBase
{
    public int AiID { get; private set; }

    /// <summary>
    /// Score a kill of this plane earns; 0 when the mode gives none.
    /// </summary>
    public int BindScore { get; private set; }

    /// <summary>
    /// Null when the object has no AIControl; GetSpeed then falls back to the configured normal
    /// speed.
    /// </summary>
    private AIControl _control;
    private PlaneHierarchyKeeper _planeKeeper;
    /// <summary>
    /// Duration and shot count of the current burst; both go out with the start and stop messages.
    /// </summary>
    private float _cannonDuration;
    private int _cannonCount;

    public override void InitUnitAction(UnitManager unitManager, Dictionary<byte, object> parameters)
    {
        // The base call runs first so that UnitProperty is set before it is cast to PlaneProperty
        // below.
        base.InitUnitAction(unitManager, parameters);
        _control = GetComponent<AIControl>();
        _planeKeeper = unitManager.Keeper as PlaneHierarchyKeeper;
        object value;
        // Each value is read only when its key is present, so a missing key leaves the property as
        // it was. A weapon property of the wrong type becomes null through the as cast, which
        // makes the missile and decoy methods return at once.
        if (parameters.TryGetValue((byte)HashCodeMgr.NetEventParam.Index.AiType, out value))
            AiID = Convert.ToInt32(value);
        if (parameters.TryGetValue((byte)HashCodeMgr.NetEventParam.Index.BindScore, out value))
            BindScore = Convert.ToInt32(value);
        PlaneProperty = UnitProperty as Dravinix.PlaneProperty;
        if (parameters.TryGetValue((byte)HashCodeMgr.NetEventParam.Index.CannonProperty, out value))
            CannonProperty = value as CannonProperty;
        if (parameters.TryGetValue((byte)HashCodeMgr.NetEventParam.Index.MissileProperty, out value))
            MissilePropertyToAir = value as Dravinix.MissileProperty;
        if (parameters.TryGetValue((byte)HashCodeMgr.NetEventParam.Index.DecoyProperty, out value))
            DecoyProperty = value as DecoyProperty;
    }

    /// <summary>
    /// The speed the AI flies at.
    /// </summary>
    public override float GetSpeed()
    {
        return _control != null ? _control.GetCurrentSpeed() : (float)PlaneProperty.NormalSpeed;
    }

    /// <summary>
    /// Scales the armour, e.g. for harder race levels.
    /// </summary>
    public void SetHpScale(float scale)
    {
        // Max and current HP scale alike, so their ratio holds: 1000 max with 600 left at scale
        // 1.5 gives 1500 and 900. Calls compound, so scaling by 1.5 twice gives 2.25.
        UnitProperty.HP = (float)UnitProperty.HP * scale;
        HP = (float)HP * scale;
    }

    /// <summary>
    /// Tells the cloud that a burst of duration seconds starts; the shots follow one by one.
    /// </summary>
    public void CannonFireStart(float duration, float rateTime)
    {
        // The id is raised once per burst, so every shot of the burst carries the same id.
        LastCannonFireId += 1;
        _cannonDuration = duration;
        _cannonCount = 0;
        SendCannonFire(true);
    }

    public void CannonFire()
    {
        if (!IsAlive)
            return;
        // The counter counts only shots actually made, and the stop message reports it; calls made
        // while dead neither fire nor count.
        _cannonCount++;
        CannonFire_Base(UnitManager, CannonProperty, GetCannonFirePosition(), GetCannonFireRotation(), (int)LastCannonFireId, true);
    }

    public void CannonFireStop()
    {
        SendCannonFire(false);
    }

    private void SendCannonFire(bool isFiring)
    {
        // The same dictionary is overwritten on each send, so the start and stop messages of a
        // burst differ only in the firing flag, the client time and the shot count.
        CannonFireParameters[207] = UnitManager.HashCode;
        CannonFireParameters[120] = (int)CannonProperty.Id;
        CannonFireParameters[127] = isFiring;
        CannonFireParameters[121] = Time.realtimeSinceStartup;
        CannonFireParameters[128] = _cannonDuration;
        CannonFireParameters[173] = (int)LastCannonFireId;
        CannonFireParameters[129] = _cannonCount;
        Game.CloudContainer.CannonFire(CannonFireParameters);
    }

    /// <summary>
    /// Fires one air missile, from the left rack when it is reloaded, else from the right.
    /// </summary>
    public void MissileFire(UnitManager target)
    {
        if (!IsAlive || MissilePropertyToAir == null)
            return;
        // Only the left rack's reload is checked. With ReloadTime 3 and the left fired at 10 s, a
        // shot at 12 s goes right, while a shot at 13.5 s goes left again.
        bool isLeft = Time.time - LeftMissileFireTime > MissilePropertyToAir.ReloadTime;
        LastMissileFireId += 1;
        int weaponId = (int)MissilePropertyToAir.Id;
        MissileFire_Base((int)LastMissileFireId, UnitManager, MissilePropertyToAir, GetSpeed(), Vector3.zero,
            GetMissileFirePosition(weaponId, isLeft), transform.rotation, target, true);
        if (isLeft)
            LeftMissileFireTime = Time.time;
        else
            RightMissileFireTime = Time.time;

        // Sent after the local spawn; with no target the target hash goes out as 0.
        MissileFireParameters[173] = (int)LastMissileFireId;
        MissileFireParameters[125] = isLeft;
        MissileFireParameters[207] = UnitManager.HashCode;
        MissileFireParameters[120] = weaponId;
        MissileFireParameters[121] = Time.realtimeSinceStartup;
        MissileFireParameters[209] = target != null ? target.HashCode : 0;
        Game.CloudContainer.MissileFire(MissileFireParameters);
    }

    public void DecoyFire()
    {
        if (!IsAlive || DecoyProperty == null)
            return;
        // The id is raised before it is sent, so each decoy report carries a new id.
        LastDecoyFireId += 1;
        DecoyFire_Base();
        DecoyFireParameters[207] = UnitManager.HashCode;
        DecoyFireParameters[120] = (int)DecoyProperty.Id;
        DecoyFireParameters[121] = Time.realtimeSinceStartup;
        DecoyFireParameters[173] = (int)LastDecoyFireId;
        Game.CloudContainer.DecoyFire(DecoyFireParameters);
    }

    protected override Vector3 GetMissileFirePosition(int weaponId, bool isLeft)
    {
        // The first left and right missile mounts are used whenever the keeper has any left mount.
        if (_planeKeeper != null && _planeKeeper.LeftMissiles != null && _planeKeeper.LeftMissiles.Length > 0)
            return (isLeft ? _planeKeeper.LeftMissiles[0] : _planeKeeper.RightMissiles[0]).position;
        return base.GetMissileFirePosition(weaponId, isLeft);
    }

    protected override Vector3 GetCannonFirePosition()
    {
        // Without a keeper or a cannon mount the base class picks the position.
        if (_planeKeeper != null && _planeKeeper.CannonGun != null)
            return _planeKeeper.CannonGun.position;
        return base.GetCannonFirePosition();
    }
}
