using System;
using UnityEngine;

namespace EZData
{
	/// <summary>
	/// Base of the NGUI bindings: while enabled it is bound to what Path names in the nearest
	/// context among its object's parents; it lets go when disabled or destroyed.
	/// </summary>
	public abstract class BaseBinding : MonoBehaviour, IBinding
	{
		public string Path = "";
		/// <summary>
		/// Set while the binding writes its own value back, so that change is not applied again.
		/// </summary>
		protected bool ignoreChanges;
		private bool started;

		protected abstract void Bind();

		protected abstract void Unbind();

		protected virtual void OnChange()
		{
		}

		public void OnContextChange()
		{
			Unbind();
			if (!started || !isActiveAndEnabled)
				return;
			Bind();
			OnChange();
		}

		private void Start()
		{
			started = true;
			OnContextChange();
		}

		private void OnEnable()
		{
			if (started)
				OnContextChange();
		}

		private void OnDisable()
		{
			Unbind();
		}

		private void OnDestroy()
		{
			Unbind();
		}

		/// <summary>
		/// The nearest context on the object or one of its parents.
		/// </summary>
		protected NguiDataContext GetContext(string path)
		{
			for (Transform t = transform; t != null; t = t.parent)
			{
				NguiDataContext context = t.GetComponent<NguiDataContext>();
				if (context != null)
					return context;
			}
			return null;
		}

		protected Property FillTextProperties(string path)
		{
			NguiDataContext context = GetContext(path);
			return context != null ? context.FindProperty(path) : null;
		}

		/// <summary>
		/// The property at path when it holds a number.
		/// </summary>
		protected Property FillNumericProperties(string path)
		{
			Property property = FillTextProperties(path);
			object value = property != null ? property.GetRawValue() : null;
			return value is IConvertible && !(value is string) && !(value is bool) ? property : null;
		}

		protected object GetTextValue(Property property)
		{
			return property != null ? property.GetRawValue() : null;
		}

		protected void SetTextValue(Property property, string value)
		{
			if (property != null)
				property.SetRawValue(value);
		}

		protected double GetNumericValue(Property property)
		{
			return property != null ? Convert.ToDouble(property.GetRawValue()) : 0;
		}

		protected void SetNumericValue(Property property, double value)
		{
			if (property != null)
				property.SetRawValue(value);
		}
	}
}
