using UnityEngine;
namespace UIBinding
{
	/// <summary>
	/// Base of the bindings: while enabled it is bound to what Path names in the nearest context
	/// among its object's parents; it lets go when disabled or destroyed. A path that names
	/// nothing leaves it unbound.
	/// </summary>
	public abstract class AbstractBinding : MonoBehaviour
	{
		public string Path = "";
		protected abstract void Bind (object target);
		protected abstract void Unbind ();
		protected virtual void OnValidate ()
		{
		}
		void OnEnable ()
		{
			Rebind ();
		}
		void OnDisable ()
		{
			Unbind ();
		}
		public virtual void OnDestroy ()
		{
			Unbind ();
		}
		/// <summary>
		/// Binds again, e.g. after the context's data changed.
		/// </summary>
		public void Rebind ()
		{
			Unbind ();
			if (isActiveAndEnabled) {
				MonoBehaviourContext context = MonoBehaviourContext.Find (transform);
				if (context != null) {
					Bind (UIBindingHelper.Resolve (context.Source, Path));
				}
			}
		}
	}
}
