// Replacement for EasyTouch Controls (outside plug-in, not served by any registry): ETCJoystick.
using UnityEngine;
using UnityEngine.Events;

public class ETCJoystick : MonoBehaviour
{
    public bool visible = true;
    // Raised when the finger leaves the joystick.
    public UnityEvent onTouchUp = new UnityEvent();
}
