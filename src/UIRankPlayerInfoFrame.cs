using UnityEngine;

/// <summary>
/// The player info frame of the friends window; nothing of it is called.
/// </summary>
public class UIRankPlayerInfoFrame : MonoBehaviour
{
}
