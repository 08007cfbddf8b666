// Stand-in for the Unity engine: a physics body. Its settings are kept; nothing is simulated.
namespace UnityEngine
{
	public class Rigidbody : Component
	{
		public bool useGravity = true;
		public RigidbodyConstraints constraints = RigidbodyConstraints.None;
	}
}
