public enum AvatarBoxType
{
}
