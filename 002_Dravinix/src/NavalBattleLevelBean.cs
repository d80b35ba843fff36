public class NavalBattleLevelBean
{
}
