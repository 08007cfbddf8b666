// Stand-in for the Unity engine: one finger on a touch screen.
namespace UnityEngine
{
	public struct Touch
	{
		public Vector2 position;
	}
}
