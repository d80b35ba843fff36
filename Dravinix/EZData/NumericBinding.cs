/*
 * Binds a numeric property found through the base class's numeric lookup and passes every change
 * to the subclass's ApplyNewValue as a double; SetValue writes back into the property without that
 * write echoing into ApplyNewValue again.
 */
using EZData;

namespace EZData
{
	public abstract class NumericBinding : BaseBinding
	{
		private Property property;
		
		protected abstract void ApplyNewValue(double val);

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
			// The lookup, the read and the write all go through base helpers, so the concrete
			// numeric type is hidden from this class.
			property = FillNumericProperties(Path);

			if (property != null)
				property.OnChange += OnChange;
		}

		private double GetValue()
		{
			return GetNumericValue(property);
		}
		
		protected void SetValue(double val)
		{   
			// The flag makes OnChange ignore the change event raised by this binding's own write.
			ignoreChanges = true;
			SetNumericValue(property, val);
			ignoreChanges = false;
		}

		protected override void OnChange()
		{
			if (ignoreChanges)
				return;             
			
			ApplyNewValue(GetValue());
		}
	}
}
