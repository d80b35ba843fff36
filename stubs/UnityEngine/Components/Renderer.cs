// Stand-in for Unity's UnityEngine.Renderer.
namespace UnityEngine
{
	public class Renderer : Component
	{
	}
}
