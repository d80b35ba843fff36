// Stand-in for Unity's UnityEngine.LOD.
namespace UnityEngine
{
	public struct LOD
	{
	}
}
