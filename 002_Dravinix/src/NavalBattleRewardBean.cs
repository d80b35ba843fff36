public class NavalBattleRewardBean
{
}
