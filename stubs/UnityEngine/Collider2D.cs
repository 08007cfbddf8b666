// Stand-in for the Unity engine: the base of 2D colliders.
namespace UnityEngine
{
	public abstract class Collider2D : Behaviour
	{
		public Vector2 offset = Vector2.zero;

		// Whether a world point lies inside the collider's shape.
		public bool OverlapPoint(Vector2 point) => Contains(transform.InverseTransformPoint(new Vector3(point.x, point.y, transform.position.z)));

		protected abstract bool Contains(Vector3 localPoint);
	}
}
