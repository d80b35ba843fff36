/*
 * Draws a UI overlay over this graphic's rect with a rectangular hole in it, and lets pointer hits
 * through only inside targetRect's on-screen area. UpdateClickableArea sets the hole and target
 * and marks the graphic dirty, so Unity rebuilds the mesh through OnPopulateMesh.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Dravinix
{
	public class TutorialAreaMask : MaskableGraphic, ICanvasRaycastFilter
	{
		public RectTransform targetRect;

		public Vector2 center;

		public Vector2 size;

		public TutorialAreaMask()
		{
			center = Vector2.zero;
			size = Vector2.zero;
		}

		/// <summary>
		/// UpdateClickableArea
		/// </summary>
		/// <param name="newTargetRect">
		/// new global rect to show
		/// </param>
		/// <param name="newCenter">
		/// new local center to show
		/// </param>
		/// <param name="newSize">
		/// new local size to show
		/// </param>
		public void UpdateClickableArea(RectTransform newTargetRect, Vector2 newCenter, Vector2 newSize)
		{
			if (newTargetRect == null)
			{
				targetRect = null;
				center = Vector2.zero;
				size = Vector2.zero;
			}
			else if (newTargetRect != targetRect || Vector2.SqrMagnitude(center - newCenter) > 1f || Vector2.SqrMagnitude(size - newSize) > 1f)
			{
				targetRect = newTargetRect;
				center = newCenter;
				size = newSize;
			}
			SetAllDirty();
		}

		public bool IsRaycastLocationValid(Vector2 sp, Camera eventCamera)
		{
			// True means the overlay catches the hit. Points inside targetRect give false, so the
			// event falls through to the UI under the hole.
			return !RectTransformUtility.RectangleContainsScreenPoint(targetRect, sp, eventCamera);
		}

		protected override void OnPopulateMesh(VertexHelper vh)
		{
			Vector2 pivot = rectTransform.pivot;
			Rect rect = rectTransform.rect;
			// outer and inner pack left, bottom, right and top into x, y, z and w. With width 200
			// and pivot x 0.5, outer.x is -100 and outer.z is 100.
			Vector4 outer = new Vector4(-pivot.x * rect.width, -pivot.y * rect.height, (1f - pivot.x) * rect.width, (1f - pivot.y) * rect.height);
			Vector4 inner = new Vector4(center.x - size.x / 2f, center.y - size.y / 2f, center.x + size.x * 0.5f, center.y + size.y * 0.5f);
			vh.Clear();

			// left strip
			AddVertex(vh, outer.x, outer.y);
			AddVertex(vh, outer.x, outer.w);
			AddVertex(vh, inner.x, outer.w);
			AddVertex(vh, inner.x, outer.y);

			// top strip
			AddVertex(vh, inner.x, inner.w);
			AddVertex(vh, inner.x, outer.w);
			AddVertex(vh, inner.z, outer.w);
			AddVertex(vh, inner.z, inner.w);

			// right strip
			AddVertex(vh, inner.z, outer.y);
			AddVertex(vh, inner.z, outer.w);
			AddVertex(vh, outer.z, outer.w);
			AddVertex(vh, outer.z, outer.y);

			// bottom strip
			AddVertex(vh, inner.x, outer.y);
			AddVertex(vh, inner.x, inner.y);
			AddVertex(vh, inner.z, inner.y);
			AddVertex(vh, inner.z, outer.y);

			vh.AddTriangle(0, 1, 2);
			vh.AddTriangle(0, 2, 3);
			vh.AddTriangle(4, 5, 6);
			vh.AddTriangle(4, 6, 7);
			vh.AddTriangle(8, 9, 10);
			vh.AddTriangle(8, 10, 11);
			vh.AddTriangle(12, 13, 14);
			vh.AddTriangle(12, 14, 15);
		}

		private void AddVertex(VertexHelper vh, float x, float y)
		{
			UIVertex vertex = UIVertex.simpleVert;
			vertex.position = new Vector2(x, y);
			vertex.color = color;
			vh.AddVert(vertex);
		}
	}
}
