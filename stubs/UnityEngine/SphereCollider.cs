// Stand-in for the Unity engine: a sphere-shaped 3D collider (its radius and centre kept).
namespace UnityEngine
{
	public class SphereCollider : Collider
	{
		public Vector3 center = Vector3.zero;
		public float radius = 0.5f;
	}
}
