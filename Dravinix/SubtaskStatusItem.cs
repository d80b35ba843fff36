/*
 * Data context for one subtask row: star icon, intro text, new marker, reward text and icon,
 * background colour, completed flag and a tween signal. Each value sits in a readonly EZData
 * property object, and a plain accessor reads and writes through GetValue and SetValue. The class
 * derives from EZData.Context directly, not CommonModel, so it carries only these eight values and
 * can serve as a per-item context inside a list. Whoever fills the row writes the plain accessors,
 * and bound widgets read the property objects.
 */
using UnityEngine;

public class SubtaskStatusItem : EZData.Context {
	
	/// <summary>
	/// Readonly, so the object a widget binds to never changes for the life of the item and later
	/// writes reach it.
	/// </summary>
	private readonly EZData.Property<string> _privateStarIconProperty = new EZData.Property<string>();
	
    private readonly EZData.Property<string> _privateSubtaskIntroProperty = new EZData.Property<string>();
	
    private readonly EZData.Property<bool> _privateIsNewProperty = new EZData.Property<bool>();
	
    private readonly EZData.Property<string> _privateRewardProperty = new EZData.Property<string>();
	
    private readonly EZData.Property<string> _privateRewardIconProperty = new EZData.Property<string>();
	
    /// <summary>
    /// Holds a UnityEngine Color rather than a sprite name, so the widget can tint the row
    /// directly.
    /// </summary>
    private readonly EZData.Property<Color> _privateBackgroundColorProperty = new EZData.Property<Color>();
	
    private readonly EZData.Property<bool> _privateIsCompletedProperty = new EZData.Property<bool>();
	
    /// <summary>
    /// Held as a bool property like the other flags; the view reads whatever value was last written
    /// through TweenSignal.
    /// </summary>
    private readonly EZData.Property<bool> _privateTweenSignalProperty = new EZData.Property<bool>();
    
    /// <summary>
    /// Binding handle for the star icon name; views hold this object, not the string.
    /// </summary>
    public EZData.Property<string> StarIconProperty
    {
        get
        {
            return this._privateStarIconProperty;
        }
    }
	
    /// <summary>
    /// Setting StarIcon is the same as calling SetValue on StarIconProperty.
    /// </summary>
    public string StarIcon
    {
        get
        {
            return this.StarIconProperty.GetValue();
        }
        set
        {
            this.StarIconProperty.SetValue(value);
        }
    }
    
    public EZData.Property<string> SubtaskIntroProperty
    {
        get
        {
            return this._privateSubtaskIntroProperty;
        }
    }
	
    public string SubtaskIntro
    {
        get
        {
            return this.SubtaskIntroProperty.GetValue();
        }
        set
        {
            this.SubtaskIntroProperty.SetValue(value);
        }
    }
    
    public EZData.Property<bool> IsNewProperty
    {
        get
        {
            return this._privateIsNewProperty;
        }
    }
	
    /// <summary>
    /// Read and written through IsNewProperty, so a change made through either route is seen by
    /// both.
    /// </summary>
    public bool IsNew
    {
        get
        {
            return this.IsNewProperty.GetValue();
        }
        set
        {
            this.IsNewProperty.SetValue(value);
        }
    }
    
    public EZData.Property<string> RewardProperty
    {
        get
        {
            return this._privateRewardProperty;
        }
    }
	
    public string Reward
    {
        get
        {
            return this.RewardProperty.GetValue();
        }
        set
        {
            this.RewardProperty.SetValue(value);
        }
    }
    
    public EZData.Property<string> RewardIconProperty
    {
        get
        {
            return this._privateRewardIconProperty;
        }
    }
	
    public string RewardIcon
    {
        get
        {
            return this.RewardIconProperty.GetValue();
        }
        set
        {
            this.RewardIconProperty.SetValue(value);
        }
    }
    
    public EZData.Property<Color> BackgroundColorProperty
    {
        get
        {
            return this._privateBackgroundColorProperty;
        }
    }
	
    /// <summary>
    /// Colour values go through the property like the strings and flags do, so a changed tint is
    /// read from BackgroundColorProperty.
    /// </summary>
    public Color BackgroundColor
    {
        get
        {
            return this.BackgroundColorProperty.GetValue();
        }
        set
        {
            this.BackgroundColorProperty.SetValue(value);
        }
    }
    
    public EZData.Property<bool> IsCompletedProperty
    {
        get
        {
            return this._privateIsCompletedProperty;
        }
    }
	
    public bool IsCompleted
    {
        get
        {
            return this.IsCompletedProperty.GetValue();
        }
        set
        {
            this.IsCompletedProperty.SetValue(value);
        }
    }
    
    public EZData.Property<bool> TweenSignalProperty
    {
        get
        {
            return this._privateTweenSignalProperty;
        }
    }
	
    public bool TweenSignal
    {
        get
        {
            return this.TweenSignalProperty.GetValue();
        }
        set
        {
            this.TweenSignalProperty.SetValue(value);
        }
    }
	
}
