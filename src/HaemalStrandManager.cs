/*
 * Keeps one health bar per player id. The bar prefab is loaded lazily and each instance is
 * parented under the centre container of the scene UI. Creating a bar first destroys any bar the
 * id already has, so each id maps to at most one bar. UnLoad destroys all bars and releases the
 * prefab.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The health bars over the cars in battle, one per player id, made from the UI prefab
/// "HaemalStrand" under the scene's UI container.
/// </summary>
public class HaemalStrandManager
{
    private static HaemalStrandManager s_Insance;

    public static HaemalStrandManager Instance()
    {
        if (s_Insance == null)
            s_Insance = new HaemalStrandManager();
        return s_Insance;
    }

    private readonly Dictionary<int, HaemalStrand> m_HaemalStrands = new Dictionary<int, HaemalStrand>();
    /// <summary>
    /// Loaded on the first bar creation and kept until UnLoad; if loading fails, the next call
    /// tries again.
    /// </summary>
    private Object m_Template;

    public void CreatHaemalStrandUI(Transform namePoint, string name, int playerid, int team, bool bChief)
    {
        OnDestroyObj(playerid);
        if (m_Template == null)
            m_Template = ResourceManager.LoadResource(ResourceManager.ResourceType.ResourceType_UI, "HaemalStrand");
        if (m_Template == null)
            return;
        GameObject obj = Object.Instantiate(m_Template) as GameObject;
        obj.transform.parent = UISceneViewBase.Insance.Container_Center;
        // Setting the parent keeps the world transform, so the local scale is reset to one under
        // the container.
        obj.transform.localScale = Vector3.one;
        HaemalStrand haemalStrand = obj.GetComponent<HaemalStrand>();
        haemalStrand.InitHaemalStrand(namePoint, name, playerid, team, bChief);
        m_HaemalStrands[playerid] = haemalStrand;
    }

    public HaemalStrand GetHaemalStrand(int playerid)
    {
        HaemalStrand haemalStrand;
        // Gives null when the id has no bar.
        m_HaemalStrands.TryGetValue(playerid, out haemalStrand);
        return haemalStrand;
    }

    public void SetHaemaStrand(int playerid, bool bShow)
    {
        HaemalStrand haemalStrand = GetHaemalStrand(playerid);
        if (haemalStrand != null)
            haemalStrand.gameObject.SetActive(bShow);
    }

    public void OnDestroyObj(int playerid)
    {
        HaemalStrand haemalStrand = GetHaemalStrand(playerid);
        if (haemalStrand != null)
            Object.Destroy(haemalStrand.gameObject);
        m_HaemalStrands.Remove(playerid);
    }

    public void UnLoad()
    {
        foreach (HaemalStrand haemalStrand in m_HaemalStrands.Values)
        {
            if (haemalStrand != null)
                Object.Destroy(haemalStrand.gameObject);
        }
        m_HaemalStrands.Clear();
        // The resource is released only if this manager loaded it.
        if (m_Template != null)
            ResourceManager.DeleteResource("HaemalStrand");
        m_Template = null;
    }
}
