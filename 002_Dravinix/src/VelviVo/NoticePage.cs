namespace VelviVo
{
    /// <summary>
    /// The notice tab of the activity page; NoticeModel holds its data and tap handlers.
    /// </summary>
    public class NoticePage : AbstractPage<NoticeModel>
    {
    }
}
