/*
 * A debug hook that starts an aerobatic manoeuvre on the AI when Left Ctrl and Left Alt are held
 * and a key is pressed: L, R, B, T or J. Only the first matching key in the else-if chain acts
 * each frame. It never claims control, because execute always returns false.
 */
using UnityEngine;
using Dravinix;

public class DebugAIAerobaticState : State
{
    public DebugAIAerobaticState() { }

    public void AIEnter(AIEntity aiObj)
    {
    }

    public bool AIExcute(AIEntity aiObj)
    {
        if (Input.GetKey(KeyCode.LeftControl) && Input.GetKey(KeyCode.LeftAlt))
        {
            if (Input.GetKeyDown(KeyCode.L))
            {
                Debug.Log("左翻滚");
                InitSpecial(aiObj, AIAerobaticType.left);
            }
            else if (Input.GetKeyDown(KeyCode.R))
            {
                Debug.Log("右翻滚");
                InitSpecial(aiObj, AIAerobaticType.right);
            }
            else if (Input.GetKeyDown(KeyCode.B))
            {
                Debug.Log("后翻");
                InitSpecial(aiObj, AIAerobaticType.back);
            }
            else if (Input.GetKeyDown(KeyCode.T))
            {
                Debug.Log("爬升");
                InitSpecial(aiObj, AIAerobaticType.top);
            }
            else if (Input.GetKeyDown(KeyCode.J))
            {
                Debug.Log("rapidBack");
                InitSpecial(aiObj, AIAerobaticType.rapidBack);
            }
        }
        return false;
    }

    public void AIExit(AIEntity aiObj)
    {
    }

    private void InitSpecial(AIEntity entity, AIAerobaticType aerobaticType)
    {
        AIAerobaticState.StartAerobaticMove(entity, aerobaticType);
    }
}
