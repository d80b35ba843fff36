/// <summary>
/// The UITable of the chat lists.
/// </summary>
public class UITableExtend : UITable
{
}
