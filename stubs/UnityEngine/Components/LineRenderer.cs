// Stand-in for Unity's UnityEngine.LineRenderer: keeps its points, widths and colours.
namespace UnityEngine
{
	public class LineRenderer : Renderer
	{
		private Vector3[] m_Positions = new Vector3[2];

		public bool useWorldSpace { get; set; } = true;

		public Color startColor { get; set; } = Color.white;

		public Color endColor { get; set; } = Color.white;

		public float startWidth { get; set; } = 1f;

		public float endWidth { get; set; } = 1f;

		public int positionCount
		{
			get { return m_Positions.Length; }
			set { System.Array.Resize(ref m_Positions, value); }
		}

		public void SetPosition(int index, Vector3 position)
		{
			// An index outside positionCount throws IndexOutOfRangeException here, whereas Unity
			// logs an error.
			m_Positions[index] = position;
		}

		public void SetVertexCount(int count)
		{
			positionCount = count;
		}

		public void SetColors(Color start, Color end)
		{
			startColor = start;
			endColor = end;
		}

		public void SetWidth(float start, float end)
		{
			startWidth = start;
			endWidth = end;
		}
	}
}
