// Stand-in for the Unity engine: a 2D texture (blank: the art is missing).
namespace UnityEngine
{
	public class Texture2D : Texture
	{
	}
}
