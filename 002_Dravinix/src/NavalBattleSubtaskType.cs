public enum NavalBattleSubtaskType
{
}
