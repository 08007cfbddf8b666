// Stand-in for the Unity engine: low-level drawing. Nothing is drawn.
namespace UnityEngine
{
	public static class GL
	{
		public static void Clear(bool clearDepth, bool clearColor, Color backgroundColor) { }
	}
}
