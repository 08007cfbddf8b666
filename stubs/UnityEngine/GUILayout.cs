// Stand-in for the Unity engine: the laid-out debug GUI. Nothing is drawn; the scroll position stays.
namespace UnityEngine
{
	public static class GUILayout
	{
		public static Vector2 BeginScrollView(Vector2 scrollPosition) => scrollPosition;
		public static void EndScrollView() { }
		public static void Label(string text) { }
	}
}
