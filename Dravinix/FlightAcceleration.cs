using UnityEngine;

/// <summary>
/// The player's steering input as the flight code reads it: what the bound input system (tilt or
/// joystick) gives at each update, scaled by the sensitivities.
/// </summary>
public static class FlightAcceleration
{
    private static IInputSystem inputSystem;

    public static float sensitivityX = 1f;
    public static float sensitivityY = 1f;
    private static Vector2 lastAcceleration;

    /// <summary>
    /// What the bound input system reads now (the flight updates it each frame), scaled by the
    /// sensitivities; with none bound, what was set last.
    /// </summary>
    public static Vector2 currentAcceleration
    {
        get
        {
            if (inputSystem == null)
                return lastAcceleration;
            Vector2 input = inputSystem.GetInput();
            return new Vector2(input.x * sensitivityX, input.y * sensitivityY);
        }
        set { lastAcceleration = value; }
    }

    /// <summary>
    /// The tilt that gives full steering; the input's default until an input system reports its
    /// own.
    /// </summary>
    public static Vector2 maxAcceleration = new Vector2(0.3946309f, 0.4369127f);

    public static void BindInputSystem(IInputSystem system)
    {
        inputSystem = system;
    }

    public static void ClearInputSystem()
    {
        inputSystem = null;
        currentAcceleration = Vector2.zero;
    }

    public static void OnUpdate()
    {
        if (inputSystem == null)
            return;
        inputSystem.DoUpdate();
        Vector2 input = inputSystem.GetInput();
        currentAcceleration = new Vector2(input.x * sensitivityX, input.y * sensitivityY);
        Vector2 max = inputSystem.GetMaxAcceleration();
        if (max != Vector2.zero)
            maxAcceleration = max;
    }

    /// <summary>
    /// Takes the device's present pose as level flight.
    /// </summary>
    public static void setNeutralVector()
    {
        if (inputSystem != null)
            inputSystem.SetNeutralVector();
    }

    public static void ResetInput()
    {
        if (inputSystem != null)
            inputSystem.Reset();
        currentAcceleration = Vector2.zero;
    }
}
