public enum CareerSubtaskType
{
}
