/*
 * Fixes the generic dictionary to string and Color for serialization.
 */
using System;
using UnityEngine;

[Serializable]
public class StringColorDictionary : SerializableDictionary<string, Color>
{
}
