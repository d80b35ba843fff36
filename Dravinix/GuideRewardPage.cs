/*
 * Shows the reward granted by a guide script: OnBringIn copies message, gold, diamond and
 * powerFragment from the parameter table into EZData properties that the page's UI can bind to,
 * and OnTapAccept hides the page.
 */
using System.Collections;

using EZData;

/// <summary>
/// 奖励页面，用于显示通过剧本获得的奖励。
/// </summary>
public class GuideRewardPage : BasePage
{
    /// <summary>
    /// Each value pairs a Property for binding with a plain accessor that reads and writes through
    /// it.
    /// </summary>
    private readonly Property<int> _privateGoldValProperty = new Property<int>();
    public Property<int> GoldValProperty { get { return _privateGoldValProperty; } }
    public int GoldVal {
        get {
            return GoldValProperty.GetValue();
        }

        set {
            GoldValProperty.SetValue(value);
        }
    }

    private readonly Property<int> _privateDiamondValProperty = new Property<int>();
    public Property<int> DiamondValProperty { get { return _privateDiamondValProperty; } }
    public int DiamondVal {
        get {
            return DiamondValProperty.GetValue();
        }

        set {
            DiamondValProperty.SetValue(value);
        }
    }

    private readonly Property<int> _privatePowerFragmentValProperty = new Property<int>();
    public Property<int> PowerFragmentValProperty { get { return _privatePowerFragmentValProperty; } }
    public int PowerFragmentVal {
        get {
            return PowerFragmentValProperty.GetValue();
        }

        set {
            PowerFragmentValProperty.SetValue(value);
        }
    }

    private readonly Property<string> _privateMessageProperty = new Property<string>();
    public Property<string> MessageProperty { get { return _privateMessageProperty; } }
    public string Message {
        get {
            return MessageProperty.GetValue();
        }

        set {
            MessageProperty.SetValue(value);
        }
    }
    
    public override void OnCreate(Hashtable param)
    {
        
    }

    public override void OnBringIn(Hashtable param)
    {
        base.OnBringIn(param);
        // A missing "message" key yields null, because Hashtable returns null for absent keys; the
        // three counts fall back to 0.
        Message = (string)param["message"];
        GoldVal = GetParamFromTable(param, "gold", 0);
        DiamondVal = GetParamFromTable(param, "diamond", 0);
        PowerFragmentVal = GetParamFromTable(param, "powerFragment", 0);
    }

    /// <summary>
    /// Present values must be boxed ints: a long, float or string under the key makes the unboxing
    /// cast throw InvalidCastException.
    /// </summary>
    private int GetParamFromTable(Hashtable param, string key, int defaultVal = 0)
    {
        if (param.ContainsKey(key))
            return (int)param[key];
        else
            return defaultVal;
    }

    public void OnTapAccept()
    {
        Hide();
    }
}
