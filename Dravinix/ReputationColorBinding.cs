/*
 * Colors a Text by a numeric value: Values is scanned in order, and the first threshold the value
 * meets picks the Colors entry at the same index.
 */
using UIBinding;
using UnityEngine;
using UnityEngine.UI;

public class ReputationColorBinding : NumericBinding
{
    public Text Text;
    public Color32[] Colors = new Color32[]{
        new Color32(255, 255, 255, 255),
        new Color32(255, 144, 0, 255),
        new Color32(255, 70, 50, 255),
    };

    public float[] Values = new float[] {
        80.0f,
        60.0f,
        int.MinValue
    };

    protected override void OnValidate()
    {
        base.OnValidate();
        Text = GetComponent<Text>();
    }

    protected override void ApplyNewValue(double val)
    {
        var color = Color.white;
        for (int i = 0; i < Values.Length; i++)
        {
            // With the defaults, 70 fails 80 and meets 60, giving orange (255, 144, 0). The
            // int.MinValue entry catches anything lower, while NaN matches nothing and stays
            // white.
            if (val >= Values[i])
            {
                color = Colors[i];
                break;
            }
        }

        if (Text != null)
        {
            Text.color = color;
        }
    }
}
