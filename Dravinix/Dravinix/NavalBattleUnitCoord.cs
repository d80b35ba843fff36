/*
 * Holds a Unity position and rotation for one unit in the naval boss battle; the constructor sets
 * both and ToString prints them.
 */
namespace Dravinix
{

    //海权Boss战中的Unit坐标，朝向
    public class NavalBattleUnitCoord
    {
        public UnityEngine.Vector3 position;

        public UnityEngine.Quaternion rotation;

        public NavalBattleUnitCoord(UnityEngine.Vector3 position, UnityEngine.Quaternion rotation)
        {
            this.position = position;
            this.rotation = rotation;
        }

        public override string ToString()
        {
            return string.Format("[NavalBattleUnitCoord: position={0}, rotation={1}]", this.position, this.rotation);
        }
    }
}
