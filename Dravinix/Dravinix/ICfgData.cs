/*
 * Base for config interfaces whose data is loaded by a single LoadConfig call.
 */
namespace Dravinix
{
    public interface ICfgData
    {
        void LoadConfig();
    }
}
