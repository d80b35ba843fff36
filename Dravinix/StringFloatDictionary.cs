/*
 * Fixes the generic dictionary to string and float for serialization.
 */
using System;

[Serializable]
public class StringFloatDictionary : SerializableDictionary<string, float>
{
}
