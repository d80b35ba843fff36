// Stand-in for Unity's UnityEngine.Physics.
namespace UnityEngine
{
	public static class Physics
	{
	}
}
