using UnityEngine;

/// <summary>
/// Shows or hides the objects below this one by a bound bool; this object stays active so the
/// binding keeps following the value.
/// </summary>
public class NGUIVisibilityBinding : EZData.BooleanBinding
{
	public bool Visible { get; private set; }

	protected override void ApplyNewValue(bool newValue)
	{
		Visible = newValue;
		for (int i = 0; i < transform.childCount; i++)
			transform.GetChild(i).gameObject.SetActive(newValue);
	}
}
