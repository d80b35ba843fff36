// Stand-in for Unity's UnityEngine.Material: a shader and the property values set on it.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Material : Object
	{
		private readonly Dictionary<string, object> m_Values = new Dictionary<string, object>();

		public Material(Shader shader)
		{
			this.shader = shader;
		}

		public Material(Material source)
		{
			shader = source.shader;
			m_Values = new Dictionary<string, object>(source.m_Values);
		}

		public Shader shader { get; set; }

		public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }

		public Texture mainTexture { get { return GetTexture("_MainTex"); } set { SetTexture("_MainTex", value); } }

		/// <summary>
		/// True only once a value has been set on this material, unlike Unity, which asks the
		/// shader, so there a shader property that was never set still counts.
		/// </summary>
		public bool HasProperty(string name)
		{
			return m_Values.ContainsKey(name);
		}

		public bool HasProperty(int nameID) { return HasProperty(Shader.NameOf(nameID)); }

		private T Get<T>(string name)
		{
			object v;
			return m_Values.TryGetValue(name, out v) && v is T ? (T)v : default(T);
		}

		public void SetFloat(string name, float value) { m_Values[name] = value; }

		public void SetFloat(int nameID, float value) { SetFloat(Shader.NameOf(nameID), value); }

		public float GetFloat(string name) { return Get<float>(name); }

		public float GetFloat(int nameID) { return GetFloat(Shader.NameOf(nameID)); }

		public void SetColor(string name, Color value) { m_Values[name] = value; }

		public Color GetColor(string name) { return Get<Color>(name); }

		public void SetColor(int id, Color value) { SetColor(Shader.NameOf(id), value); }

		public Color GetColor(int id) { return GetColor(Shader.NameOf(id)); }

		public void SetTexture(string name, Texture value) { m_Values[name] = value; }
		public void SetMatrix(string name, Matrix4x4 value) { m_Values[name] = value; }

		public Texture GetTexture(string name) { return Get<Texture>(name); }
	}
}
