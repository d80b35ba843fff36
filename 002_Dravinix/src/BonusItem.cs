public class BonusItem
{
}
