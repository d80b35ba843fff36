// Stand-in for Unity's UnityEngine.SpriteRenderer.
namespace UnityEngine
{
	public class SpriteRenderer : Renderer
	{
	}
}
