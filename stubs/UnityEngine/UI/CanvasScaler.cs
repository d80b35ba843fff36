// Stand-in for Unity's UnityEngine.UI.CanvasScaler: keeps the reference resolution of its canvas.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
	public class CanvasScaler : UIBehaviour
	{
		public Vector2 referenceResolution = new Vector2(800, 600);
	}
}
