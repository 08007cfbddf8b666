// Stand-in for the Unity engine: one contact of a collision.
namespace UnityEngine
{
	public struct ContactPoint
	{
		public Vector3 point;
	}
}
