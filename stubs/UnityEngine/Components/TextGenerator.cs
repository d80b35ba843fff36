// Stand-in for Unity's UnityEngine.TextGenerator: measures text with fixed glyph widths (half the font size
// for Latin characters, the full size for wide ones), wrapping at the width of generationExtents.
namespace UnityEngine
{
	public class TextGenerator
	{
		public float GetPreferredWidth(string str, TextGenerationSettings settings)
		{
			float max = 0f, line = 0f;
			foreach (char c in str ?? "")
			{
				if (c == '\n') { line = 0f; continue; }
				line += GlyphWidth(c, settings);
				max = Mathf.Max(max, line);
			}
			return max;
		}

		public float GetPreferredHeight(string str, TextGenerationSettings settings)
		{
			float wrap = settings.generationExtents.x * Scale(settings), line = 0f;
			int lines = 1;
			foreach (char c in str ?? "")
			{
				float w = GlyphWidth(c, settings);
				if (c == '\n' || (wrap > 0f && line + w > wrap)) { lines++; line = 0f; }
				if (c != '\n') line += w;
			}
			return lines * settings.fontSize * settings.lineSpacing * Scale(settings);
		}

		private static float GlyphWidth(char c, TextGenerationSettings settings)
		{
			return (c < 0x1100 ? 0.5f : 1f) * settings.fontSize * Scale(settings);
		}

		private static float Scale(TextGenerationSettings settings)
		{
			return settings.scaleFactor > 0f ? settings.scaleFactor : 1f;
		}
	}
}
