// Stands in for the Unity engine: NavMesh (the layer names the code asks for, numbered in asking order after the built-in ones).
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class NavMesh
	{
		private static readonly List<string> s_Layers = new List<string> { "Default", "Not Walkable", "Jump" };

		public static int GetNavMeshLayerFromName(string layerName)
		{
			int i = s_Layers.IndexOf(layerName);
			if (i < 0) { s_Layers.Add(layerName); i = s_Layers.Count - 1; }
			return i;
		}
	}
}
