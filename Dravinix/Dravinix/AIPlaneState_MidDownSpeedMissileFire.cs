/*
 * Reuses the mid-range missile-fire behaviour unchanged, under its own state type.
 */
namespace Dravinix
{
	public class AIPlaneState_MidDownSpeedMissileFire : AIPlaneState_MidMissileFire
	{
		protected override AIPlaneStateType GetStateType() {
			return AIPlaneStateType.MidDownSpeedMissileFire;
		}

	}
}
