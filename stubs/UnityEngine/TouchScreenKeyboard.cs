// Stands in for the Unity engine: TouchScreenKeyboard (no on-screen keyboard; the host types into UIInput).
namespace UnityEngine
{
	public sealed class TouchScreenKeyboard
	{
		public string text { get; set; }
		public bool active { get; set; }
		public bool done { get; set; }

		public static TouchScreenKeyboard Open(string text, TouchScreenKeyboardType keyboardType, bool autocorrection, bool multiline, bool secure)
		{
			TouchScreenKeyboard k = new TouchScreenKeyboard();
			k.text = text;
			k.active = true;
			return k;
		}
	}
}
