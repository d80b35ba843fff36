/*
 * Holds one achievement's display state as property objects, such as start count, progress,
 * progress text, description, reward amount, whether the reward can be claimed and whether the
 * achievement is complete, plus its id. ClickReceive handles a claim: it clears the claimable flag
 * first, sends the claim request with the id, shows a reward popup and plays a sound only when the
 * request call returned true. The popup reads the reward from the achievement data manager by id,
 * not from the Reward property on this item.
 */
using Dravinix;
using EZData;
using LitJson;
using MyDebug;

public class AchievementModelItem : CommonItemModel {

	/// <summary>
	/// Each plain accessor below reads and writes through its matching Property object, so the
	/// value and the Property object stay the same.
	/// </summary>
	readonly Property<int> _privateStartNumProperty = new Property<int>();
	public Property<int> StartNumProperty
	{
		get { return _privateStartNumProperty; }
	}
	public int StartNum { get { return StartNumProperty.GetValue(); } set { StartNumProperty.SetValue(value); } }

	readonly Property<float> _privateProgressProperty = new Property<float>();
	public Property<float> ProgressProperty
	{
		get { return _privateProgressProperty; }
	}
	public float Progress { get { return ProgressProperty.GetValue(); } set { ProgressProperty.SetValue(value); } }

	readonly Property<string> _privateProgressTextProperty = new Property<string>();
	public Property<string> ProgressTextProperty
	{
		get { return _privateProgressTextProperty; }
	}
	public string ProgressText { get { return ProgressTextProperty.GetValue(); } set { ProgressTextProperty.SetValue(value); } }

	readonly Property<string> _privateDescProperty = new Property<string>();
	public Property<string> DescProperty
	{
		get { return _privateDescProperty; }
	}
	public string Desc { get { return DescProperty.GetValue (); } set { DescProperty.SetValue (value); } }

	readonly Property<int> _privateRewardProperty = new Property<int>();
	public Property<int> RewardProperty
	{
		get { return _privateRewardProperty; }
	}
	public int Reward { get { return RewardProperty.GetValue (); } set { RewardProperty.SetValue (value); } }

	readonly Property<bool> _privateCanReceiveRewardProperty = new Property<bool> ();
	public Property<bool> CanReceiveRewardProperty {
		get { return _privateCanReceiveRewardProperty; }
	}
	public bool CanReceiveReward { get { return CanReceiveRewardProperty.GetValue(); } set { CanReceiveRewardProperty.SetValue(value); } }

	readonly Property<bool> _privateAchievementCompletedProperty = new Property<bool>();
	public Property<bool> AchievementCompletedProperty
	{
		get { return _privateAchievementCompletedProperty; }
	}
	public bool AchievementCompleted { get { return AchievementCompletedProperty.GetValue (); } set { AchievementCompletedProperty.SetValue (value); } }
		
	public string AchievementId{ get; set; }

	public void ClickReceive(){
		if (CanReceiveReward) {
			// Cleared before the request, so a repeated click finds the flag false and does
			// nothing.
			CanReceiveReward = false;

			// The request and the popup both use this one copy of the id.
			string strCachedAchievementID = AchievementId;
			bool isRequestOk = MonoSingleton<Client>.inst.Request ("ReceiveAchievmentReward", new object[]{strCachedAchievementID});
			
			// The popup is shown whether or not the request call returned true.
			PopAwardPage(strCachedAchievementID);
			
			if (isRequestOk) {
				UnitsAudioHelper.PlayeUIClip ("ReceiveAchi");
			}
		}
	}

	//---------------------------------------------------------
	void PopAwardPage( string achievementId )
	{
		Debug.Log( "PopAwardPage >>> " + achievementId );

		Achievement thisAchievement = DataMgrSingleton<AchievementDataMgr>.Inst.GetAchievement( achievementId );

		string title = MonoBehaviourSingleton<LanguageManager>.inst.GetValue( "Congratulations" );
		// The reward amount is passed as an argument to the localized "ReceiveDiamond" text.
		string hintMessage = MonoBehaviourSingleton<LanguageManager>.inst.GetValue( "ReceiveDiamond", thisAchievement.reward );
		string costValue = thisAchievement.reward.ToString();
		// The popup always shows the diamond cost sprite.
		string costSprite = UIDataUtils.GetCostSprite( CostType.diamond );
		MonoSingleton<PageController>.inst.ShowReceiveAwardPage( title, hintMessage, costValue, costSprite );
	}
}
