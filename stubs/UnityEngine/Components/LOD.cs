// Stand-in for Unity's UnityEngine.LOD: one detail level of an LODGroup.
namespace UnityEngine
{
	public struct LOD
	{
		public float screenRelativeTransitionHeight;
		public Renderer[] renderers;
	}
}
