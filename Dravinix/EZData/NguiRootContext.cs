namespace EZData
{
	/// <summary>
	/// The context of a page: its data is the Context that the page's logic sets.
	/// </summary>
	public class NguiRootContext : NguiDataContext
	{
		private Context context;

		public void SetContext(Context context)
		{
			this.context = context;
			NotifyBindings();
		}

		protected override object GetData()
		{
			return context;
		}
	}
}
