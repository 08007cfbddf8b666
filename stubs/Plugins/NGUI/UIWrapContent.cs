// Replacement for NGUI (outside plug-in, not served by any registry): UIWrapContent.
// SortAlphabetically orders the children by name, lays them out itemSize apart along the parent
// scroll view's movement, and asks onInitializeItem to fill each child whose index is in range.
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

    public void SortAlphabetically()
    {
        List<Transform> list = new List<Transform>();
        for (int i = 0; i < transform.childCount; i++) list.Add(transform.GetChild(i));
        list.Sort((a, b) => string.CompareOrdinal(a.name, b.name));

        UIScrollView view = GetComponentInParent<UIScrollView>();
        bool horizontal = view == null || view.movement == UIScrollView.Movement.Horizontal;
        for (int i = 0; i < list.Count; i++)
        {
            Transform t = list[i];
            float z = t.localPosition.z;
            t.localPosition = horizontal ? new Vector3(i * itemSize, 0f, z) : new Vector3(0f, -i * itemSize, z);
            // Real indexes follow the position: i to the right, -i downwards.
            int realIndex = horizontal ? i : -i;
            if (onInitializeItem != null && (minIndex == maxIndex || (minIndex <= realIndex && realIndex <= maxIndex)))
                onInitializeItem(t.gameObject, i, realIndex);
        }
    }
}
