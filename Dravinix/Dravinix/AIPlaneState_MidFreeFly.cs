/*
 * Reuses the targeted free-fly behaviour unchanged, under its own state type.
 */
namespace Dravinix
{
	public class AIPlaneState_MidFreeFly : AIPlaneState_WithTargetFreeFly
	{
		protected override AIPlaneStateType GetStateType() {
			return AIPlaneStateType.MidFreeFly;
		}

	}
}
