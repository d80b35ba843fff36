/// <summary>
/// Adds a bindable string for the play-again button background to the shared reward model; the
/// plain property reads and writes through that EZData property.
/// </summary>
public class AntiWarshipRewardModel : RewardModel {
	private readonly EZData.Property<string> _privatePlayAgainBtnBgProperty = new EZData.Property<string>();

	public EZData.Property<string> PlayAgainBtnBgProperty => _privatePlayAgainBtnBgProperty;

	public string PlayAgainBtnBg {
		get {
			return PlayAgainBtnBgProperty.GetValue();
		}
		set {
			PlayAgainBtnBgProperty.SetValue(value);
		}
	}
}
