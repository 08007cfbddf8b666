// Replacement for NGUI (outside plug-in, not served by any registry): UIInput. The engine's typed input sets `value`.
using UnityEngine;

public class UIInput : MonoBehaviour
{
    string mValue = "";
    // The label that shows the typed text (as NGUI's UIInput.label).
    public UILabel label;

    public string value
    {
        get { return mValue; }
        set { mValue = value ?? ""; if (label != null) label.text = mValue; }
    }

    public string text
    {
        get { return value; }
        set { this.value = value; }
    }
}
