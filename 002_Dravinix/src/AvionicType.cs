public enum AvionicType
{
}
