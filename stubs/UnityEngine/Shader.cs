// Stands in for the Unity engine: Shader (plain state holder).
namespace UnityEngine
{
	public class Shader : Object
	{
		public static Shader Find(string name) { Shader s = new Shader(); s.m_Name = name; return s; }
	}
}
