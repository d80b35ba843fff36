using UnityEngine;
namespace UIBinding
{
	/// <summary>
	/// A context on an object: the bindings on it and below it read their paths from this
	/// component's own members, or from the object that SetContext gave it (an item context).
	/// </summary>
	public class MonoBehaviourContext : MonoBehaviour
	{
		object _source;
		internal object Source {
			get { return _source ?? this; }
		}
		public void SetContext (object source)
		{
			_source = source;
			foreach (AbstractBinding binding in GetComponentsInChildren<AbstractBinding> (true)) {
				binding.Rebind ();
			}
		}
		/// <summary>
		/// The nearest context on the object or one of its parents.
		/// </summary>
		internal static MonoBehaviourContext Find (Transform transform)
		{
			for (; transform != null; transform = transform.parent) {
				MonoBehaviourContext context = transform.GetComponent<MonoBehaviourContext> ();
				if (context != null) {
					return context;
				}
			}
			return null;
		}
	}
}
