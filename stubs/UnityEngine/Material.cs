// Stands in for the Unity engine: Material (plain state holder: shader, colours, textures, floats).
using System.Collections.Generic;

namespace UnityEngine
{
	public class Material : Object
	{
		private readonly Dictionary<string, Color> m_Colors = new Dictionary<string, Color>();
		private readonly Dictionary<string, float> m_Floats = new Dictionary<string, float>();

		public Material(Shader shader) { this.shader = shader; m_Name = (object)shader != null ? shader.name : ""; }

		public Material(Material source)
		{
			shader = source.shader;
			m_Name = source.name;
			foreach (KeyValuePair<string, Color> kv in source.m_Colors) m_Colors[kv.Key] = kv.Value;
			foreach (KeyValuePair<string, float> kv in source.m_Floats) m_Floats[kv.Key] = kv.Value;
		}

		internal Material() { }

		public Shader shader { get; set; }
		public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }
		private Vector2 m_MainTextureOffset;
		private Vector2 m_MainTextureScale = Vector2.one;

		/// <summary>
		/// Only _MainTex is kept, and any other property name is ignored; Unity stores an offset
		/// and a scale for each texture property.
		/// </summary>
		public void SetTextureOffset(string propertyName, Vector2 offset) { if (propertyName == "_MainTex") m_MainTextureOffset = offset; }
		public void SetTextureScale(string propertyName, Vector2 scale) { if (propertyName == "_MainTex") m_MainTextureScale = scale; }
		public void SetColor(string propertyName, Color color) { m_Colors[propertyName] = color; }
		public Color GetColor(string propertyName) { Color c; return m_Colors.TryGetValue(propertyName, out c) ? c : Color.white; }
		public void SetFloat(string propertyName, float value) { m_Floats[propertyName] = value; }
	}
}
