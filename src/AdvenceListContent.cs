using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A list that shows one row per data object: rows are copies of the (hidden) row template
/// itemTemplate, made as needed, reused, and hidden when there is less data; a UIGrid on the same
/// object lays them out.
/// </summary>
public class AdvenceListContent : MonoBehaviour
{
    [SerializeField]
    private BaseListItem itemTemplate;

    private readonly List<BaseListItem> m_Items = new List<BaseListItem>();

    void Awake()
    {
        if (itemTemplate != null)
            itemTemplate.gameObject.SetActive(false);
    }

    public void setData(List<object> datas)
    {
        for (int i = 0; i < datas.Count; i++)
        {
            if (i >= m_Items.Count)
            {
                GameObject go = Object.Instantiate(itemTemplate.gameObject);
                go.transform.parent = transform;
                go.transform.localScale = Vector3.one;
                m_Items.Add(go.GetComponent<BaseListItem>());
            }
            m_Items[i].gameObject.SetActive(true);
            m_Items[i].OnSetItemData(i, datas[i]);
        }
        for (int i = datas.Count; i < m_Items.Count; i++)
            m_Items[i].gameObject.SetActive(false);

        UIGrid grid = GetComponent<UIGrid>();
        if (grid != null)
            grid.Reposition();
    }
}
