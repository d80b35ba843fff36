// Stand-in for Unity's UnityEngine.UI.Text: keeps its string and font settings; sizes come from TextGenerator.
namespace UnityEngine.UI
{
	public class Text : MaskableGraphic
	{
		[SerializeField] protected string m_Text = "";
		[SerializeField] private Font m_Font;
		[SerializeField] private int m_FontSize = 14;
		[SerializeField] private FontStyle m_FontStyle;
		[SerializeField] private TextAnchor m_Alignment;
		[SerializeField] private float m_LineSpacing = 1f;
		private TextGenerator m_LayoutGenerator;

		public virtual string text { get { return m_Text; } set { m_Text = value ?? ""; SetVerticesDirty(); } }

		public Font font { get { return m_Font; } set { m_Font = value; SetAllDirty(); } }

		public int fontSize { get { return m_FontSize; } set { m_FontSize = value; SetVerticesDirty(); } }

		public FontStyle fontStyle { get { return m_FontStyle; } set { m_FontStyle = value; SetVerticesDirty(); } }

		public TextAnchor alignment { get { return m_Alignment; } set { m_Alignment = value; SetVerticesDirty(); } }

		public float lineSpacing { get { return m_LineSpacing; } set { m_LineSpacing = value; SetVerticesDirty(); } }

		/// <summary>
		/// This is always the canvas scale factor; Unity uses the font-size ratio instead for a
		/// non-dynamic font.
		/// </summary>
		public float pixelsPerUnit { get { return canvas != null ? canvas.scaleFactor : 1f; } }

		public TextGenerator cachedTextGeneratorForLayout { get { return m_LayoutGenerator ?? (m_LayoutGenerator = new TextGenerator()); } }

		public float preferredWidth
		{
			get { return cachedTextGeneratorForLayout.GetPreferredWidth(m_Text, GetGenerationSettings(Vector2.zero)) / pixelsPerUnit; }
		}

		// Height of the text wrapped to the current rect width.
		public float preferredHeight
		{
			get { return cachedTextGeneratorForLayout.GetPreferredHeight(m_Text, GetGenerationSettings(new Vector2(rectTransform.rect.size.x, 0f))) / pixelsPerUnit; }
		}

		public TextGenerationSettings GetGenerationSettings(Vector2 extents)
		{
			// Rich text, overflow modes, pivot and best-fit settings are left out here; Unity's
			// version fills them in.
			return new TextGenerationSettings
			{
				font = m_Font, fontSize = m_FontSize, fontStyle = m_FontStyle, lineSpacing = m_LineSpacing,
				textAnchor = m_Alignment, scaleFactor = pixelsPerUnit, generationExtents = extents, color = color
			};
		}
	}
}
