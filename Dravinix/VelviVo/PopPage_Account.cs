namespace VelviVo
{
    /// <summary>
    /// Base of the pop pages of a phone account: login, and registration or password reset.
    /// </summary>
    public abstract class PopPage_Account : AbstractPage
    {
    }
}
