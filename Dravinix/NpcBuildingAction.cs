using Dravinix;

/**
 * NPC建筑单位的动作实现
 */
public class NpcBuildingAction : UnitActionBase
{
}
