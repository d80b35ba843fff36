/// <summary>
/// The data of an AbstractPage&lt;T&gt;: the properties that the page's bindings show, and the
/// page's commands.
/// </summary>
public abstract class AbstractMode
{
    readonly AbstractPage _page;

    protected AbstractMode(AbstractPage page)
    {
        _page = page;
    }

    /// <summary>
    /// Closes the page.
    /// </summary>
    public void OnTapClose()
    {
        _page.Hide();
    }
}
