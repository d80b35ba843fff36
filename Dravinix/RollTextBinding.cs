/*
 * Shows a bound int property in a UILabel as a counter that rolls toward each new value. OnChange
 * stores the target. Every 0.05 s Update moves the shown value by CalcStep, and ApplyNewValue
 * writes the label and records the shown value. The first value received is shown at once with no
 * roll, and OnEnable jumps straight to the target.
 */
using UnityEngine;

public class RollTextBinding : EZData.BaseBinding
{
	static float TXT_FRAME_INTERVAL=0.05f;  //两次转动文字间隔
	
	// Use this for initialization
	private void Awake()
	{
		_UiLabelReceiver = gameObject.GetComponent<UILabel>();
	}
	
	protected override void Unbind()
	{
		if ( property!= null)
		{
			property.OnChange -= OnChange;
			property = null;
		}
	}
	
	protected override void Bind()
	{
		property = FillTextProperties(Path);
		if (property != null)
		{
			property.OnChange += OnChange;
		}
	}
	
	EZData.Property				property;		//绑定的数据
	private UILabel				_UiLabelReceiver;	//显示的文本
	
	private int				targetValue;
	private int				curValue;
	
	private bool			isSetted;	//　第一次设置
	private float			lastFrameTime;	//上次刷新时间
	private float			lastSetNewValueTime;	//上次更换新目标时间
	
	private void OnEnable()
	{
		if ( curValue != targetValue )
		{
			curValue = targetValue;
			ApplyNewValue(curValue);	
		}
	}
	
	private void Update()
	{
		if(Time.time-lastFrameTime> TXT_FRAME_INTERVAL)
		{
			lastFrameTime =  Time.time;
			if ( targetValue != curValue )
			{
				ApplyNewValue(curValue + CalcStep(curValue, targetValue));
			}
		}
	}
	
	protected virtual object GetRawValue()
	{
		return GetTextValue(property);
	}
	protected override void OnChange()
	{
		base.OnChange();
		object obj = GetRawValue();
		if (obj.GetType()== typeof(int))
		{
			//get new int
			if ( !isSetted )
			{
				//this should be first time set
				isSetted = true;
				ApplyNewValue((int)obj);
			}
			targetValue = (int)obj;
			lastSetNewValueTime = Time.time;
		}
		else
		{
			Debug.LogError("RollTextBinding need bind int type!");
		}
	}
	
	//算出下步的roll值
	private int  CalcStep(int _from, int _to)
	{
		int ret = 0;
		if( Time.time - lastSetNewValueTime < 1.0f ) //值变动后的1秒内 每帧变1
		{
			ret = _to>_from?1:-1;	//小数点上的设定
		}
		else
		{
			int delta = _to - _from;
			int absDelta = Mathf.Abs(delta);
			int step = 1;
			// After the first second, the step is the largest of 1, 11, 111, ... that fits in the
			// gap. Example: for 0 to 250, ret becomes 1, 11, then 111, and stops before 1111. The
			// next gap, 139, again gives 111, and then a gap of 28 gives 11.
			while( absDelta >= ret + step)
			{
				ret += step;
				step*=10;
			}
			if ( _to < _from)
			{
				//目标值比原值低　负数
				ret = -ret;
			}
		}
		return ret;
	}
	
	protected virtual void ApplyNewValue(int newValue)
	{
		if ( _UiLabelReceiver != null)
		{
            _UiLabelReceiver.text = newValue.ToString();
			// curValue changes only when a label exists, so without a UILabel, Update tries again
			// on every tick.
			curValue = newValue;
		}
	}
}
