// Stands in for the Unity engine: TextAsset.
using System.Text;

namespace UnityEngine
{
	public class TextAsset : Object
	{
		internal byte[] m_Bytes = new byte[0];

		public string text
		{
			get
			{
				byte[] b = m_Bytes;
				if (b.Length >= 3 && b[0] == 0xEF && b[1] == 0xBB && b[2] == 0xBF) return Encoding.UTF8.GetString(b, 3, b.Length - 3);
				return Encoding.UTF8.GetString(b);
			}
		}

		public byte[] bytes { get { return m_Bytes; } }

		public override string ToString() { return text; }
	}
}
