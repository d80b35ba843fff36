/*
 * Player plane prefab keeper with a Rigidbody field; Reset reruns the base validation.
 */
using UnityEngine;
using XLua;

public class PlayerPlanePrefabHierarchyKeeper : PlanePrefabHierarchyKeeper
{
    public Rigidbody Rigidbody;
    void Reset()
    {
        OnValidate();
    }
}
