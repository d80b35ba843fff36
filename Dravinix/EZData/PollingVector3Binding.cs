using UnityEngine;

namespace EZData
{
	/// <summary>
	/// A two-way binding to a Vector3 of a component: the property's value is applied to it, and
	/// each frame a changed component value is written back to the property.
	/// </summary>
	public abstract class PollingVector3Binding : BaseBinding
	{
		private Property<Vector3> property;
		private Vector3 lastValue;

		protected abstract Vector3 GetValue();

		protected abstract void ApplyNewPollingValue(Vector3 value);

		protected override void Bind()
		{
			NguiDataContext context = GetContext(Path);
			if (context != null)
				property = context.FindProperty(Path) as Property<Vector3>;
			if (property != null)
				property.OnChange += OnChange;
		}

		protected override void Unbind()
		{
			if (property != null)
			{
				property.OnChange -= OnChange;
				property = null;
			}
		}

		protected override void OnChange()
		{
			if (ignoreChanges || property == null)
				return;
			lastValue = property.GetValue();
			ApplyNewPollingValue(lastValue);
		}

		private void Update()
		{
			if (property == null)
				return;
			Vector3 value = GetValue();
			if (value != lastValue)
			{
				lastValue = value;
				ignoreChanges = true;
				property.SetValue(value);
				ignoreChanges = false;
			}
		}
	}
}
