// Stand-in for the Unity engine: the renderer of a mesh filter's mesh. Nothing is drawn.
namespace UnityEngine
{
	public class MeshRenderer : Renderer
	{
	}
}
