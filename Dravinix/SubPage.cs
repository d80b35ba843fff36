using System.Collections;

/// <summary>
/// A tab of a BasePage. Its SubInnerPage children are numbered from 1 in child order; the data's
/// "SubInnerPage" picks the one shown.
/// </summary>
public abstract class SubPage : BasePage
{
    public override void OnBringIn(Hashtable data)
    {
        ShowChildPage<SubInnerPage>(data.ContainsKey("SubInnerPage") && data["SubInnerPage"] != null ? (int)data["SubInnerPage"] : 1, data);
    }
}
