// Stand-in for the Unity engine: one hit of a ray cast.
namespace UnityEngine
{
	public struct RaycastHit
	{
		public Collider collider;
		public Vector3 point;
	}
}
