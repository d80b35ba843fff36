/*
 * Holds a boss wave number, that wave's drop probability, and one float value per pack kind.
 */
using UnityEngine;

public class BossRewardObject : ScriptableObject
{
    // 当前第几波
    public int wave;
    
    // 本波掉落单品的概率
    public float probability;
    
    public float timePack;
    
    public float cannonPack;

    public float missilePack;
    
    public float hpPack;

    public float energyPack;

    public float silverPack;  
}
