/*
 * A concrete non-generic subclass, marked Serializable so the serializer can store it.
 */
using System;
using UnityEngine;

[Serializable]
public class StringColorArrayDictionary : SerializableDictionary<string, Color[]>
{
}
