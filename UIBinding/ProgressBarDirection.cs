namespace UIBinding
{
	/// <summary>
	/// The way a progress bar fills.
	/// </summary>
	public enum ProgressBarDirection
	{
		LeftToRight,
		TopToBottom,
	}
}
