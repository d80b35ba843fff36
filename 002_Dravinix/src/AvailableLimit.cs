public enum AvailableLimit
{
}
