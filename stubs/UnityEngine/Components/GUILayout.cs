// Stand-in for Unity's UnityEngine.GUILayout: nothing is drawn and no click arrives, so controls return
// their current values.
namespace UnityEngine
{
	public class GUILayoutOption
	{
		internal GUILayoutOption() { }
	}

	public static class GUILayout
	{
		/// <summary>
		/// The option returned here keeps no width, unlike Unity's, which gives the control that
		/// fixed width.
		/// </summary>
		public static GUILayoutOption Width(float width) { return new GUILayoutOption(); }

		public static GUILayoutOption Height(float height) { return new GUILayoutOption(); }

		public static void Label(string text, params GUILayoutOption[] options) { }

		public static bool Button(string text, params GUILayoutOption[] options) { return false; }

		public static bool Toggle(bool value, string text, params GUILayoutOption[] options) { return value; }

		public static int SelectionGrid(int selected, string[] texts, int xCount, params GUILayoutOption[] options) { return selected; }

		public static void Space(float pixels) { }

		public static void BeginHorizontal(params GUILayoutOption[] options) { }

		public static void EndHorizontal() { }
	}
}
