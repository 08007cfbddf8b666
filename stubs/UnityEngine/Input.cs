// Stand-in for the Unity engine: keyboard, mouse and touch input. The text screen is the only
// input here (through EngineHost), so no key is down and no finger touches.
namespace UnityEngine
{
	public static class Input
	{
		public static int touchCount => 0;
		public static Touch GetTouch(int index) => new Touch();
		public static bool GetKey(KeyCode key) => false;
		public static bool GetKeyDown(KeyCode key) => false;
		public static bool GetKeyUp(KeyCode key) => false;
	}
}
