public enum TeamTitle
{
}
