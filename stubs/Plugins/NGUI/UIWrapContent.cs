// Replacement for NGUI (outside plug-in, not served by any registry): UIWrapContent.
// SortAlphabetically orders the children by name, lays them out itemSize apart along the parent
// scroll view's movement, and asks onInitializeItem to fill each child whose index is in range.
// When the scroll view moves (its panel's clip moves), a child further than half the children's span
// from the middle of the view goes to the other end and is filled with its new real index, if that
// index is within minIndex..maxIndex, as NGUI's WrapContent does. The middle of a panel without a clip
// region (the prefabs set none) starts at the middle of the children as laid out.
using System.Collections.Generic;
using UnityEngine;

public class UIWrapContent : MonoBehaviour
{
    public delegate void OnInitializeItem(GameObject go, int wrapIndex, int realIndex);

    public int itemSize = 100;
    // Range of real indexes filled; equal bounds mean no limit.
    public int minIndex;
    public int maxIndex;
    public OnInitializeItem onInitializeItem;

    List<Transform> mChildren = new List<Transform>();
    bool mHorizontal;

    public void SortAlphabetically()
    {
        List<Transform> list = new List<Transform>();
        for (int i = 0; i < transform.childCount; i++) list.Add(transform.GetChild(i));
        list.Sort((a, b) => string.CompareOrdinal(a.name, b.name));
        mChildren = list;

        UIScrollView view = GetComponentInParent<UIScrollView>();
        bool horizontal = mHorizontal = view == null || view.movement == UIScrollView.Movement.Horizontal;
        UIPanel panel = view != null ? view.GetComponent<UIPanel>() : null;
        if (panel != null) panel.onClipMove = WrapContent;
        for (int i = 0; i < list.Count; i++)
        {
            Transform t = list[i];
            float z = t.localPosition.z;
            t.localPosition = horizontal ? new Vector3(i * itemSize, 0f, z) : new Vector3(0f, -i * itemSize, z);
            // Real indexes follow the position: i to the right, -i downwards.
            int realIndex = horizontal ? i : -i;
            if (onInitializeItem != null && InRange(realIndex))
                onInitializeItem(t.gameObject, i, realIndex);
        }
    }

    bool InRange(int realIndex) { return minIndex == maxIndex || (minIndex <= realIndex && realIndex <= maxIndex); }

    void WrapContent(UIPanel panel)
    {
        float extents = itemSize * mChildren.Count * 0.5f;
        Vector3 clip = new Vector3(panel.baseClipRegion.x + panel.clipOffset.x, panel.baseClipRegion.y + panel.clipOffset.y, 0f);
        Vector3 centre = panel.baseClipRegion.z == 0f && panel.baseClipRegion.w == 0f
            ? clip + (mHorizontal ? new Vector3(extents - itemSize * 0.5f, 0f, 0f) : new Vector3(0f, itemSize * 0.5f - extents, 0f))
            : transform.InverseTransformPoint(panel.transform.TransformPoint(clip));
        for (int i = 0; i < mChildren.Count; i++)
        {
            Transform t = mChildren[i];
            for (;;)
            {
                Vector3 pos = t.localPosition;
                float distance = mHorizontal ? pos.x - centre.x : pos.y - centre.y;
                if (Mathf.Abs(distance) <= extents) break;
                float shift = distance < 0f ? extents * 2f : -extents * 2f;
                if (mHorizontal) pos.x += shift; else pos.y += shift;
                int realIndex = (int)System.Math.Round((mHorizontal ? pos.x : pos.y) / itemSize);
                if (!InRange(realIndex)) break;
                t.localPosition = pos;
                if (onInitializeItem != null) onInitializeItem(t.gameObject, i, realIndex);
            }
        }
    }
}
