// Stand-in for Unity's UnityEngine.Mesh.
namespace UnityEngine
{
	public class Mesh : Object
	{
	}
}
