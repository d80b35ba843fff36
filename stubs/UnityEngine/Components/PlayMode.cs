// Stand-in for Unity's UnityEngine.PlayMode.
namespace UnityEngine
{
	public enum PlayMode { StopSameLayer = 0, StopAll = 4 }
}
