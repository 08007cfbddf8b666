// Stand-in for the Unity engine: UnityEngine.UI.Image (a drawn image; here only its enabled state).
namespace UnityEngine.UI
{
	public class Image : MonoBehaviour { }
}
