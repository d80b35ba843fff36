// Stand-in for Unity's UnityEngine.ColorUtility (named by the code only, no member called).
namespace UnityEngine
{
    public static class ColorUtility { }
}
