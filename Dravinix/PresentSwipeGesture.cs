/*
 * Holds per-gesture swipe state: movement, start and previous positions, a hold flag, velocities,
 * a direction and a secondary horizontal direction. Every property can be read publicly but set
 * only within the assembly, and two more values are internal fields, so only code in the same
 * assembly can update this state.
 */
using UnityEngine;
using System;

[Serializable]
public class PresentSwipeGesture : DiscreteGesture
{
    /// <summary>
    /// Vectors start at zero and holdOn at false until code in the same assembly sets them.
    /// </summary>
    Vector2 move = Vector2.zero;
    Vector2 initPosition = Vector2.zero;
    Vector2 prePosition = Vector2.zero;
    bool holdOn = false;

    float frameVelocity;
    float lastFrameVelocity;
    float velocity;

    /// <summary>
    /// Both direction fields hold the enum's default value until set.
    /// </summary>
    FingerGestures.SwipeDirection direction;

    FingerGestures.SwipeDirection subHorizDirection;

    /// <summary>
    /// These two values are internal fields only, with no public property.
    /// </summary>
    internal int MoveCounter;

    internal float Deviation;

    public Vector2 Move
    {
        get { return move; }
        internal set { move = value; }
    }

    public float Velocity
    {
        get { return velocity; }
        internal set { velocity = value; }
    }
    public float FrameVelocity
    {
        get { return frameVelocity; }
        internal set { frameVelocity = value; }
    }
    public float LastFrameVelocity
    {
        get { return lastFrameVelocity; }
        internal set { lastFrameVelocity = value; }
    }

    public Vector2 InitPosition
    {
        get { return initPosition; }
        internal set { initPosition = value; }
    }

    public Vector2 PrePosition
    {
        get { return prePosition; }
        internal set { prePosition = value; }
    }

    public bool HoldOn
    {
        get { return holdOn; }
        internal set { holdOn = value; }
    }

    public FingerGestures.SwipeDirection Direction
    {
        get { return direction; }
        internal set { direction = value; }
    }

    public FingerGestures.SwipeDirection SubHorizDirection
    {
        get { return subHorizDirection; }
        internal set { subHorizDirection = value; }
    }
}
