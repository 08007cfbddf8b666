// Replacement for NGUI (outside plug-in, not served by any registry): UICamera.
using UnityEngine;

public class UICamera : MonoBehaviour
{
    public class MouseOrTouch
    {
        public Vector2 pos;
    }

    // The camera of the latest enabled UICamera; the touch is where the last input was.
    public static Camera currentCamera;
    public static MouseOrTouch currentTouch = new MouseOrTouch();

    void OnEnable()
    {
        Camera cam = GetComponent<Camera>();
        if (cam != null) currentCamera = cam;
    }
}
