using System.Collections.Generic;

/// <summary>
/// One subtask of a naval level: its goal, the enemy it sends and where everything starts.
/// </summary>
public class NavalBattleSubtaskBean
{
    public int id;
    public NavalBattleSubtaskType taskType;
    public float taskArg;
    public int enemyPlaneModel;
    public int enemyPlaneLev;
    public int enemyPlaneAmt;
    public int enemyCannonBatteryLev;
    public int enemyMissileBatteryLev;
    public List<string> playerCoordList;
    public List<string> enemyPlaneCoordList;
    public List<string> enemyWarshipList;
    public List<string> enemyWarshipCoordList;
}
