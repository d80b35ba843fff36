namespace EZData
{
	/// <summary>
	/// The context of one list item object; the list gives it the item at realIndex.
	/// </summary>
	public class ItemDataContext : NguiDataContext
	{
		private Context context;

		public void SetContext(Context context, int realIndex)
		{
			if (this.context == context)
				return;
			this.context = context;
			NotifyBindings();
		}

		protected override object GetData()
		{
			return context;
		}
	}
}
