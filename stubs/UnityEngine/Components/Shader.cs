// Stand-in for Unity's UnityEngine.Shader: a named shader and the ids of property names.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Shader : Object
	{
		private static readonly Dictionary<string, int> s_Ids = new Dictionary<string, int>();

		// Each name gets its own id, the same on every call.
		public static int PropertyToID(string name)
		{
			int id;
			if (!s_Ids.TryGetValue(name, out id)) { s_Ids[name] = id = s_Ids.Count + 1; s_Names.Add(name); }
			return id;
		}

		private static readonly List<string> s_Names = new List<string>();

		// The name that PropertyToID gave this id.
		internal static string NameOf(int id) { return s_Names[id - 1]; }

		// Nothing to compile ahead.
		public static void WarmupAllShaders() { }
	}
}
