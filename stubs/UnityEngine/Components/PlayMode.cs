// Stand-in for Unity's UnityEngine.PlayMode.
namespace UnityEngine
{
	public enum PlayMode
	{
	}
}
