/*
 * Adds cannon tuning to the shared weapon asset: damage, heat and cooldown changes, collider size,
 * range bonus and firing interval.
 */
using ExitGames.Client.Photon;
using UnityEngine;
using UnityEngine.Networking;
public class CannonObject : WeaponObject
{
    
    public float damage;
    
    public float hotTimeAdd;
    
    public float coldTimeReduce;
    
    public float colliderSize;
    
    public float distanceAdd;
    
    public float interval;
}
