/*
 * Camera focus states, with Normal as the zero default.
 */
namespace Dravinix
{
    public enum CamStatus
    {
        Normal = 0,
        Focused = 1,
        Focusing = 2,
    }
}
