/*
 * A shared release and count surface that PoolAttach reads from any pool manager.
 */
namespace UnityObjectPool
{
    public interface IPoolManager
    {
        void Release();

        int ActiveCount { get; }

        int TotalCount { get; }

        int AvailableCount { get; }
    }
}
