// Stand-in for Unity's UnityEngine.LightmapData.
namespace UnityEngine
{
	public class LightmapData
	{
	}
}
