/*
 * Bindable item context for one subtask row, holding its description, reward text and icon, plus
 * new, completed and tween flags. Each property keeps its value in a readonly binding field and
 * reads and writes it through GetValue and SetValue(value, false).
 */
namespace VelviVo
{
	public class SubtaskStatusContext : UIBinding.ItemContext
	{
		private readonly UIBinding.Property<string> _privateSubtaskIntroProperty = new UIBinding.Property<string>();
		public string SubtaskIntro
		{
			get { return _privateSubtaskIntroProperty.GetValue(); }
			set { _privateSubtaskIntroProperty.SetValue(value, false); }
		}

		/// <summary>
		/// IsNew, IsCompleted and TweenSignal start at the BoolProperty default, since none of them
		/// is given an initial value.
		/// </summary>
		private readonly UIBinding.BoolProperty _privateIsNewProperty = new UIBinding.BoolProperty();
		public bool IsNew
		{
			get
			{
				return _privateIsNewProperty.GetValue();
			}
			set
			{
				_privateIsNewProperty.SetValue(value, false);
			}
		}

		private readonly UIBinding.Property<string> _privateRewardProperty = new UIBinding.Property<string>();
		public string Reward
		{
			get { return _privateRewardProperty.GetValue(); }
			set { _privateRewardProperty.SetValue(value, false); }
		}

		private readonly UIBinding.Property<string> _privateRewardIconProperty = new UIBinding.Property<string>();
		public string RewardIcon
		{
			get { return _privateRewardIconProperty.GetValue(); }
			set { _privateRewardIconProperty.SetValue(value, false); }
		}

		private readonly UIBinding.BoolProperty _privateIsCompletedProperty = new UIBinding.BoolProperty();
		public bool IsCompleted
		{
			get
			{
				return _privateIsCompletedProperty.GetValue();
			}
			set
			{
				_privateIsCompletedProperty.SetValue(value, false);
			}
		}

		/// <summary>
		/// TweenSignal is only a bool exposed for binding; nothing in this class reads or sets it.
		/// </summary>
		private readonly UIBinding.BoolProperty _privateTweenSignalProperty = new UIBinding.BoolProperty();
		public bool TweenSignal
		{
			get
			{
				return _privateTweenSignalProperty.GetValue();
			}
			set
			{
				_privateTweenSignalProperty.SetValue(value, false);
			}
		}
	}

}
