/*
 * Gives SerializableDictionary<int, string> a concrete, serializable class with no members of its
 * own.
 */
using System;

[Serializable]
public class IntStringDictionary : SerializableDictionary<int, string>
{
}
