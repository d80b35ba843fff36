using UnityEngine;
using UnityEngine.UI;

namespace Waiting.UGUI.Effects
{
	/// <summary>
	/// Base of the mesh effects on a graphic: the drawn rect's size, pivot and canvas scale, the
	/// unit offsets of a quad's six stream vertices, and of its four corners clockwise from the
	/// bottom left.
	/// </summary>
	public abstract class UIBaseEffect : BaseMeshEffect
	{
		// Stream order of a quad: bottom left, top left, top right, top right, bottom right, bottom left.
		protected static readonly Vector2[] ImageOffset = { new Vector2(-0.5f, -0.5f), new Vector2(-0.5f, 0.5f), new Vector2(0.5f, 0.5f), new Vector2(0.5f, 0.5f), new Vector2(0.5f, -0.5f), new Vector2(-0.5f, -0.5f) };
		protected static readonly Vector2[] CornersOffset = { new Vector2(-1, -1), new Vector2(-1, 1), new Vector2(1, 1), new Vector2(1, -1) };
		protected Vector2[] rectCorners = new Vector2[4];

		public RectTransform RectTransform { get { return graphic.rectTransform; } }

		public Vector2 RectSize { get { return RectTransform.rect.size; } }

		public float Width { get { return RectSize.x; } }

		public float Height { get { return RectSize.y; } }

		public Vector2 Poivt { get { return RectTransform.pivot; } }

		// The canvas scale, 1 outside a canvas.
		public float ScaleFactor
		{
			get
			{
				Canvas canvas = graphic.canvas;
				return canvas != null ? canvas.scaleFactor : 1f;
			}
		}

		public abstract Vector2 RectCenter { get; }

		public abstract Vector2[] RectCorners { get; }
	}
}
