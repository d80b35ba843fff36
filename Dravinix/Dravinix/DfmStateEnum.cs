/*
 * DFM states; None is 2, so the zero default is Entering rather than None.
 */
namespace Dravinix
{
    public enum DfmStateEnum
    {
        Entering = 0,
        Following = 1,
        None = 2,
    }
}
