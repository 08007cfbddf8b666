// Stand-in for the Unity engine: the base of 3D colliders. No collisions are computed.
namespace UnityEngine
{
	public class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;
	}
}
