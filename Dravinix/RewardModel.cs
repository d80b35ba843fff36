/*
 * Bindable base model for end-of-game reward screens: wave, armor left, cannon hit rate, game
 * time, reward amounts, the experience icon name and a score. Each value lives in a readonly
 * EZData property object that the view binds to. A plain accessor beside each one reads and writes
 * through GetValue and SetValue. Subclasses such as SurvivalRewardModel add their own fields in
 * the same pattern. The reward pages fill these values once per bring-in.
 */
using UnityEngine;

public class RewardModel : CommonModel 
{
    /// <summary>
    /// Kept as text: the survival page stores the highest wave as a string, not a number.
    /// </summary>
    private readonly EZData.Property<string> _privateWaveProperty = new EZData.Property<string>();
    /// <summary>
    /// The fields are readonly, so the object a view binds to stays the same for the model's
    /// lifetime, and later writes reach every holder of it.
    /// </summary>
    private readonly EZData.Property<int> _privateArmorRemainProperty = new EZData.Property<int>();
    private readonly EZData.Property<int> _privateCannonHitRateProperty = new EZData.Property<int>();
    /// <summary>
    /// The pages fill this by casting the fight timer to int, which drops any fractional part.
    /// </summary>
    private readonly EZData.Property<int> _privateGameTimeProperty = new EZData.Property<int>();
    private readonly EZData.Property<int> _privateRewardExpProperty = new EZData.Property<int>();
    /// <summary>
    /// Filled once in the page's OnCreate and not touched by refreshes.
    /// </summary>
    private readonly EZData.Property<string> _privateExpIconNameProperty = new EZData.Property<string>();
    private readonly EZData.Property<int> _privateRewardGoldProperty = new EZData.Property<int>();
    private readonly EZData.Property<int> _privateRewardShardProperty = new EZData.Property<int>();
    private readonly EZData.Property<int> _privateRewardFragmentProperty = new EZData.Property<int>();
    /// <summary>
    /// On the survival page this holds the total crystals minus the extra bonus crystals, not the
    /// full total.
    /// </summary>
    private readonly EZData.Property<int> _privateRewardCrystalProperty = new EZData.Property<int>();

    /// <summary>
    /// Integer here; a subclass or page wanting a text score needs its own property.
    /// </summary>
    private readonly EZData.Property<int> _privateScoreProperty = new EZData.Property<int>();
    
    /// <summary>
    /// Binding handle for Wave; views bind to this object rather than to the string accessor.
    /// </summary>
    public EZData.Property<string> WaveProperty
    {
        get
        {
            return this._privateWaveProperty;
        }
    }
    
    /// <summary>
    /// Reads and writes go through the property object, so setting Wave is the same as calling
    /// SetValue on WaveProperty.
    /// </summary>
    public string Wave
    {
        get
        {
            return this.WaveProperty.GetValue();
        }
        set
        {
            this.WaveProperty.SetValue(value);
        }
    }
    
    public EZData.Property<int> ArmorRemainProperty
    {
        get
        {
            return this._privateArmorRemainProperty;
        }
    }
	
    public int ArmorRemain
    {
        get
        {
            return this.ArmorRemainProperty.GetValue();
        }
        set
        {
            this.ArmorRemainProperty.SetValue(value);
        }
    }
    
    public EZData.Property<int> CannonHitRateProperty
    {
        get
        {
            return this._privateCannonHitRateProperty;
        }
    }
	
    public int CannonHitRate
    {
        get
        {
            return this.CannonHitRateProperty.GetValue();
        }
        set
        {
            this.CannonHitRateProperty.SetValue(value);
        }
    }
    
    public EZData.Property<int> GameTimeProperty
    {
        get
        {
            return this._privateGameTimeProperty;
        }
    }
	
    public int GameTime
    {
        get
        {
            return this.GameTimeProperty.GetValue();
        }
        set
        {
            this.GameTimeProperty.SetValue(value);
        }
    }
    
    /// <summary>
    /// Survival and PvP pages copy the fight data's experience reward straight into this value.
    /// </summary>
    public EZData.Property<int> RewardExpProperty
    {
        get
        {
            return this._privateRewardExpProperty;
        }
    }
	
    public int RewardExp
    {
        get
        {
            return this.RewardExpProperty.GetValue();
        }
        set
        {
            this.RewardExpProperty.SetValue(value);
        }
    }
    
    public EZData.Property<string> ExpIconNameProperty
    {
        get
        {
            return this._privateExpIconNameProperty;
        }
    }
	
    public string ExpIconName
    {
        get
        {
            return this.ExpIconNameProperty.GetValue();
        }
        set
        {
            this.ExpIconNameProperty.SetValue(value);
        }
    }
    
    public EZData.Property<int> RewardGoldProperty
    {
        get
        {
            return this._privateRewardGoldProperty;
        }
    }
	
    public int RewardGold
    {
        get
        {
            return this.RewardGoldProperty.GetValue();
        }
        set
        {
            this.RewardGoldProperty.SetValue(value);
        }
    }
    
    public EZData.Property<int> RewardShardProperty
    {
        get
        {
            return this._privateRewardShardProperty;
        }
    }
	
    public int RewardShard
    {
        get
        {
            return this.RewardShardProperty.GetValue();
        }
        set
        {
            this.RewardShardProperty.SetValue(value);
        }
    }
    
    public EZData.Property<int> RewardFragmentProperty
    {
        get
        {
            return this._privateRewardFragmentProperty;
        }
    }
	
    public int RewardFragment
    {
        get
        {
            return this.RewardFragmentProperty.GetValue();
        }
        set
        {
            this.RewardFragmentProperty.SetValue(value);
        }
    }
    
    public EZData.Property<int> RewardCrystalProperty
    {
        get
        {
            return this._privateRewardCrystalProperty;
        }
    }
	
    public int RewardCrystal
    {
        get
        {
            return this.RewardCrystalProperty.GetValue();
        }
        set
        {
            this.RewardCrystalProperty.SetValue(value);
        }
    }
    
    public EZData.Property<int> ScoreProperty
    {
        get
        {
            return this._privateScoreProperty;
        }
    }
	
    public int Score
    {
        get
        {
            return this.ScoreProperty.GetValue();
        }
        set
        {
            this.ScoreProperty.SetValue(value);
        }
    }
    
}
