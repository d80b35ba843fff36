/*
 * Adds missile tuning to the shared weapon asset: damage, speed, turn limits, lock range and
 * reload bonuses, and a collider size defaulting to 30.
 */
using ExitGames.Client.Photon;
using UnityEngine;
using UnityEngine.Networking;
public class MissileObject : WeaponObject
{
    
    public float damage;
    
    public float speed;
    
    public float maxRotateAngle;
    
    public float limitRotateAngle;
    
    public float lockDistanceAdd;
    
    public float reloadTimeReduce;
    
    public float colliderSize = 30f;
}
