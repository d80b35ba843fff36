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
			if (!s_Ids.TryGetValue(name, out id)) s_Ids[name] = id = s_Ids.Count + 1;
			return id;
		}

		// The name an id was made from ("" for an id never handed out).
		internal static string NameOf(int id)
		{
			foreach (KeyValuePair<string, int> kv in s_Ids) if (kv.Value == id) return kv.Key;
			return "";
		}

		// Nothing to compile ahead.
		public static void WarmupAllShaders() { }
	}
}
