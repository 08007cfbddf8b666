// Stand-in for the Unity engine: a sound clip (blank: the sounds are missing).
namespace UnityEngine
{
	public class AudioClip : Object
	{
	}
}
