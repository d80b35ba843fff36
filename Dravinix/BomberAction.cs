/*
 * Bomber unit with 300 HP that flies straight ahead every frame. Outside movies it turns toward a
 * point above its target and fires a missile from the "ML" child when in range and roughly facing
 * the target. After each shot, canFire stays false until Reload runs 30 seconds later.
 */
using UnityEngine;
using Dravinix;

public class BomberAction : UnitActionBase
{
    public Transform gunPos;
    private Transform leftMissile;
    #region Init
    public override void InitUnitAction(Camps camp, UnitType unitType, SpecificType specificType)
    {
        base.InitUnitAction(camp, unitType, specificType);
        unitProperty = new UnitProperty();
        unitProperty.OriginalHP = 300f;
        unitProperty.HP = unitProperty.OriginalHP;
        leftMissile = myTransform.Find("ML");
    }

    protected override void MyAwake()
    {

    }

    public override void BeDestroy()
    {
        base.BeDestroy();
        Destroy(gameObject);
    }
    #endregion

    #region Fire
    public override void CannonFire()
    {

    }
    #endregion

    public override void SetGrade(int grade)
    {

    }

    private Vector3 targetPos = Vector3.zero;
    private bool canFire = true;
    void Update()
    {
        // While a movie plays, the bomber neither steers nor fires, but the translate at the end
        // of Update still moves it.
        if (!MissionStateMachine.Inst.isInMovie)
        {
            if (target)
            {
                if (canFire)
                {
                    targetPos.x = target.position.x;
                    // The aim point keeps the target's x and z but uses a fixed height of 2500, so
                    // the bomber heads for a point above the target rather than at it.
                    targetPos.y = 2500;
                    targetPos.z = target.position.z;
                    Quaternion destRot = Quaternion.LookRotation(targetPos - myTransform.position);
                    // RotateTowards turns by at most 60 degrees per call, and the step is not
                    // scaled by deltaTime, so the turn rate depends on frame rate.
                    myTransform.rotation = Quaternion.RotateTowards(myTransform.rotation, destRot, 60);
                    // Range is measured to the target itself, but the 60-degree facing check uses
                    // the raised aim point.
                    if ((Vector3.Distance(myTransform.position, target.position) < missileProperty.lockDistance) && Vector3.Angle(myTransform.forward, targetPos - myTransform.position) < 60)
                    {
                        MissileFire();
                    }
                }
            }
            else
            {
                GetTarget();
            }
        }
        // Forward speed is 100 units per second along the bomber's local forward axis.
        myTransform.Translate(Vector3.forward * 100 * Time.deltaTime);
    }

    public override void ApplyDamage(string damageName, float damage, bool isLocal = true)
    {
        base.ApplyDamage(damageName, damage);
    }

    public override void MissileFire()
    {
        if (!canFire)
            return;
        if (target)
        {
            MissileFire_Base(missileProperty, myTransform,target, leftMissile, camp, -1, string.Empty, true);
            canFire = false;
            // Reload is called by name through Invoke, so renaming that method would stop canFire
            // from ever being set back to true.
            Invoke("Reload", 30);
        }
    }

    private void Reload()
    {
        canFire = true;
    }

	private void GetTarget()
	{
	}
}
