// Replacement for NGUI (outside plug-in, not served by any registry): UIProgressBar, base of UISlider and UIScrollBar.
using UnityEngine;

public class UIProgressBar : MonoBehaviour
{
    float mValue = 1f;

    public float value
    {
        get { return mValue; }
        set { mValue = Mathf.Clamp(value, 0f, 1f); }
    }
}
