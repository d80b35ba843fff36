// Stand-in for Unity's UnityEngine.CanvasGroup: keeps the alpha of a UI subtree.
namespace UnityEngine
{
	public class CanvasGroup : Behaviour
	{
		private float m_Alpha = 1f;

		public float alpha { get { return m_Alpha; } set { m_Alpha = Mathf.Clamp01(value); } }
	}
}
