/// <summary>
/// The UITable of a chat page.
/// </summary>
public class UIChatTableExtend : UITableExtend
{
}
