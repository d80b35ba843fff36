/*
 * Survival version of the reward model: adds the wave-complete label, whether a replay is allowed
 * and whether the run was a test flight to the shared reward fields. SurvivalRewardPage sets
 * TestFly from the battle manager and derives CanPlayAgain as its opposite, so in practice the two
 * flags differ.
 */
using UnityEngine;

public class SurvivalRewardModel : RewardModel {
    /// <summary>
    /// Holds the localized label shown beside the wave number kept in the base Wave property.
    /// </summary>
    private readonly EZData.Property<string> _privateWaveCompleteProperty = new EZData.Property<string>();
    private readonly EZData.Property<bool> _privateCanPlayAgainProperty = new EZData.Property<bool>();
	private readonly EZData.Property<bool> _privateTestFlyProperty = new EZData.Property<bool>();
	
	public EZData.Property<string> WaveCompleteProperty {
        get {
            return this._privateWaveCompleteProperty;
        }
    }
	
	public string WaveComplete {
        get {
            return this.WaveCompleteProperty.GetValue();
        }
        set {
            this.WaveCompleteProperty.SetValue(value);
        }
    }
	
	public EZData.Property<bool> CanPlayAgainProperty {
        get {
            return this._privateCanPlayAgainProperty;
        }
    }
	
	/// <summary>
	/// Only the page decides this value, as the inverse of TestFly.
	/// </summary>
	public bool CanPlayAgain {
        get {
            return this.CanPlayAgainProperty.GetValue();
        }
        set {
            this.CanPlayAgainProperty.SetValue(value);
        }
    }
	
	public EZData.Property<bool> TestFlyProperty {
        get {
            return this._privateTestFlyProperty;
        }
    }
	
	/// <summary>
	/// Copied from the battle manager's IsTestFly flag on each refresh.
	/// </summary>
	public bool TestFly {
        get {
            return this.TestFlyProperty.GetValue();
        }
        set {
            this.TestFlyProperty.SetValue(value);
        }
    }
}
