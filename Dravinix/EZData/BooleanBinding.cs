/*
 * Turns a bound property of bool, numeric or string type into one boolean: a direct bool read, a
 * string emptiness test, or a numeric comparison against reference values. Bind resolves the
 * property through the data context and subscribes OnChange, Unbind unsubscribes it, and every
 * change passes the optional inverted result to the subclass's ApplyNewValue.
 */
using System;
using EZData;
using UnityEngine;

namespace EZData
{
	public abstract class BooleanBinding : BaseBinding
	{
		public enum CHECK_TYPE
		{
			BOOLEAN,
			EQUAL_TO_REFERENCE,
			GREATER_THAN_REFERENCE,
			LESS_THAN_REFERENCE,
			BETWEEN,
			EMPTY
		}
		
		/// <summary>
		/// Held as the non-generic base so one field can carry any of the supported
		/// Property&lt;T&gt; types.
		/// </summary>
		private Property property;
		public CHECK_TYPE CheckType;
		public double Reference;
		public double ReferenceMax;
		public double ReferenceMin;
		public bool DefaultValue;
		public bool Invert;

		protected abstract void ApplyNewValue(bool newValue);
		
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
			if (context != null)
			{
				object prop = context.FindProperty(Path);
				if(prop != null)
				{
					// Only these eight value types are accepted; a property of any other type
					// leaves the field unassigned and nothing is subscribed.
					if(prop is Property<bool>)
						property = prop as Property<bool>;
					else if (prop is Property<int>)
						property = prop as Property<int>;
					else if (prop is Property<float>)
						property = prop as Property<float>;
					else if (prop is Property<double>)
						property = prop as Property<double>;
					else if (prop is Property<long>)
						property = prop as Property<long>;
					else if (prop is Property<short>)
						property = prop as Property<short>;
					else if (prop is Property<byte>)
						property = prop as Property<byte>;
					else if (prop is Property<string>)
						property = prop as Property<string>;
				}
			}
			
			if (property != null)
				property.OnChange += OnChange;
		}
		
		protected override void OnChange()
		{
			if (ignoreChanges)
				return;

			
			// DefaultValue is used when no property is bound or when its type does not fit the
			// chosen CheckType, e.g. BOOLEAN against an int property.
			bool _newVal = DefaultValue;
			
			if (property != null)
			{
				if (CheckType == CHECK_TYPE.BOOLEAN)
				{
					if(property is Property<bool>)
					{
						_newVal = (property as Property<bool>).GetValue();
					}
					
				}
				else if (CheckType == CHECK_TYPE.EMPTY)
				{
					if(property is Property<string>)
					{
						_newVal = string.IsNullOrEmpty((property as Property<string>).GetValue());
					}
				}
				else
				{
					// Stays 0 for bool and string properties, so numeric checks on them compare 0
					// against the references.
					double propertyVal = 0;

					if(property is Property<int>)
					{
						propertyVal = (property as Property<int>).GetValue();
					}
					else if(property is Property<float>)
					{
						propertyVal = (property as Property<float>).GetValue();
					}
					else if(property is Property<double>)
					{
						propertyVal = (property as Property<double>).GetValue();
					}
					else if(property is Property<long>)
					{
						propertyVal = (property as Property<long>).GetValue();
					}
					else if(property is Property<short>)
					{
						propertyVal = (property as Property<short>).GetValue();
					}
					else if(property is Property<byte>)
					{
						propertyVal = (property as Property<byte>).GetValue();
					}

					switch (CheckType)
					{
						case CHECK_TYPE.EQUAL_TO_REFERENCE:
							_newVal = Math.Abs(propertyVal - Reference) < Single.Epsilon;
							break;
						
						case CHECK_TYPE.GREATER_THAN_REFERENCE:
							_newVal = propertyVal > Reference;
							break;
						
						case CHECK_TYPE.LESS_THAN_REFERENCE:
							_newVal = propertyVal < Reference;
							break;
						
						case CHECK_TYPE.BETWEEN:
							// Both bounds are exclusive: with ReferenceMin 0 and ReferenceMax 10,
							// a value of 10 gives false and 9.5 gives true.
							_newVal = propertyVal < ReferenceMax && propertyVal > ReferenceMin;
							break;
					}
				}
			}
			// Invert is applied last, so it also flips DefaultValue; for example, an int of 7 with
			// GREATER_THAN_REFERENCE and Reference 5 gives true, and the subclass receives false.
			ApplyNewValue(Invert ? !_newVal : _newVal);
		}
		
		/// <summary>
		/// Runs when inspector values change and logs an error on the object when the BETWEEN range
		/// is reversed, since no value could then fall inside it.
		/// </summary>
		private void OnValidate()
		{
			if (ReferenceMax < ReferenceMin)
			{
				UnityEngine.Debug.LogError("impossible", this.gameObject);
			}
		}
	}
	
}
