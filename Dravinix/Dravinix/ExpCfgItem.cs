/*
 * Value-type row of experience config, so copies are independent and any unassigned field is zero.
 */
namespace Dravinix
{
    public struct ExpCfgItem
    {
        public int exp;
        public int dailyGold;
        public int ese;
    }
}
