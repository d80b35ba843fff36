// Stand-in for Unity's UnityEngine.MaterialPropertyBlock: property values that override a renderer's materials.
using System.Collections.Generic;

namespace UnityEngine
{
	public class MaterialPropertyBlock
	{
		private readonly Dictionary<string, Color> m_Colors = new Dictionary<string, Color>();

		public void SetColor(string name, Color value)
		{
			m_Colors[name] = value;
		}

		public void SetColor(int id, Color value)
		{
			SetColor(Shader.NameOf(id), value);
		}
	}
}
