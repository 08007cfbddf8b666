// Replacement for NGUI (outside plug-in, not served by any registry): UIInput. The engine's typed input sets `value`.
using UnityEngine;

public class UIInput : MonoBehaviour
{
    string mValue = "";

    public string value
    {
        get { return mValue; }
        set { mValue = value ?? ""; }
    }

    public string text
    {
        get { return value; }
        set { this.value = value; }
    }
}
