public class NavalBattleSubtaskBean
{
}
