// Stand-in for Unity's UnityEngine.UI.Image: keeps its sprite, type and fill amount.
namespace UnityEngine.UI
{
	/// <summary>
	/// Unlike Unity's Image, this keeps no fill method, fill origin, preserveAspect or
	/// overrideSprite, and builds no mesh.
	/// </summary>
	public class Image : MaskableGraphic
	{
		public enum Type { Simple, Sliced, Tiled, Filled }

		[SerializeField] private Sprite m_Sprite;
		[SerializeField] private Type m_Type;
		[SerializeField] private float m_FillAmount = 1f;

		public Sprite sprite { get { return m_Sprite; } set { m_Sprite = value; SetAllDirty(); } }

		public Type type { get { return m_Type; } set { m_Type = value; SetVerticesDirty(); } }

		public float fillAmount { get { return m_FillAmount; } set { m_FillAmount = Mathf.Clamp01(value); SetVerticesDirty(); } }

		public override Texture mainTexture { get { return sprite != null ? sprite.texture : base.mainTexture; } }

		public float pixelsPerUnit
		{
			get { return sprite != null ? sprite.pixelsPerUnit / (canvas != null ? canvas.referencePixelsPerUnit : 100f) : 1f; }
		}

		// Sizes the rect to the sprite's pixel size.
		public void SetNativeSize()
		{
			if (sprite == null) return;
			rectTransform.anchorMax = rectTransform.anchorMin;
			rectTransform.sizeDelta = new Vector2(sprite.rect.width / pixelsPerUnit, sprite.rect.height / pixelsPerUnit);
		}
	}
}
