public enum CoatType
{
}
