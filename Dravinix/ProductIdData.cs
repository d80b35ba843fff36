/*
 * Stores product ids in a two-level dictionary keyed by strings. It declares a serializable
 * dictionary type so Unity can save the nested map.
 */
using UnityEngine;

[System.Serializable]
public class StringStringStringDictionary : SerializableDictionary<string, StringStringDictionary> { }

[CreateAssetMenu(fileName = "ProductIdData.asset", menuName = "ProductIdData", order = 0xBB8)]
public class ProductIdData : ScriptableObject
{
    [SerializeField]
    public StringStringStringDictionary PlatformProductId = new StringStringStringDictionary();
}
