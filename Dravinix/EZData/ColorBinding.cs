/*
 * Binds a Color property from the data context and hands each change to the subclass through
 * ApplyNewValue; SetValue writes back into the property without that write echoing into
 * ApplyNewValue again.
 */
using EZData;
using UnityEngine;

namespace EZData
{
	public abstract class ColorBinding : BaseBinding
	{
		private Property<Color> property;

		protected abstract void ApplyNewValue(Color newValue);

		protected override void Unbind()
		{
			if (property != null)
			{
				property.OnChange -= OnChange;
				property = null;
			}
		}

		protected override void Bind()
		{
			NguiDataContext context = GetContext(Path);
			// With no context, a warning is logged and nothing is bound, so OnChange would only
			// ever apply white.
			if(context == null)
			{
				Debug.LogWarning("ModelView is null");
				return;
			}
			object prop = context.FindProperty(Path);
			// A property of any type other than Color is ignored and leaves the binding unbound.
			if (prop != null && prop is Property<Color>)
				property = prop as Property<Color>;

			if (property != null)
				property.OnChange += OnChange;
		}
		protected void SetValue(Color newValue)
		{   
			// Setting ignoreChanges around the write makes the OnChange raised by the property's
			// own change return early.
			ignoreChanges = true;
			if (property != null)
			property.SetValue(newValue);
			ignoreChanges = false;
		}
		
		private Color GetValue()
		{
			if(property != null)
				return property.GetValue();
			// White is the fallback value when no property is bound.
			return Color.white;
		}

		protected override sealed void OnChange()
		{
			if (ignoreChanges)
				return;            
			
			ApplyNewValue(GetValue());
		}
	}
}
