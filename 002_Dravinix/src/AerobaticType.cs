public enum AerobaticType
{
}
