/*
 * Keeps each display string in its own UIBinding property object, so a view bound to this row
 * reads through the getters and every write goes through that object's SetValue; pType is a plain
 * field beside them.
 */
using UIBinding;
using UnityEngine;

namespace VelviVo
{
	using Dravinix;
	/// <summary>
	/// Holds one plane attribute row: the base value, the tech bonus and the equipment bonus as
	/// display strings.
	/// </summary>
	public class PlaneAttrDetailContext : ItemContext
	{
		#region 属性
		/// <summary>
		/// A plain field with no binding property behind it, so assigning it does not go through
		/// SetValue.
		/// </summary>
		public ParameterType pType;
		#region _BasicStr
		/// <summary>
		/// Readonly, so the property object lasts as long as the row and only its value changes.
		/// </summary>
		private readonly UIBinding.Property< string > _privateBasicStrProperty = new UIBinding.Property< string >();
		public string BasicStr
		{
			get
			{
				return _privateBasicStrProperty.GetValue();
			}
			set
			{
				_privateBasicStrProperty.SetValue (value, false);
			}
		}
		#endregion
		#region _TechAddStr
		private readonly UIBinding.Property< string > _privateTechAddStrProperty = new UIBinding.Property< string >();
		public string TechAddStr
		{
			get
			{
				return _privateTechAddStrProperty.GetValue();
			}
			set
			{
				_privateTechAddStrProperty.SetValue (value, false);
			}
		}
		#endregion
		#region _EquipAddStr
		private readonly UIBinding.Property< string > _privateEquipAddStrProperty = new UIBinding.Property< string >();
		public string EquipAddStr
		{
			get
			{
				return _privateEquipAddStrProperty.GetValue();
			}
			set
			{
				_privateEquipAddStrProperty.SetValue (value, false);
			}
		}
		#endregion

		#endregion
	}
}
