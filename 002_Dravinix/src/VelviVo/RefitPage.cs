namespace VelviVo
{
    /// <summary>
    /// The hangar's refit screen (coat, equipment and technology tabs), shown by PageHepler.
    /// </summary>
    public class RefitPage : AbstractPage
    {
    }
}
