// Replacement for NGUI (outside plug-in, not served by any registry): UIScrollView.
// The view moves its own transform and shifts its panel's clip offset the other way; a finger dragging
// the view moves it along its movement (NGUI's UIDragScrollView forwards the drag from the view's rows;
// here the view takes it itself).
using UnityEngine;

public class UIScrollView : MonoBehaviour
{
    public enum Movement { Horizontal, Vertical }

    public Movement movement = Movement.Horizontal;

    // Units moved per step given to Scroll.
    const float scrollStep = 20f;

    bool mStartKept;
    Vector3 mStartPosition;
    Vector2 mStartClipOffset;

    void Awake()
    {
        // NGUI's scroll view requires a panel: the engine adds one with it.
        if (GetComponent<UIPanel>() == null) gameObject.AddComponent<UIPanel>();
        KeepStart();
    }

    void KeepStart()
    {
        if (mStartKept) return;
        mStartKept = true;
        mStartPosition = transform.localPosition;
        UIPanel panel = GetComponent<UIPanel>();
        if (panel != null) mStartClipOffset = panel.clipOffset;
    }

    public void ResetPosition()
    {
        KeepStart();
        transform.localPosition = mStartPosition;
        UIPanel panel = GetComponent<UIPanel>();
        if (panel != null) panel.clipOffset = mStartClipOffset;
    }

    // A positive delta brings later items (right, or below) into view.
    public void Scroll(float delta)
    {
        MoveRelative(movement == Movement.Horizontal ? new Vector3(-delta * scrollStep, 0f, 0f) : new Vector3(0f, delta * scrollStep, 0f));
    }

    void OnDrag(Vector2 delta)
    {
        MoveRelative(movement == Movement.Horizontal ? new Vector3(delta.x, 0f, 0f) : new Vector3(0f, delta.y, 0f));
    }

    void MoveRelative(Vector3 offset)
    {
        KeepStart();
        transform.localPosition = transform.localPosition + offset;
        UIPanel panel = GetComponent<UIPanel>();
        if (panel != null) panel.clipOffset = new Vector2(panel.clipOffset.x - offset.x, panel.clipOffset.y - offset.y);
    }
}
