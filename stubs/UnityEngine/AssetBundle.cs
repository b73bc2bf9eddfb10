// Stands in for the Unity engine: AssetBundle (holds the bundle's bytes; no engine assets are read from them).
namespace UnityEngine
{
	public sealed class AssetBundle : Object
	{
		private byte[] m_Bytes;

		internal static AssetBundle FromBytes(byte[] bytes, string name)
		{
			AssetBundle b = new AssetBundle();
			b.m_Bytes = bytes;
			b.m_Name = name ?? "";
			return b;
		}

		public static AssetBundleCreateRequest CreateFromMemory(byte[] binary)
		{
			AssetBundleCreateRequest req = new AssetBundleCreateRequest();
			req.m_AssetBundle = FromBytes(binary, null);
			req.m_IsDone = true;
			return req;
		}
	}
}
