// Stand-in for Unity's UnityEngine.Gizmos.
namespace UnityEngine
{
	public static class Gizmos
	{
	}
}
