/*
 * Asset pairing a name and price with plane, missile and cannon identifiers.
 */
using UnityEngine;

public class PushObject : ScriptableObject
{
    public string name;

    public Price price;

    public string plane;

    public string missile;
    
    public string cannon;
}
