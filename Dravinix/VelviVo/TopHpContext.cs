/*
 * Binds one unit's health fraction and a teammate flag for a top-of-screen HP entry. Setup stores
 * the unit, sets IsMate from its camp and takes an immediate HP reading. Later Update calls copy
 * the unit's HPProgress again.
 */
using Photon;
using UIBinding;

namespace VelviVo
{
	public class TopHpContext : ItemContext
	{
		/// <summary>
		/// HPProgress property.
		/// </summary>
		private readonly FloatProperty _privateHPProgressProperty =
			new FloatProperty();


		/// <summary>
		/// IsMate property.
		/// </summary>
		private readonly BoolProperty _privateIsMateProperty =
			new BoolProperty();


		private Unit _unit;
		
		/// <summary>
		/// HPProgress property.
		/// </summary>
		public float HPProgress
		{
			get { return _privateHPProgressProperty.GetValue(); }
			set { _privateHPProgressProperty.SetValue(value); }
		}

		/// <summary>
		/// IsMate property.
		/// </summary>
		public bool IsMate
		{
			get { return _privateIsMateProperty.GetValue(); }
			set { _privateIsMateProperty.SetValue(value); }
		}
		
		
		public void Setup(Unit unit)
		{
			_unit = unit;
			IsMate = Dravinix.BattleContext.IsPlayerTeamate(unit.Camp);
			
			Update();
		}


		public void Update()
		{
			// Before Setup the unit is null, so HPProgress keeps its previous value.
			if (_unit != null)
			{
				HPProgress = _unit.HPProgress;
			}
		}
	}
}
