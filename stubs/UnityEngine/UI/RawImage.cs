// Stand-in for Unity's UnityEngine.UI.RawImage: keeps its texture and uv rect.
namespace UnityEngine.UI
{
	public class RawImage : MaskableGraphic
	{
		[SerializeField] private Texture m_Texture;

		public Texture texture { get { return m_Texture; } set { m_Texture = value; SetAllDirty(); } }

		public override Texture mainTexture { get { return m_Texture; } }
	}
}
