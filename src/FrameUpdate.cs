using UnityEngine;

/// <summary>
/// Marks the frames of the material shop (matleft, matRight); nothing of it is called.
/// </summary>
public class FrameUpdate : MonoBehaviour
{
}
