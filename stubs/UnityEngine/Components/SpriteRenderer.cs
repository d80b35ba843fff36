// Stand-in for Unity's UnityEngine.SpriteRenderer: keeps its sprite and tint.
namespace UnityEngine
{
	public class SpriteRenderer : Renderer
	{
		public Sprite sprite { get; set; }

		public Color color { get; set; } = Color.white;
	}
}
