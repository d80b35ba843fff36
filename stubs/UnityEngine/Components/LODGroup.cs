// Stand-in for Unity's UnityEngine.LODGroup.
namespace UnityEngine
{
	public class LODGroup : Component
	{
	}
}
