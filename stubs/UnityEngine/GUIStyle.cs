// Stand-in for the Unity engine: the look of a debug GUI element (kept, not drawn).
namespace UnityEngine
{
	public class GUIStyle
	{
		public GUIStyleState normal = new GUIStyleState();
		public int fontSize;
	}

	public class GUIStyleState
	{
		public Texture2D background;
		public Color textColor;
	}
}
