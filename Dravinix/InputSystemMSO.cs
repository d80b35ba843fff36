/*
 * Accelerometer-only input source that forwards every call straight to its InputAcceleration, with
 * no joystick mode.
 */
using System;
using UnityEngine;

[System.Serializable]
public class InputSystemMSO : IInputSystem
{
    public InputAcceleration inputAcceleration;

    public void Init(GameObject player)
    { 
    }

    public void DoUpdate()
    {
       
        inputAcceleration.DoUpdate();
    }

    public Vector2 GetInput()
    {
        return inputAcceleration.currentAcceleration;
    }

    public void Reset()
    {
        inputAcceleration.ResetInput();
    }

    /// <summary>
    /// Forwarded on every call; GetMaxAcceleration reads the value back from the same object.
    /// </summary>
    public void SetParams(float sensitivity, Vector2 maxAcceleration, int inputSmoothCacheCnt)
    {
        inputAcceleration.maxAcceleration = maxAcceleration;
        inputAcceleration.inputSmoothCacheCnt = inputSmoothCacheCnt;
        inputAcceleration.sensitivity = sensitivity;
    }

    public void SetNeutralVector()
    {
        inputAcceleration.SetNeutralVector();
    }


    public Vector2 GetMaxAcceleration()
    {
        return inputAcceleration.maxAcceleration;
    }

}
