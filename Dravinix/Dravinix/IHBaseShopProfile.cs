/*
 * Holds two plain record types with public fields and no behaviour of their own.
 */
namespace Dravinix
{
    public class DiamondRecord
    {
        public string primaryKey;

        public double firstRechargeTime;

        public int firstRwdReceived;
    }

    public class WeekendRecord
    {
        public string primaryKey;

        public int received;
    }
}
