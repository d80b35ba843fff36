/*
 * Defines data for one mission: an evaluation record, and a ScriptableObject asset holding the
 * mission name, terrain, sub-missions, spawn waves, evaluation criteria and rewards.
 */
using UnityEngine;

//关卡游戏评价
public class MissionEvaluate
{
    public EvaluateType evaluateType;
}

public class MissionObject : ScriptableObject
{
    public string missionName;
    public TerrainNames terrainName;
    public string[] subMissionArray;
    public UnitPosCreator[] waveProperties;
    public EvaluateType[] evaluateTypes;
    public float[] evaluateValues;
    public float protectedNeedRemainHpPercent = 0;

    public UnitPosCreator specificLimitTimeWave = null;

    public Price[] rewardPrices = new Price[3];
    public float[] rewardExps = new float[3];
}
