// Stands in for the Unity engine: AndroidJavaClass. No Android device here: calls do nothing and return defaults.
namespace UnityEngine
{
	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className) { }
	}
}
