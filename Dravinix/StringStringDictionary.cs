/*
 * Fixes the generic dictionary to string keys and string values.
 */
using System;

[Serializable]
public class StringStringDictionary : SerializableDictionary<string, string>
{
}
