// Stands in for the Unity engine: HideFlags.
namespace UnityEngine
{
	[System.Flags]
	public enum HideFlags
	{
		None = 0,
		HideInHierarchy = 1,
		HideInInspector = 2,
		DontSave = 4,
		NotEditable = 8,
		HideAndDontSave = 13
	}
}
