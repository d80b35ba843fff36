namespace Dravinix
{
    /// <summary>
    /// Crosses in front of the target from its right to its left.
    /// </summary>
    public class AIPlaneState_FitBeCannonHitR2L : AIPlaneState_FitBeCannonHitL2R
    {
        protected override int Direction
        {
            get { return -1; }
        }

        protected override AIPlaneStateType GetStateType()
        {
            return AIPlaneStateType.FitBeCannonHitR2L;
        }
    }
}
