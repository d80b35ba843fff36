/// <summary>
/// Extends the shared reward model with a collection of subtask status rows and a bindable career
/// status string. The career reward page rebuilds both on every refresh and binds its view to them.
/// </summary>
public class CareerRewardModel : RewardModel {
	private readonly EZData.Collection<SubtaskStatusItem> _privateSubtaskStatus = new EZData.Collection<SubtaskStatusItem>(false);

	private readonly EZData.Property<string> _privateCareerStatusProperty = new EZData.Property<string>();

	public EZData.Collection<SubtaskStatusItem> SubtaskStatus => _privateSubtaskStatus;

	public EZData.Property<string> CareerStatusProperty => _privateCareerStatusProperty;

	public string CareerStatus {
		get {
			return CareerStatusProperty.GetValue();
		}
		set {
			CareerStatusProperty.SetValue(value);
		}
	}
}
