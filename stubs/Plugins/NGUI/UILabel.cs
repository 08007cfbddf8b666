// Replacement for NGUI (outside plug-in, not served by any registry): UILabel.
using UnityEngine;

public class UILabel : UIWidget
{
    string mText = "";
    public Color effectColor = Color.black;

    public string text
    {
        get { return mText; }
        set { mText = value ?? ""; }
    }
}
