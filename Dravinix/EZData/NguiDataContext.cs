using System;
using UIBinding;
using UnityEngine;

namespace EZData
{
	/// <summary>
	/// A context on an NGUI object: the bindings on it and below it find their properties,
	/// collections and commands by path in its data.
	/// </summary>
	public abstract class NguiDataContext : MonoBehaviour
	{
		protected abstract object GetData();

		public Property FindProperty(string path)
		{
			return UIBindingHelper.Resolve(GetData(), path) as Property;
		}

		public Collection FindCollection(string path)
		{
			return UIBindingHelper.Resolve(GetData(), path) as Collection;
		}

		public Delegate FindCommand(string path)
		{
			return UIBindingHelper.Resolve(GetData(), path) as Delegate;
		}

		/// <summary>
		/// Tells the bindings below that the data changed, so they bind again.
		/// </summary>
		protected void NotifyBindings()
		{
			foreach (IBinding binding in GetComponentsInChildren<IBinding>(true))
				binding.OnContextChange();
		}
	}
}
