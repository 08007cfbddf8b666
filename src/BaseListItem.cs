using UnityEngine;

/// <summary>
/// A row of an AdvenceListContent: it is handed its index and its data object.
/// </summary>
public class BaseListItem : MonoBehaviour
{
    protected int itemIndex;

    public virtual void OnSetItemData(int index, object obj)
    {
        itemIndex = index;
    }
}
