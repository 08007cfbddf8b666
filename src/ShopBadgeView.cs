/*
 * Fills a grid with one Badgeshopitem per badge row. The rows are loaded from ShopBadageManager on
 * the first Init and cached for later calls. The grid's existing children are reused in order and
 * further ones are cloned from the first child, so the grid must hold at least one child as a
 * template.
 */
using UnityEngine;

public class ShopBadgeView : MonoBehaviour
{
    ShopBadage[] m_ShopBadages;

    [SerializeField]
    private UIGrid grid;
    [SerializeField]
    private BadgeBuyItem m_BadgeBuyItem;

	public void Init()
    {
        if(m_ShopBadages == null)
        {
            m_ShopBadages = SingletonTable<ShopBadageManager>.Instance.GetAllItem();
        }
        UpdateShopList();
    }

    void UpdateShopList()
    {
        GameObject obj = grid.transform.GetChild(0).gameObject;
        for (int i = 0; i < m_ShopBadages.Length; i++)
        {
            GameObject Child;
            if (i < grid.transform.childCount)
            {
                Child = grid.transform.GetChild(i).gameObject;
            }
            else
            {
                // Clones are mounted under the grid; children beyond the badge count are left as
                // they are.
                Child = GameObject.Instantiate(obj);
                ExtendMethod.SetMountPoint(Child.transform, grid.transform);
            }
            if (Child.activeInHierarchy == false)
            {
                Child.SetActive(true);
            }

            Badgeshopitem comp = Child.GetComponent<Badgeshopitem>();
            comp.Init(m_ShopBadages[i], m_BadgeBuyItem);
        }
    }
}
