// Stand-in for Unity's UnityEngine.Sprite: an area of a texture with its pixels-per-unit.
namespace UnityEngine
{
	public class Sprite : Object
	{
		public Texture2D texture { get; private set; }

		public Rect rect { get; private set; }

		public float pixelsPerUnit { get; private set; }

		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit = 100f)
		{
			return new Sprite { texture = texture, rect = rect, pixelsPerUnit = pixelsPerUnit };
		}
	}
}
