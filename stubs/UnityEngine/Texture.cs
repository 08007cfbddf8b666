// Stand-in for the Unity engine: the base of textures (blank: the art is missing).
namespace UnityEngine
{
	public class Texture : Object
	{
	}
}
