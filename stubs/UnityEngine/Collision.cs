// Stand-in for the Unity engine: what a collision message carries.
namespace UnityEngine
{
	public class Collision
	{
		public Collider collider;
		public Rigidbody rigidbody;
		public ContactPoint[] contacts = new ContactPoint[0];

		// The object hit: its body's when the collider is on one.
		public GameObject gameObject => rigidbody != null ? rigidbody.gameObject : collider != null ? collider.gameObject : null;
		public Transform transform => rigidbody != null ? rigidbody.transform : collider != null ? collider.transform : null;
	}
}
