/*
 * Holds one bindable line of attribute data: a Text string and an Effective flag. Each is read and
 * written through its own UIBinding property object, so UI bound to it sees each change.
 */
using Dravinix;
using XLua;

public class DataAttributeText : UIBinding.ItemContext
{

	#region 数据绑定属性
	private readonly UIBinding.Property<string> _privateTextProperty = new UIBinding.Property<string>();
	private readonly UIBinding.BoolProperty _privateEffectiveProperty = new UIBinding.BoolProperty();

	public string Text
	{
		get
		{
			return _privateTextProperty.GetValue();
		}
		set
		{
			_privateTextProperty.SetValue(value);
		}
	}
	public bool Effective
	{
		get
		{
			return _privateEffectiveProperty.GetValue();
		}
		set
		{
			_privateEffectiveProperty.SetValue(value);
		}
	}
	#endregion

}
