/*
 * Anything that exposes an underlying object through a read-only Target.
 */
namespace XLua
{
    public interface RawObject
    {
        object Target { get; }
    }
}
