namespace EZData
{
	/// <summary>
	/// A component that is its own context.
	/// </summary>
	public class MonoBehaviourContext : NguiDataContext
	{
		protected override object GetData()
		{
			return this;
		}
	}
}
