public enum HitType : byte
{
}
