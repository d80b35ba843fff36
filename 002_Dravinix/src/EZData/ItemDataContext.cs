namespace EZData
{
	/// <summary>
	/// The context of one list item object; the list gives it the item at RealIndex.
	/// </summary>
	public class ItemDataContext : NguiDataContext
	{
		private Context context;
		public int RealIndex;

		public void SetContext(Context context, int realIndex)
		{
			RealIndex = realIndex;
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
