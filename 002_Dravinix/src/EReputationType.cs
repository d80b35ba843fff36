public enum EReputationType
{
}
