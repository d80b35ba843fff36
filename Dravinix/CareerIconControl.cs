/*
 * Tints the UITexture on the same object black when its bound boolean becomes true and white when
 * it becomes false.
 */
using UnityEngine;

public class CareerIconControl : EZData.BooleanBinding
{
    UITexture uitexture;

    void Awake()
    {
        uitexture = GetComponent<UITexture>();
    }

    protected override void ApplyNewValue(bool newValue)
    {
        if (newValue)
        {
            uitexture.color = Color.black;
        }
        else
        {
            uitexture.color = Color.white;
        }
    }

}
