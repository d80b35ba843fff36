// Stand-in for Unity's UnityEngine.CanvasRenderer: the renderer of a UI element (draws nothing here).
namespace UnityEngine
{
	public class CanvasRenderer : Component
	{
	}
}
