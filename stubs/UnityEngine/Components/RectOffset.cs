// Stand-in for Unity's UnityEngine.RectOffset: left/right/top/bottom insets, as used by layout group padding.
namespace UnityEngine
{
	[System.Serializable]
	public class RectOffset
	{
		public int left, right, top, bottom;

		public int horizontal { get { return left + right; } }

		public int vertical { get { return top + bottom; } }
	}
}
