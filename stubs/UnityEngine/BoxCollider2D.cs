// Stand-in for the Unity engine: a box-shaped 2D collider.
namespace UnityEngine
{
	public class BoxCollider2D : Collider2D
	{
		public Vector2 size = Vector2.one;

		protected override bool Contains(Vector3 p) =>
			System.Math.Abs(p.x - offset.x) <= size.x * 0.5f && System.Math.Abs(p.y - offset.y) <= size.y * 0.5f;
	}
}
