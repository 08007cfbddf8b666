// Stand-in for the Unity engine: the immediate-mode debug GUI. Nothing is drawn and no button is pressed.
namespace UnityEngine
{
	public static class GUI
	{
		public static bool Button(Rect position, string text) => false;
		public static void Label(Rect position, string text, GUIStyle style) { }
	}
}
