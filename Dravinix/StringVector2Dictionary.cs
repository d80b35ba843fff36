/*
 * Fixes the generic dictionary to string and Vector2 for serialization.
 */
using System;
using UnityEngine;

[Serializable]
public class StringVector2Dictionary : SerializableDictionary<string, Vector2>
{
}
