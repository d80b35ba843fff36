public class NavalBattleTaskReward
{
}
