/// <summary>
/// Exposes overall, object and component visibility flags, along with a call that invalidates the
/// parent.
/// </summary>
public interface IVisibilityBinding
{
    bool Visible { get; }
    bool ObjectVisible { get; }
    bool ComponentVisible { get; }

    void InvalidateParent();
}
