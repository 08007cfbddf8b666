using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The treasure boxes of the battle map, by id. The lists the server (or the guide) sends are
/// placed on the next Update; templates are the question_box table's prefabs under
/// Resources/Gemstone, loaded before the battle.
/// </summary>
public class TreasureBoxManager
{
    private static TreasureBoxManager s_Insance;

    public static TreasureBoxManager Instance()
    {
        if (s_Insance == null)
            s_Insance = new TreasureBoxManager();
        return s_Insance;
    }

    private readonly Dictionary<int, Object> m_Templates = new Dictionary<int, Object>();
    private readonly Dictionary<int, TreasureBox> m_Boxes = new Dictionary<int, TreasureBox>();
    private readonly List<treasureboxdata> m_Pending = new List<treasureboxdata>();

    public void LoadTreasureBoxResourceTemlate()
    {
        TreasureBoxConfigData[] datas = SingletonTable<TreasureBoxConfigManager>.Instance.GetAllItem();
        for (int i = 0; i < datas.Length; i++)
        {
            if (m_Templates.ContainsKey(datas[i].ID))
                continue;
            Object template = ResourceManager.LoadResource(ResourceManager.ResourceType.ResourceType_GEMSTONEP, datas[i].resname);
            if (template != null)
                m_Templates.Add(datas[i].ID, template);
        }
    }

    /// <summary>
    /// Type 0 adds to the boxes on the map, any other type replaces them all. Boxes leave the map
    /// by RemoveItem (the server's delete message, the guide's pick-up), not by this list: the
    /// guide's boxes leave valid at 0.
    /// </summary>
    public void UpdateTreasureBoxLst(treasureboxdata[] lst, int type)
    {
        if (type != 0)
        {
            Clear();
            m_Pending.Clear();
        }
        if (lst != null)
            m_Pending.AddRange(lst);
    }

    public void RemoveItem(int id)
    {
        m_Pending.RemoveAll(d => d.id == id);
        TreasureBox box;
        if (m_Boxes.TryGetValue(id, out box) && box != null)
            Object.Destroy(box.gameObject);
        m_Boxes.Remove(id);
    }

    public void Update()
    {
        for (int i = 0; i < m_Pending.Count; i++)
        {
            treasureboxdata data = m_Pending[i];
            TreasureBox box;
            if (!m_Boxes.TryGetValue(data.id, out box) || box == null)
            {
                Object template;
                if (!m_Templates.TryGetValue(data.resourceid, out template))
                    continue;
                GameObject obj = Object.Instantiate(template) as GameObject;
                box = obj.GetComponent<TreasureBox>() ?? obj.AddComponent<TreasureBox>();
                if (obj.GetComponentInChildren<Adsorbent>() == null)
                    obj.AddComponent<Adsorbent>();
                m_Boxes[data.id] = box;
            }
            box._id = data.id;
            box.name = "TreasureBox_" + data.id;
            box.transform.position = new Vector3(data.pos_x, box.transform.position.y, data.pos_z);
            box.gameObject.SetActive(true);
        }
        m_Pending.Clear();
    }

    public void UnLoad()
    {
        Clear();
        m_Pending.Clear();
        TreasureBoxConfigData[] datas = SingletonTable<TreasureBoxConfigManager>.Instance.GetAllItem();
        for (int i = 0; i < datas.Length; i++)
        {
            if (m_Templates.ContainsKey(datas[i].ID))
                ResourceManager.DeleteResource(datas[i].resname);
        }
        m_Templates.Clear();
    }

    private void Clear()
    {
        foreach (TreasureBox box in m_Boxes.Values)
        {
            if (box != null)
                Object.Destroy(box.gameObject);
        }
        m_Boxes.Clear();
    }
}
