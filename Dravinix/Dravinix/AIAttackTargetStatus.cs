/*
 * Carries the target facts that AIStatePicker passes to CalcTargetDetail and then filters states
 * on: target presence, two area values and distance.
 */
namespace Dravinix
{
    public class AIAttackTargetStatus
    {
        public bool hasTarget;
        public int area_A;
        public int area_B;
        public float dis2Target;

        public override string ToString()
        {
            return string.Format("[AIAttackTargetStatus: hasTarget={0}, area_A={1}, area_B={2}, dis2Target={3}]", hasTarget, area_A, area_B, dis2Target);
        }
    }

}
