namespace UIBinding
{
	/// <summary>
	/// A UGUI page or panel that is its own context.
	/// </summary>
	public class UGUIMonoContext : MonoBehaviourContext
	{
		protected virtual void Awake ()
		{
		}
	}
}
