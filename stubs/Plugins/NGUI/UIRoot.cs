// Replacement for NGUI (outside plug-in, not served by any registry): UIRoot.
using UnityEngine;

public class UIRoot : MonoBehaviour
{
    public int minimumHeight = 320;
}
