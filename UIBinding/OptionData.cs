namespace UIBinding
{
	/// <summary>
	/// One dropdown option: its text and the sprite path that the sprite loader loads.
	/// </summary>
	public class OptionData
	{
		public string Text;
		public string Sprite;
		public OptionData (string text)
		{
			Text = text;
		}
	}
}
