public enum ArrowType
{
}
