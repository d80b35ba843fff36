/*
 * Chooses between an on-screen joystick and the accelerometer by the profile's IsControlPad
 * setting, which is read again on each DoUpdate, GetInput and SetParams call, so the mode can
 * change at runtime.
 */
using UnityEngine;
using Dravinix;

[System.Serializable]
public class InputSystemEF : IInputSystem
{
    public InputAcceleration inputAcceleration;
    public Vector2 joystickInput = Vector2.zero;
    private Vector2 maxAcceleration;

    public void Init(GameObject player)
    {
        
    }

    public void DoUpdate()
    {
        if (ProfileMgr.LocalUserProfile.IsControlPad)
        {
            // The joystick is found lazily and then cached; until one exists, joystickInput keeps
            // its last value, zero at start.
            if (JoyStick == null)
             JoyStick = GameObject.FindObjectOfType<TouchJoyStick>();

            if (JoyStick != null)
            {
                // The joystick axes are swapped to line up with the accelerometer output, and the
                // joystick's y is negated unless IsRevertY is set.
                joystickInput = new Vector2(ProfileMgr.LocalUserProfile.IsRevertY ? JoyStick.Output.y : -JoyStick.Output.y, JoyStick.Output.x);
            }
        }
        else
        {
            inputAcceleration.DoUpdate();
        }
    }

    public TouchJoyStick JoyStick;

    public Vector2 output;

    public Vector2 GetInput()
    {
        if (ProfileMgr.LocalUserProfile.IsControlPad)
        {
            output = joystickInput;
        }
        else
        {
            output = inputAcceleration.currentAcceleration;
        }
        return  output;
    }


    public void SetParams(float sensitivity, Vector2 maxAcceleration,int inputSmoothCacheCnt)
    {
        // Stored even in pad mode, so GetMaxAcceleration always reports the last value passed in.
        this.maxAcceleration = maxAcceleration;
        if (ProfileMgr.LocalUserProfile.IsControlPad)
        {
            return;
        }
        else
        {
            inputAcceleration.maxAcceleration = maxAcceleration;
            inputAcceleration.inputSmoothCacheCnt = inputSmoothCacheCnt;
            inputAcceleration.sensitivity = sensitivity;
        }
    
        
    }

    public void SetNeutralVector()
    {
        inputAcceleration.SetNeutralVector();
    }

    public Vector2 GetMaxAcceleration()
    {
        return maxAcceleration;
    }

    /// <summary>
    /// Only the accelerometer smoothing is cleared; joystickInput keeps its value.
    /// </summary>
    public void Reset()
    {
        inputAcceleration.ResetInput();
    }
}
