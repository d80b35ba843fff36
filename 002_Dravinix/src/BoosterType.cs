public enum BoosterType
{
}
