/*
 * Holds the display data for one reward plane entry in a list item. There are four text properties
 * and one float property, and each setter passes false to SetValue. planeId sits beside them as a
 * plain field.
 */
using UIBinding;
using UnityEngine;

namespace VelviVo
{
	public class RewardPlaneContext : ItemContext
	{
		/// <summary>
		/// This is a public field, not a Property, so assigning it does not go through SetValue as
		/// the values below do.
		/// </summary>
		public int planeId;

		private readonly Property<string> _privateBgIconProperty = new Property<string>();

		private readonly Property<string> _privatePlaneIconProperty = new Property<string>();

		private readonly Property<string> _privatePlaneNameProperty = new Property<string>();

		private readonly Property<string> _privateCatIconProperty = new Property<string>();

		/// <summary>
		/// The power uses a FloatProperty, while the other values are held as strings.
		/// </summary>
		private readonly FloatProperty _privatePlanePowerProperty = new FloatProperty();

		public string BgIcon
		{
			get
			{
				return _privateBgIconProperty.GetValue();
			}
			set
			{
				_privateBgIconProperty.SetValue(value, false);
			}
		}

		public string PlaneIcon
		{
			get
			{
				return _privatePlaneIconProperty.GetValue();
			}
			set
			{
				_privatePlaneIconProperty.SetValue(value, false);
			}
		}

		public string PlaneName
		{
			get
			{
				return _privatePlaneNameProperty.GetValue();
			}
			set
			{
				_privatePlaneNameProperty.SetValue(value, false);
			}
		}

		public string CatIcon
		{
			get
			{
				return _privateCatIconProperty.GetValue();
			}
			set
			{
				_privateCatIconProperty.SetValue(value, false);
			}
		}

		public float PlanePower
		{
			get
			{
				return _privatePlanePowerProperty.GetValue();
			}
			set
			{
				_privatePlanePowerProperty.SetValue(value, false);
			}
		}

		public RewardPlaneContext()
			: base()
		{
		}
	}
}
