/*
 * Display modes for an addition, with Default as the zero default.
 */
namespace Dravinix
{
    public enum AddtionShowType
    {
        Default = 0,
        ShowVal = 1,
        ShowPer = 2,
    }
}
