// Stand-in for the Unity engine: the legacy clip animation component. Nothing is animated.
namespace UnityEngine
{
	public class Animation : Behaviour
	{
		public WrapMode wrapMode = WrapMode.Default;

		public bool Play() => true;
		public bool Play(string animation) => true;
		public void Stop() { }
	}
}
