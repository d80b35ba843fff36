/*
 * Pairs a weapon star count with a level; the parameterless constructor sets both to zero.
 */
namespace Dravinix
{
    public class EquipmentRecordItem
    { 
        //x星武器
        public int star;
        //x层级
        public int level;

        public EquipmentRecordItem()
        {
            this.star = 0;
            this.level = 0;
        }

        public EquipmentRecordItem(int star, int level)
        {
            this.star = star;
            this.level = level;
        }
    }
}
