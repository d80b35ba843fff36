// Stand-in for Unity's UnityEngine.MeshRenderer: draws the mesh of its MeshFilter (nothing is drawn here).
namespace UnityEngine
{
	public class MeshRenderer : Renderer
	{
	}
}
