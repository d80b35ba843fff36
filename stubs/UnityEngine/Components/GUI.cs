// Stand-in for Unity's UnityEngine.GUI (immediate-mode GUI): nothing is drawn and no click arrives, so
// controls return their current values.
namespace UnityEngine
{
	public static class GUI
	{
		public static Color color { get; set; } = Color.white;

		// Whether a control changed its value this pass.
		public static bool changed { get; set; }

		public static void Label(Rect position, string text) { }

		public static bool Button(Rect position, string text)
		{
			return false;
		}

		public static bool Toggle(Rect position, bool value, string text)
		{
			return value;
		}
	}
}
