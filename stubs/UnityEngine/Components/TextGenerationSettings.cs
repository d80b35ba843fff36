// Stand-in for Unity's UnityEngine.TextGenerationSettings: the inputs of a TextGenerator.
namespace UnityEngine
{
	public struct TextGenerationSettings
	{
		public Font font;
		public Color color;
		public int fontSize;
		public float lineSpacing;
		public FontStyle fontStyle;
		public TextAnchor textAnchor;
		public float scaleFactor;
		public Vector2 generationExtents;
	}
}
