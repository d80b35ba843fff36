/// <summary>
/// The data of an AbstractPage&lt;T&gt;: the properties that the page's bindings show.
/// </summary>
public abstract class AbstractMode
{
    protected AbstractMode(AbstractPage page)
    {
    }
}
