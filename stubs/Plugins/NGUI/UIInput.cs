// Replacement for NGUI (outside plug-in, not served by any registry): UIInput. The engine's typed input sets `value`;
// a new value runs onChange, as NGUI's does.
using System.Collections.Generic;
using UnityEngine;

public class UIInput : MonoBehaviour
{
    string mValue = "";
    // The label that shows the typed text (as NGUI's UIInput.label).
    public UILabel label;
    public List<EventDelegate> onChange = new List<EventDelegate>();

    public string value
    {
        get { return mValue; }
        set
        {
            bool changed = mValue != (value ?? "");
            mValue = value ?? "";
            if (label != null) label.text = mValue;
            if (changed) EventDelegate.Execute(onChange);
        }
    }

    public string text
    {
        get { return value; }
        set { this.value = value; }
    }
}
