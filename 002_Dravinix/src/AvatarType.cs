public enum AvatarType
{
}
