/*
 * Binds a RadioButton's ActiveIndex as a polled number, both reading it and writing it back. It
 * reports -1 while no RadioButton is found.
 */
using UnityEngine;
using UGUIExtend;
using XLua;

/// <summary>
/// 绑定RadioButton的当前激活状态
/// </summary>
[LuaCallCSharp]
public class RadioButtonBinding : UIBinding.PollingNumericBinding
{
    public RadioButton RadioButton;

    private void Awake()
    {
        // Reuses OnValidate at runtime so an unassigned RadioButton is fetched from this
        // GameObject.
        OnValidate();
    }

    protected override void OnValidate()
    {
        base.OnValidate();

        if (RadioButton == null)
        {
            RadioButton = GetComponent<RadioButton>();
        }
    }

    protected override double GetValue()
    {
        if (RadioButton != null)
        {
            return RadioButton.ActiveIndex;
        }

        return -1;
    }

    protected override void ApplyNewPollingValue(double val)
    {
        if (RadioButton != null)
        {
            RadioButton.ActiveIndex = (int)val;
        }
    }
}
