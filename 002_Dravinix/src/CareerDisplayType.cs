public enum CareerDisplayType
{
}
