/*
 * Data-binding context for an in-game label. It holds four bindable properties: the followed
 * target's name, whether that hint is visible, an alpha value and a boss speech line. Each is
 * exposed both as the EZData property object and as a plain value whose getter and setter go
 * through GetValue and SetValue.
 */
using UnityEngine;

public class InGameLabelItemContext : EZData.Context
{
	readonly EZData.Property<string> _privateHintProperty = new EZData.Property<string>();		//用来显示跟随目标名字
	/// <summary>
	/// Bound to whether the hint is shown.
	/// </summary>
	readonly EZData.Property<bool>	_privateVisableHintProperty = new EZData.Property<bool>();
	readonly EZData.Property<float> _privateAlphaProperty = new EZData.Property<float>();
	readonly EZData.Property<string> _privateBossTalkProperty = new EZData.Property<string>();	//用来显示boss说话

	/// <summary>
	/// Bindings attach to the Property object; code that just wants the value uses the plain
	/// accessor beside it.
	/// </summary>
	public EZData.Property<string> HintProperty { get { return _privateHintProperty; } }
	public string Hint { get { return HintProperty.GetValue(); } set { HintProperty.SetValue(value); } }

	public EZData.Property<bool> VisableHintProperty { get { return _privateVisableHintProperty; } }
	public bool VisableHint { get { return VisableHintProperty.GetValue(); } set { VisableHintProperty.SetValue(value); } }

	public EZData.Property<float> AlphaProperty { get { return _privateAlphaProperty; } }
	public float Alpha { get { return AlphaProperty.GetValue(); } set { AlphaProperty.SetValue(value); } }

	public EZData.Property<string> BossTalkProperty { get { return _privateBossTalkProperty; } }
	public string BossTalk { get { return BossTalkProperty.GetValue(); } set { BossTalkProperty.SetValue(value); } }
}
