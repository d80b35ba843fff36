public enum BonusType
{
}
