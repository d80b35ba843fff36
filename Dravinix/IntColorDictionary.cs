/*
 * Concrete int-to-Color dictionary type, marked serializable so Unity can store it.
 */
using System;
using UnityEngine;

[Serializable]
public class IntColorDictionary : SerializableDictionary<int, Color>
{
    public IntColorDictionary()
        : base() {}
}
