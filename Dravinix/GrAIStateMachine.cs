/*
 * Drives a ground unit's AI as a MonoBehaviour state machine. StartOfGrAIStateMachine wires in the
 * unit's GroundAction and enters the first state. After that, Update runs every global state and
 * then the current state each frame. States are created by type on first use and cached, so one
 * instance per type keeps its fields across re-entries.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Shared data that every state reads through stateMachine.entity; groundAction carries the target
/// and the weapons.
/// </summary>
public class GrAIEntity
{
    public GroundAction groundAction;

    public int grade;

    public float searchTime;

    public float searchRestTime;

    public float attackTime;

    public float attackRestTime;
}

public class GrAIStateMachine : MonoBehaviour
{
    private GrState currentState;

    private Dictionary<Type, GrState> stateDics = new Dictionary<Type, GrState>();

    public string firstStateTypeStr = "GrSearchTargetState";

    public List<GrState> globalState = new List<GrState>();

    public GrAIEntity entity = new GrAIEntity();

    public void StartOfGrAIStateMachine()
    {
        // Type.GetType with a bare name resolves only types in the calling assembly or the core
        // library, so the string must exactly match a GrState subclass name.
        Type type = Type.GetType(firstStateTypeStr);
        entity.groundAction = (GroundAction)GetComponent<UnitManager>().unitAction;
        ChangeState(type);
        globalState.Add(CreateOrGetState(typeof(GrTargetNullState)));
    }

    /// <summary>
    /// Global states run first, so a state switch they trigger takes effect before the current
    /// state runs this frame.
    /// </summary>
    private void Update()
    {
        foreach (GrState item in globalState)
        {
            item.AIExcute();
        }
        if (currentState != null)
        {
            currentState.AIExcute();
        }
    }

    public void ChangeState(Type type)
    {
        if (currentState != null)
        {
            currentState.AIExit();
        }
        currentState = CreateOrGetState(type);
        currentState.AIEnter();
    }

    private GrState CreateOrGetState(Type type)
    {
        if (stateDics.ContainsKey(type) && stateDics[type] != null)
        {
            return stateDics[type];
        }
        // The type must be a GrState subclass with a public parameterless constructor.
        GrState grState = Activator.CreateInstance(type) as GrState;
        grState.stateMachine = this;
        stateDics.Add(type, grState);
        return grState;
    }

    public void SetGrade(int grade)
    {
        entity.grade = grade;
    }

    /// <summary>
    /// Overwrites the given missile settings with fixed values, such as a lock distance of 2000 and
    /// a speed of 700.
    /// </summary>
    public void InitMissile(MissileProperty mp)
    {
        mp.damage = 15f;
        mp.colliderSize = 30f;
        mp.liveTime = 8f;
        mp.lockDistance = 2000f;
        mp.speed = 700f;
        mp.maxRotateAngle = 120f;
    }
    public void InitCannon(CannonProperty cp)
    {
        cp.damage = 0.1f;
        cp.distance = 2000f;
        cp.speed = 800f;
        cp.colliderSize = 30f;
    }
}
