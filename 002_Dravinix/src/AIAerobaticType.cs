public enum AIAerobaticType
{
}
