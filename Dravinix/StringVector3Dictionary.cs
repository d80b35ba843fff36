/*
 * Fixes the generic dictionary to string and Vector3 for serialization.
 */
using System;
using UnityEngine;

[Serializable]
public class StringVector3Dictionary : SerializableDictionary<string, Vector3>
{
}
