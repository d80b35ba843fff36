// Stand-in for Unity's UnityEngine.TextAnchor: where text (or layout children) sit in their rect.
namespace UnityEngine
{
	public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }
}
