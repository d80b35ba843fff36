/*
 * Holds kill and killed counts for both sides, plus an enemy plane value.
 */
using UnityEngine;
using Common;
using Dravinix;

public class DuelScoreData
{
    public int kills;
    public int killedTimes;
    public int enemyKills;
    public int enemyKilledTimes;
    public int enemyPlane;
}
