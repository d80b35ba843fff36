/*
 * Tags a UI object with the hangar guide states it belongs to, and passes its clicks, by uiTag, to
 * the hangar guider.
 */
using UnityEngine;
using Dravinix;

public class BindHGStateUIObj : MonoBehaviour {

    public HangarGuideState[] careState;
    public bool reverse;
    public string uiTag;
    /// <summary>
    /// Returns true on the first match; an empty careState gives false.
    /// </summary>
    public bool IsCareState(HangarGuideState _state)
    {
        bool ret = false;
        foreach (var state in careState)
        {
            if(state == _state)
            {
                ret = true;
                break;
            }
        }
        return ret;
    }

    public void OnClick()
    {
        HangarGuider.Inst.OnActiveUIObjClick(uiTag);
    }
}
