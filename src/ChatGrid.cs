using UnityEngine;

/// <summary>
/// The chat lines, stacked from the top: each active child is placed cellHeight below the one
/// before it.
/// </summary>
public class ChatGrid : MonoBehaviour
{
    public float cellHeight = 100f;

    public void Reposition()
    {
        float y = 0f;
        for (int i = 0; i < transform.childCount; i++)
        {
            Transform child = transform.GetChild(i);
            if (!child.gameObject.activeSelf)
                continue;
            child.localPosition = new Vector3(0f, -y, 0f);
            y += cellHeight;
        }
    }
}
