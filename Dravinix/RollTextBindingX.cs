/*
 * Rolls a bound int property in a UILabel toward each new value. The value is formatted as a plain
 * number, as minutes:seconds through Utils, or as a percentage, with an optional plus sign when
 * positive. OnChange records the target, Update moves the shown value by CalcStep once per
 * updateInterval, and ApplyNewValue formats the label and stores the shown value. Timing reads
 * NowTime, which by default ignores the time scale, so the roll keeps running while the game is
 * paused. When isForbid is set there is no rolling, and each change is shown at once.
 */
using UnityEngine;

public class RollTextBindingX : EZData.BaseBinding
{
    const float TXT_FRAME_INTERVAL = 0.05f;
    public bool ignoreTimeScale = true;
    public float rollSpeed = 1f;

    public bool sign = false;									//是否显示正负号

    public bool useFirstAsInitVal = false;						//第一次是否以当前显示的值为基准
    public int initVal;											//如果第一次不以当前显示的值为基准 则以initVal为基准

    public bool isForbid = false;								//显示禁止 跟 ignoreTimeScale一起使用

    public DisplayType displayType;

    float updateInterval = TXT_FRAME_INTERVAL;
    void Awake()
    {
        if (rollSpeed != 0)
        {
            // rollSpeed divides the interval: at 2 the label steps every 0.025 s. At 0 the default
            // 0.05 s is kept, which avoids dividing by zero.
            updateInterval = TXT_FRAME_INTERVAL / rollSpeed;
        }
        _UiLabelReceiver = gameObject.GetComponent<UILabel>();

        // Here the label shows initVal at once, so the first bound value rolls from initVal
        // instead of jumping straight to it.
        if (!useFirstAsInitVal)
        {
            targetValue = initVal;
            ApplyNewValue(initVal);
            isSetted = true;
        }
    }

    protected override void Unbind()
    {
        if (property != null)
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

    EZData.Property property;		//绑定的数据
    private UILabel _UiLabelReceiver;	//显示的文本

    private int targetValue;
    private int curValue;

    private bool isSetted;						//　第一次设置
    private float lastFrameTime;				//上次刷新时间
    private float lastSetNewValueTime;			//上次更换新目标时间

    private void Update()
    {
        if (isForbid)
        {
            return;
        }
        // Example: with NowTime 10.06, lastFrameTime 10.0 and an interval of 0.05, one step is
        // taken. There is at most one step per frame, so a low frame rate slows the roll.
        if (NowTime - lastFrameTime > updateInterval)
        {
            lastFrameTime = NowTime;
            if (targetValue != curValue)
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
        if (obj.GetType() == typeof(int))
        {
            //get new int
            if (isForbid)
            {
                // Shows the value at once; targetValue and the roll timer are left as they were.
                ApplyNewValue((int)obj);
            }
            else
            {
                if (!isSetted && useFirstAsInitVal)
                {
                    //this should be first time set
                    isSetted = true;
                    ApplyNewValue((int)obj);
                }
                targetValue = (int)obj;
                lastSetNewValueTime = NowTime;
            }
        }
        else
        {
            MyDebug.Debug.LogError("RollTextBinding need bind int type!");
        }
    }

    //算出下步的roll值
    private int CalcStep(int _from, int _to)
    {
        int ret = 0;
        // For one second after each new target, every tick moves by 1 toward it, so small changes
        // count up visibly. After that, the step grows with the gap.
        if (NowTime - lastSetNewValueTime < 1.0f) //值变动后的1秒内 每帧变1
        {
            ret = _to > _from ? 1 : -1;	//小数点上的设定
        }
        else
        {
            int delta = _to - _from;
            int absDelta = Mathf.Abs(delta);
            int step = 1;
            // Finds the largest of 1, 11, 111, ... that is no more than the gap. Example: a gap of
            // 5000 gives 1111, because 11111 would overshoot.
            while (absDelta >= ret + step)
            {
                ret += step;
                step *= 10;
            }
            if (_to < _from)
            {
                //目标值比原值低　负数
                ret = -ret;
            }
        }
        return ret;
    }

    float NowTime
    {
        get
        {
            if (ignoreTimeScale)
            {
                // Unscaled real time keeps advancing when Time.timeScale is zero.
                return Time.realtimeSinceStartup;
            }
            return Time.time;
        }
    }

    protected virtual void ApplyNewValue(int newValue)
    {
        if (_UiLabelReceiver != null)
        {
            switch (displayType)
            {
                case (DisplayType.Integer):
                    {
                        if (sign && newValue > 0)
                        {
                            _UiLabelReceiver.text = "+" + newValue.ToString();
                        }
                        else
                        {
                            _UiLabelReceiver.text = newValue.ToString();
                        }
                    }
                    break;
                case (DisplayType.Time):
                    {
                        if (sign && newValue > 0)
                        {
                            _UiLabelReceiver.text = "+" + Utils.SecondToMinSecFormate(newValue);
                        }
                        else
                        {
                            _UiLabelReceiver.text = Utils.SecondToMinSecFormate(newValue);
                        }
                    }
                    break;
                case (DisplayType.Percentage):
                    {

                        if (sign && newValue > 0)
                        {
                            _UiLabelReceiver.text = "+" + newValue.ToString() + "%";
                        }
                        else
                        {
                            _UiLabelReceiver.text = newValue.ToString() + "%";
                        }
                    }
                    break;
            }
            // The shown value is recorded only when a label exists, so the target comparison in
            // Update stays in step with the label.
            curValue = newValue;
        }
    }

    public enum DisplayType
    {
        Integer,						//整数
        Time,							//时间   分:秒
        Percentage,						//百分比
    }
}
