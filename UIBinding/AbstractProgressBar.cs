namespace UIBinding
{
	/// <summary>
	/// A progress bar driven by a bound number; subclasses show Value.
	/// </summary>
	public abstract class AbstractProgressBar : NumericBinding
	{
		public ProgressBarDirection Direction;
		protected float _value;
		public virtual float Value {
			get { return _value; }
			set { _value = value; }
		}
		protected override void ApplyNewValue (double val)
		{
			Value = (float)val;
		}
	}
}
