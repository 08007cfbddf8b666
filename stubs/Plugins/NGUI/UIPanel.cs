// Replacement for NGUI (outside plug-in, not served by any registry): UIPanel.
using UnityEngine;

public class UIPanel : UIRect
{
    public enum RenderQueue { Automatic, StartAt, Explicit }

    public int depth;
    public int sortingOrder;
    public RenderQueue renderQueue = RenderQueue.Automatic;
    public int startingRenderQueue = 3000;
    public delegate void OnClippingMoved(UIPanel panel);
    // Raised when the clip offset changes (a scroll view moved), as NGUI does.
    public OnClippingMoved onClipMove;
    // Clip region: centre x, centre y, width, height.
    public Vector4 baseClipRegion;

    float mAlpha = 1f;
    Vector2 mClipOffset;

    public Vector2 clipOffset
    {
        get { return mClipOffset; }
        set { mClipOffset = value; if (onClipMove != null) onClipMove(this); }
    }

    public override float alpha
    {
        get { return mAlpha; }
        set { mAlpha = Mathf.Clamp(value, 0f, 1f); }
    }

    public void SetRect(float x, float y, float width, float height)
    {
        baseClipRegion = new Vector4(x, y, width, height);
    }
}
