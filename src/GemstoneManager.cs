/*
 * Keeps one registry of gemstone objects on the battle map, keyed by the server's stone id and
 * built from prefab templates cached by table ID. LoadGemstoneResourceTemplate must run before
 * UpdateGemstoneLst, because a stone whose resourceid has no cached template is skipped.
 * UpdateGemstoneLst creates stones or moves existing ones, and DeleteGemstoneItem destroys a
 * single stone. UnLoad destroys every stone and releases the templates it loaded.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The gemstones lying on the battle map, by id. Templates are the gemstone table's prefabs under
/// Resources/Gemstone, loaded before the battle.
/// </summary>
public class GemstoneManager
{
    private static GemstoneManager s_Insance;

    /// <summary>
    /// The instance is created on the first call and kept afterwards; UnLoad empties it but does
    /// not drop it.
    /// </summary>
    public static GemstoneManager Instance()
    {
        if (s_Insance == null)
            s_Insance = new GemstoneManager();
        return s_Insance;
    }

    /// <summary>
    /// Keyed by gemstone table ID, which UpdateGemstoneLst matches against each entry's resourceid.
    /// </summary>
    private readonly Dictionary<int, Object> m_Templates = new Dictionary<int, Object>();
    private readonly Dictionary<int, Gemstone> m_Gemstones = new Dictionary<int, Gemstone>();

    public void LoadGemstoneResourceTemplate()
    {
        GemstoneData[] datas = SingletonTable<GemstoneDataManager>.Instance.GetAllItem();
        for (int i = 0; i < datas.Length; i++)
        {
            // IDs already cached are skipped, so a second call loads nothing twice. A failed load
            // leaves the ID absent, so a later call tries it again.
            if (m_Templates.ContainsKey(datas[i].ID))
                continue;
            Object template = ResourceManager.LoadResource(ResourceManager.ResourceType.ResourceType_GEMSTONEP, datas[i].Res_name);
            if (template != null)
                m_Templates.Add(datas[i].ID, template);
        }
    }

    /// <summary>
    /// Places each stone of the list (type 0 adds to those on the map; any other type replaces
    /// them all). A stone whose id is already on the map is moved.
    /// </summary>
    public void UpdateGemstoneLst(gemstonedata[] lst, int type)
    {
        if (type != 0)
            Clear();
        if (lst == null)
            return;
        for (int i = 0; i < lst.Length; i++)
        {
            Gemstone gemstone;
            // A stored stone that Unity reports as null (destroyed) counts as missing, and a new
            // one is instantiated.
            if (!m_Gemstones.TryGetValue(lst[i].id, out gemstone) || gemstone == null)
            {
                Object template;
                // An entry with no loaded template for its resourceid is skipped entirely and
                // never placed.
                if (!m_Templates.TryGetValue(lst[i].resourceid, out template))
                    continue;
                GameObject obj = Object.Instantiate(template) as GameObject;
                gemstone = obj.GetComponent<Gemstone>() ?? obj.AddComponent<Gemstone>();
                if (obj.GetComponentInChildren<Adsorbent>() == null)
                    obj.AddComponent<Adsorbent>();
                GemstoneData data = SingletonTable<GemstoneDataManager>.Instance.GetItem(lst[i].resourceid);
                // The table Type counts from 1 while GemstoneType counts from 0: Type 3 gives enum
                // value 2, and a Type of 0 or below falls back to 0.
                gemstone.m_GemstoneType = (GemstoneType)(data.Type > 0 ? data.Type - 1 : 0);
                m_Gemstones[lst[i].id] = gemstone;
            }
            // This runs for new and existing stones alike, so a repeated id moves that stone and
            // reactivates it.
            gemstone._id = lst[i].id;
            gemstone.name = "Gemstone_" + lst[i].id;
            gemstone.transform.position = new Vector3(lst[i].pos_x, lst[i].pos_y, lst[i].pos_z);
            gemstone.gameObject.SetActive(true);
        }
    }

    public void DeleteGemstoneItem(int id)
    {
        Gemstone gemstone;
        if (m_Gemstones.TryGetValue(id, out gemstone) && gemstone != null)
            Object.Destroy(gemstone.gameObject);
        // The id is removed even when nothing live was stored, so a later update can create the
        // stone again.
        m_Gemstones.Remove(id);
    }

    public void UnLoad()
    {
        Clear();
        GemstoneData[] datas = SingletonTable<GemstoneDataManager>.Instance.GetAllItem();
        for (int i = 0; i < datas.Length; i++)
        {
            // Only templates this manager actually loaded are released, by the same Res_name used
            // to load them.
            if (m_Templates.ContainsKey(datas[i].ID))
                ResourceManager.DeleteResource(datas[i].Res_name);
        }
        m_Templates.Clear();
    }

    private void Clear()
    {
        foreach (Gemstone gemstone in m_Gemstones.Values)
        {
            if (gemstone != null)
                Object.Destroy(gemstone.gameObject);
        }
        m_Gemstones.Clear();
    }
}
