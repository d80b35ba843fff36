// Stand-in for Unity's UnityEngine.MaterialPropertyBlock.
namespace UnityEngine
{
	public class MaterialPropertyBlock
	{
	}
}
