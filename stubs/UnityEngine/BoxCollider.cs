// Stand-in for the Unity engine: a box-shaped 3D collider (its size and centre kept).
namespace UnityEngine
{
	public class BoxCollider : Collider
	{
		public Vector3 center = Vector3.zero;
		public Vector3 size = Vector3.one;
	}
}
