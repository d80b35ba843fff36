// Stand-in for Unity's UnityEngine.Canvas: keeps its render mode, camera and scale factor.
namespace UnityEngine
{
	public enum RenderMode { ScreenSpaceOverlay, ScreenSpaceCamera, WorldSpace }

	[RequireComponent(typeof(RectTransform))]
	public class Canvas : Behaviour
	{
		public RenderMode renderMode { get; set; }

		public Camera worldCamera { get; set; }

		public float scaleFactor { get; set; } = 1f;

		public float referencePixelsPerUnit { get; set; } = 100f;
	}
}
