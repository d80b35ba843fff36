/*
 * Holds a weapon's type, id and parameter values, and defines an equality comparer for WeaponType
 * keys.
 */
using System.Collections.Generic;
using GameFramework;

using XLua;
using MiniJSON;
namespace Dravinix
{
    [Hotfix]
	public class WeaponAttr
	{
        
        public WeaponAttr(WeaponType wType, int id, Dictionary<ParameterType, float> attr)
        {
            this.Id = id;
            this.WType = wType;
            this.Attr = attr;
        }
        public int Id { get; private set; }//id
        public WeaponType WType { get; private set; }//武器类型
        public Dictionary<ParameterType, float> Attr { get; private set; }//武器属性

        public float GetAttrValueOrDefault(ParameterType pType)
        {
            // A parameter the weapon lacks reads as 0.
            if (Attr.ContainsKey(pType))
            {
                return Attr[pType];
            }
            else
            {
                return 0;
            }
        }

        public override string ToString()
        {
            return string.Format("Id : {0}, WType : {1}, Attr :{2} ", Id,WType,MiniJSON.Json.Serialize(Attr));
        }
    }

    [Hotfix]
    public struct WeaponTypeComparer : IEqualityComparer<WeaponType> {

        public bool Equals (WeaponType x, WeaponType y) {
            return x == y;
        }

        public int GetHashCode (WeaponType x) {
            // The hash is the value cut to a byte, so 3 and 259 hash alike, while Equals still
            // tells them apart.
            return (byte) x;
        }
    }
}
