// Stand-in for Unity's UnityEngine.LineRenderer.
namespace UnityEngine
{
	public class LineRenderer : Renderer
	{
	}
}
