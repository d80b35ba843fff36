/*
 * Plane equipment slots, numbered 0 to 3 starting from Engine.
 */
namespace Dravinix
{
    public enum EquipmentType
    {
        Engine = 0,
        Airfoil = 1,
        Armor = 2,
        Radar = 3,
    }
}
