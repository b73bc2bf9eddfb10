// Stands in for the Unity engine: Renderer (plain state holder: materials, enabled; nothing is drawn).
namespace UnityEngine
{
	public class Renderer : Component
	{
		private Material[] m_Materials = new Material[0];
		private bool m_Instanced;

		public bool enabled { get; set; } = true;

		// No camera culls here: a renderer is seen while it is on and its object is active.
		public bool isVisible { get { return enabled && gameObject.activeInHierarchy; } }

		// As in Unity, material/materials give this renderer its own copies on first use; shared* give the assets.
		public Material material
		{
			get { return materials.Length > 0 ? m_Materials[0] : null; }
			set { m_Materials = new Material[] { value }; m_Instanced = true; }
		}

		public Material[] materials
		{
			get
			{
				if (m_Materials.Length == 0) m_Materials = new Material[] { new Material((Shader)null) };
				if (!m_Instanced)
				{
					for (int i = 0; i < m_Materials.Length; i++)
						if ((object)m_Materials[i] != null) m_Materials[i] = new Material(m_Materials[i]);
					m_Instanced = true;
				}
				return m_Materials;
			}
		}

		public Material[] sharedMaterials { get { return m_Materials; } }

		public Material sharedMaterial
		{
			get { return m_Materials.Length > 0 ? m_Materials[0] : null; }
			set { m_Materials = new Material[] { value }; m_Instanced = false; }
		}
	}
}
