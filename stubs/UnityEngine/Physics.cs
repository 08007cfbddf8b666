// Stand-in for the Unity engine: physics queries. There is no collision world, so rays hit nothing.
namespace UnityEngine
{
	public static class Physics
	{
		public static RaycastHit[] RaycastAll(Vector3 origin, Vector3 direction, float maxDistance) => new RaycastHit[0];
	}
}
