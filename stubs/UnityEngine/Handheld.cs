// Stand-in for the Unity engine: phone features. The device does not vibrate.
namespace UnityEngine
{
	public static class Handheld
	{
		public static void Vibrate() { }
	}
}
