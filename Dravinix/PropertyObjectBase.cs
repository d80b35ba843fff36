/*
 * Serializable asset base whose only field is a purchase price.
 */
using System;
using ExitGames.Client.Photon;
using UnityEngine;
using UnityEngine.Networking;
[Serializable]
public class PropertyObjectBase : ScriptableObject
{
    public Price price;
}
