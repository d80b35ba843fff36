/*
 * One leaderboard row holding id, team id, alias, rank, vspoint and exp values.
 */
using UnityEngine;

public struct Leaderboard
{
    public int id;
    public int teamId;
    public string userAlias;
    public int rank;
    public int vspoint;
    public int exp;
}
