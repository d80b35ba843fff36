using System.Collections;

/// <summary>
/// A page inside a SubPage tab, shown by its number in the data's "SubInnerPage".
/// </summary>
public abstract class SubInnerPage : BasePage
{
    public override void OnBringIn(Hashtable data)
    {
    }
}
