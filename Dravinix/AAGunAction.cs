/*
 * Ground anti-aircraft gun unit. InitUnitAction finds the "gun" and "gunPipe" child transforms,
 * and SetGrade fills HP and cannon stats from a new AAGunData. Update then keeps both transforms
 * aimed at the current target, and CannonFire shoots from gunPos.
 */
using UnityEngine;

public class AAGunAction : GroundAction
{
    public Transform gunPos;
    public Transform gunPipe;
    private AAGunData data;
    #region Init
    public override void InitUnitAction(Camps camp, UnitType unitType, SpecificType specificType)
    {
        base.InitUnitAction(camp, unitType, specificType);
        groundProperty.isCannon = true;
        gunPos = myTransform.Find("gun");
        gunPipe = myTransform.Find("gunPipe");
        // The base class's unitProperty is pointed at groundProperty, so base code reads the HP
        // that SetGrade later writes there.
        unitProperty = groundProperty;
    }

    protected override void MyAwake()
    {

    }

    public override void BeDestroy()
    {
        base.BeDestroy();

        ExplosionManager.inst.GroundUnitExplosion(myTransform.position);
        Destroy(gameObject);
    }
    #endregion

    #region Fire
    public override void CannonFire()
    {
        CannonFire_Base(cannonProperty, myTransform, gunPos, true);
    }

    public override void MissileFire()
    {

    }
    #endregion

    public override void SetGrade(int grade)
    {
        base.SetGrade(grade);

        data = new AAGunData();
        groundProperty.OriginalHP = data.HP;
        groundProperty.HP = groundProperty.OriginalHP;

        missileProperty = new MissileProperty();
        cannonProperty = new CannonProperty();

        cannonProperty.damage = data.cannonDamage;


        cannonProperty.distance = data.attackDistance;
        cannonProperty.speed = 800;
        cannonProperty.colliderSize = 20;
        cannonProperty.interval = data.interval;
    }

    void Update()
    {
        // Aiming waits until a target exists and SetGrade has created data.
        if (target && data)
        {
            // The aim point is 300*deltaTime units ahead on the target's local z axis (about 5
            // units at 60 fps), plus targetMoveVec, plus random jitter of up to data.range units.
            gunPos.LookAt(target.TransformPoint(new Vector3(0, 0, 300 * Time.deltaTime) + data.targetMoveVec) + Random.onUnitSphere * data.range);
            gunPipe.LookAt(target);
        }
    }
}
