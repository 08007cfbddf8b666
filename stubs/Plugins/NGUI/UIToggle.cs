// Replacement for NGUI (outside plug-in, not served by any registry): UIToggle.
using UnityEngine;

public class UIToggle : MonoBehaviour
{
    public bool startsActive;
}
