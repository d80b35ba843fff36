/*
 * Origin of damage, backed by a byte, with Unknown as the zero default.
 */
namespace Dravinix
{
    public enum DamageSource : byte
    {
        Unknown = 0,
        Cannon = 1,
        Missile = 2,
        Bomb = 3,
        Plane = 4,
        Terrain = 5,
    }
}
