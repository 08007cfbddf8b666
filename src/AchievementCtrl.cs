/*
 * Drives an achievement and task window. It stores server-supplied achievement and task arrays,
 * opens the window and, once the view arrives, fills two grids with item rows built from prefab
 * templates. Rows are ordered by Sort before they are instantiated. The Refresh methods rebuild a
 * grid only after the matching Update method has built it once and created its row list. Every
 * grid method relies on the view reference set in the open callback, so the window must be open
 * first; separately, gold and Dim fly effects are spawned toward currency positions and timed out
 * by DealEffectUpdate.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class AchievementCtrl : UISingleton<AchievementCtrl>, ISystemCtrl
{
    private string _TemplateAchieItemName = "AchievementItem";
    private string _TemplateTaskItemName = "TaskItem";
    public UIAchievementView m_UIAchievementView;
    private s2c_achievementdata[] _Lst_achie;
    /// <summary>
    /// Task array stored by SetData_Task and rendered when the window's view arrives.
    /// </summary>
    private s2c_achievementdata[] _Lst_task;
    /// <summary>
    /// Template prefab kept after the first build so RefreshAchieItem can instantiate rows without
    /// reloading it.
    /// </summary>
    private Object _TemplateAchieItem;
    public List<GameObject> m_AchievementItemLst;
    private Object _TemplateTaskItem;
    public List<GameObject> m_TaskItemLst;
    /// <summary>
    /// Live fly effects keyed by Time.realtimeSinceStartup at spawn time; DealEffectUpdate uses the
    /// key to compute each effect's age in seconds.
    /// </summary>
    private Dictionary<float, GameObject> _objEffectLst = new Dictionary<float, GameObject>();
    public AchievementCtrl()
    {
        // These handlers are registered in the constructor, and Dispose removes them with
        // delegates built from the same methods.
        DispatcherBase<UIDispatcher, object[], string>.Instance.AddEventLisntener(string.Format("UIAchievementView_acquisitionbtn"), new DispatcherBase<UIDispatcher, object[], string>.OnActionHandler(AchievementAcquisition));
        DispatcherBase<UIDispatcher, object[], string>.Instance.AddEventLisntener(string.Format("UIAchievementView_dailytaskbtn"), new DispatcherBase<UIDispatcher, object[], string>.OnActionHandler(AchievementDailytask));
    }
    private void AchievementDailytask(object[] p)
    {
    }
    private void AchievementAcquisition(object[] p)
    {
    }
    public void SetData_Achie(s2c_achievementdata[] Lst)
    {
        _Lst_achie = Lst;
    }
    public void SetData_Task(s2c_achievementdata[] Lst)
    {
        _Lst_task = Lst;
    }
    public void OpenView(UIASSETS_ID type)
    {
        // GetUIWindowViewBase is passed as the callback that receives the window's GameObject.
        UISingleton<UIViewUtil>.Instance.OpenWindow(type, GetUIWindowViewBase);
    }
    private void GetUIWindowViewBase(GameObject obj)
    {
        // This must be set before any grid method runs, since they all parent rows under this
        // view's grids.
        m_UIAchievementView = obj.GetComponent<UIAchievementView>();
        UISingleton<CurrencyResCtrl>.Instance.Show();
        // Only the task grid is built here, from the array given to SetData_Task; a null or empty
        // array leaves it empty.
        UpdateTaskLst(_Lst_task);
        UmengAnalytics.SetTaskParticipation("成就任务", 1);
        // _redState is used as a bit set: value 1 drives the achievement red dot and 2 the task
        // red dot, so 3 lights both and 2 lights only the task dot.
        if ((GlobalFunc._redState & 1) != 0)
        {
            UISingleton<AchievementCtrl>.Instance.SetAchieRedDot(true);
        }
        else
        {
            UISingleton<AchievementCtrl>.Instance.SetAchieRedDot(false);
        }
        if ((GlobalFunc._redState & 2) != 0)
        {
            UISingleton<AchievementCtrl>.Instance.SetTaskRedDot(true);
        }
        else
        {
            UISingleton<AchievementCtrl>.Instance.SetTaskRedDot(false);
        }
    }
    /// <summary>
    /// The listeners the constructor added are removed after the base disposal has run.
    /// </summary>
    public override void Dispose()
    {
        base.Dispose();
        DispatcherBase<UIDispatcher, object[], string>.Instance.RemoveEventListener(string.Format("UIAchievementView_acquisitionbtn"), new DispatcherBase<UIDispatcher, object[], string>.OnActionHandler(AchievementAcquisition));
        DispatcherBase<UIDispatcher, object[], string>.Instance.RemoveEventListener(string.Format("UIAchievementView_dailytaskbtn"), new DispatcherBase<UIDispatcher, object[], string>.OnActionHandler(AchievementDailytask));
    }
    #region Achievement
    public void UpdateAchievementLst(s2c_achievementdata[] Lst)
    {
        // Null or empty input returns before the row list is created, so RefreshAchieItem keeps
        // returning early until a non-empty build has happened.
        if (Lst == null || Lst.Length == 0)
        {
            return;
        }
        if (m_AchievementItemLst == null)
        {
            m_AchievementItemLst = new List<GameObject>();
        }
        ParamData param = new ParamData(Lst);
        // The template loads synchronously and is handed straight to ItemCallback along with the
        // wrapped array.
        GameObject obj = ResourceManager.LoadResource(ResourceManager.ResourceType.ResourceType_UI, _TemplateAchieItemName) as GameObject;
        ItemCallback(obj, param);
    }
    /// <summary>
    /// Reorders in place into three groups: entries whose state is neither 0 nor 2 come first, then
    /// state 0, then state 2, each group keeping input order apart from the id swap. An entry with
    /// id 12 in the first group is swapped to index 0, and if several match, the last one found
    /// ends up there. Example: A(state 2), B(1), C(0), D(1, id 12) leave [B, D], the swap gives [D,
    /// B], and appending yields [D, B, C, A].
    /// </summary>
    private void Sort(ref List<s2c_achievementdata> Lst)
    {
        List<s2c_achievementdata> lstGet = new List<s2c_achievementdata>();
        List<s2c_achievementdata> lstNotComplete = new List<s2c_achievementdata>();
        // The index advances only when nothing is removed, because RemoveAt shifts the next entry
        // into slot i.
        for (int i = 0; i < Lst.Count; )
        {
            if (Lst[i].state == 0)
            {
                lstNotComplete.Add(Lst[i]);
                Lst.RemoveAt(i);
            }
            else if (Lst[i].state == 2)
            {
                lstGet.Add(Lst[i]);
                Lst.RemoveAt(i);
            }
            else
            {
                ++i;
            }
        }
        // At this point only the first group remains in Lst, so state 0 and 2 entries never move
        // to the front by id.
        for (int i = 0; i < Lst.Count; i++)
        {
            if (Lst[i].id == 12 && i != 0)
            {
                s2c_achievementdata tmpData = Lst[0];
                Lst[0] = Lst[i];
                Lst[i] = tmpData;
            }
        }
        for (int i = 0; i < lstNotComplete.Count; i++)
        {
            Lst.Add(lstNotComplete[i]);
        }
        for (int i = 0; i < lstGet.Count; i++)
        {
            Lst.Add(lstGet[i]);
        }
    }
    private void ItemCallback(Object asset, ParamData param)
    {
        // Cached for RefreshAchieItem, which instantiates from it without reloading.
        _TemplateAchieItem = asset;
        List<s2c_achievementdata> lsttemp = new List<s2c_achievementdata>();
        // Sorting works on this copy, so the caller's array keeps its order.
        lsttemp.AddRange(param._achevementLst);
        Sort(ref lsttemp);
        for (int i = 0; i < lsttemp.Count; i++)
        {
            GameObject childObj = Object.Instantiate(asset) as GameObject;
            childObj.transform.parent = m_UIAchievementView._gridAchie.transform;
            childObj.transform.localPosition = Vector3.zero;
            childObj.transform.localRotation = Quaternion.identity;
            childObj.transform.localScale = Vector3.one;
            // Rows are named by their sorted position, counting from 0.
            childObj.name = i.ToString();
            AchievementItem ACItem = childObj.GetComponent<AchievementItem>();
            if (ACItem != null)
            {
                ACItem.InitData(lsttemp[i]);
            }
            m_AchievementItemLst.Add(childObj);
            // The first sorted row supplies the guide's achievement receive button; as with the
            // task grid, ACItem is read here without a null check.
            if (i == 0)
            {
                m_UIAchievementView.guideAchieReceiveBtn = ACItem._btnReceiveBtn.gameObject;
            }
        }
        m_UIAchievementView._gridAchie.Reposition();
    }
    public void RefreshAchieItem(s2c_achievementdata[] Lst)
    {
        // Returns unless a prior UpdateAchievementLst has built rows, which also set
        // _TemplateAchieItem.
        if (m_AchievementItemLst == null || m_AchievementItemLst.Count == 0)
        {
            return;
        }
        if (Lst == null || Lst.Length == 0)
        {
            return;
        }
        // DestroyImmediate removes the child at once, so childCount falls on each pass; a deferred
        // Destroy would leave the count unchanged within this frame and the loop would not end.
        while (m_UIAchievementView._gridAchie.transform.childCount > 0)
        {
            Object.DestroyImmediate(m_UIAchievementView._gridAchie.transform.GetChild(0).gameObject);
        }
        List<s2c_achievementdata> lstAchievementdata = new List<s2c_achievementdata>();
        lstAchievementdata.AddRange(Lst);
        Sort(ref lstAchievementdata);
        // Unlike the first build, this rebuild does not reassign the guide button reference.
        for (int i = 0; i < lstAchievementdata.Count; i++)
        {
            GameObject childObj = Object.Instantiate(_TemplateAchieItem) as GameObject;
            childObj.transform.parent = m_UIAchievementView._gridAchie.transform;
            childObj.transform.localPosition = Vector3.zero;
            childObj.transform.localRotation = Quaternion.identity;
            childObj.transform.localScale = Vector3.one;
            childObj.name = i.ToString();
            AchievementItem ACItem = childObj.GetComponent<AchievementItem>();
            if (ACItem != null)
            {
                ACItem.InitData(lstAchievementdata[i]);
            }
            m_AchievementItemLst.Add(childObj);
        }
        m_UIAchievementView._gridAchie.repositionNow = true;
        m_UIAchievementView._gridAchie.Reposition();
    }
    #endregion
    #region Task
    public void UpdateTaskLst(s2c_achievementdata[] Lst)
    {
        if (Lst == null || Lst.Length == 0)
        {
            return;
        }
        if (m_TaskItemLst == null)
        {
            m_TaskItemLst = new List<GameObject>();
        }
        // Same flow as the achievement list, but with the task template and ItemTaskCallback.
        ParamData param = new ParamData(Lst);
        GameObject obj = ResourceManager.LoadResource(ResourceManager.ResourceType.ResourceType_UI, _TemplateTaskItemName) as GameObject;
        ItemTaskCallback(obj, param);
    }
    private void ItemTaskCallback(Object asset, ParamData param)
    {
        _TemplateTaskItem = asset;
        List<s2c_achievementdata> lsttemp = new List<s2c_achievementdata>();
        lsttemp.AddRange(param._achevementLst);
        Sort(ref lsttemp);
        for (int i = 0; i < lsttemp.Count; i++)
        {
            GameObject childObj = Object.Instantiate(asset) as GameObject;
            childObj.transform.parent = m_UIAchievementView._gridTask.transform;
            childObj.transform.localPosition = Vector3.zero;
            childObj.transform.localRotation = Quaternion.identity;
            childObj.transform.localScale = Vector3.one;
            childObj.name = i.ToString();
            AchievementItem TItem = childObj.GetComponent<AchievementItem>();
            if (TItem != null)
            {
                TItem.InitData(lsttemp[i]);
            }
            // The first sorted row feeds the guide's receive button. TItem is read here without a
            // null check, so the template must carry AchievementItem.
            if (i == 0)
            {
                m_UIAchievementView.guideReceiveBtn = TItem._btnReceiveBtn.gameObject;
            }
            m_TaskItemLst.Add(childObj);
        }
        m_UIAchievementView._gridTask.Reposition();
    }

    public void RefreshTaskItem(s2c_achievementdata[] Lst)
    {
        // Returns unless UpdateTaskLst has built rows and cached _TemplateTaskItem.
        if (m_TaskItemLst == null || m_TaskItemLst.Count == 0)
        {
            return;
        }
        if (Lst == null || Lst.Length == 0)
        {
            return;
        }
        // Uses the same immediate teardown as RefreshAchieItem, for the same reason.
        while (m_UIAchievementView._gridTask.transform.childCount > 0)
        {
            Object.DestroyImmediate(m_UIAchievementView._gridTask.transform.GetChild(0).gameObject);
        }
        List<s2c_achievementdata> lstAchievementdata = new List<s2c_achievementdata>();
        lstAchievementdata.AddRange(Lst);
        Sort(ref lstAchievementdata);
        for (int i = 0; i < lstAchievementdata.Count; i++)
        {
            GameObject childObj = Object.Instantiate(_TemplateTaskItem) as GameObject;
            childObj.transform.parent = m_UIAchievementView._gridTask.transform;
            childObj.transform.localPosition = Vector3.zero;
            childObj.transform.localRotation = Quaternion.identity;
            childObj.transform.localScale = Vector3.one;
            childObj.name = i.ToString();
            AchievementItem TItem = childObj.GetComponent<AchievementItem>();
            if (TItem != null)
            {
                TItem.InitData(lstAchievementdata[i]);
            }
            m_TaskItemLst.Add(childObj);
        }
        m_UIAchievementView._gridTask.repositionNow = true;
        m_UIAchievementView._gridTask.Reposition();
    }
    #endregion
    /// <summary>
    /// 释放资源
    /// </summary>
    public void Destroy()
    {
        // Clearing the lists drops only the references; the row objects under the grids are not
        // destroyed here.
        if (m_AchievementItemLst != null)
        {
            m_AchievementItemLst.Clear();
            m_AchievementItemLst = null;
        }
        if (m_TaskItemLst != null)
        {
            m_TaskItemLst.Clear();
            m_TaskItemLst = null;
        }
        _TemplateAchieItem = null;
        _TemplateTaskItem = null;
        // Releases the loaded templates by the same names used to load them.
        ResourceManager.DeleteResource(_TemplateAchieItemName);
        ResourceManager.DeleteResource(_TemplateTaskItemName);
        // Also destroys any fly effects still tracked in _objEffectLst.
        DeleteEffect();
    }
    /// <summary>
    /// Guarded because the view exists only after the window has opened.
    /// </summary>
    private void InitState()
    {
        if (null == m_UIAchievementView)
        {
            return;
        }
        m_UIAchievementView.InitSelectState();
    }
    /// <summary>
    /// Both red-dot setters do nothing until the view exists, so calls made before the window opens
    /// are dropped.
    /// </summary>
    public void SetAchieRedDot(bool b)
    {
        if (m_UIAchievementView == null)
        {
            return;
        }
        m_UIAchievementView.SetAchieRedDot(b);
    }
    public void SetTaskRedDot(bool b)
    {
        if (m_UIAchievementView == null)
        {
            return;
        }
        m_UIAchievementView.SetTaskRedDot(b);
    }

    public void PlayFlyEffect_Gold(Vector3 pos)
    {
        // The asset loads through AssetInfoMgr, and the start position travels in ParamData to the
        // callback.
        AssetInfoMgr.Instance.LoadAsset(EAssetType.EAssetType_Effect, "effect_ui_feijinbi", PlayFlyEffectCallBack_Gold, new ParamData(pos));
    }
    public void PlayFlyEffect_Dim(Vector3 pos)
    {
        AssetInfoMgr.Instance.LoadAsset(EAssetType.EAssetType_Effect, "effect_ui_feizuanshi", PlayFlyEffect_CallBack_Dim, new ParamData(pos));
    }

    private void PlayFlyEffectCallBack_Gold(Object asset, ParamData param)
    {
        // Spawned at param.v and moved by iTween to the gold position reported by CurrencyResCtrl.
        GameObject effect = Object.Instantiate(asset, param.v, Quaternion.identity) as GameObject;
        Hashtable args = new Hashtable();
        args.Add("position", new Vector3(UISingleton<CurrencyResCtrl>.Instance.getGoldPos().x, UISingleton<CurrencyResCtrl>.Instance.getGoldPos().y, UISingleton<CurrencyResCtrl>.Instance.getGoldPos().z));
        iTween.MoveTo(effect, args);
        // Keyed by realtime seconds so DealEffectUpdate can age the effect.
        _objEffectLst.Add(Time.realtimeSinceStartup, effect);
    }
    private void PlayFlyEffect_CallBack_Dim(Object asset, ParamData param)
    {
        GameObject effect = Object.Instantiate(asset, param.v, Quaternion.identity) as GameObject;
        Hashtable args = new Hashtable();
        // Same as the gold callback, but the target is CurrencyResCtrl's Dim position.
        args.Add("position", new Vector3(UISingleton<CurrencyResCtrl>.Instance.getDimPos().x, UISingleton<CurrencyResCtrl>.Instance.getDimPos().y, UISingleton<CurrencyResCtrl>.Instance.getDimPos().z));
        iTween.MoveTo(effect, args);
        _objEffectLst.Add(Time.realtimeSinceStartup, effect);
    }

    /// <summary>
    /// Destroys at most one effect per call: the first entry found that is at least one second old.
    /// Breaking out right after Remove is required, because continuing a foreach after the
    /// dictionary changes throws.
    /// </summary>
    public void DealEffectUpdate()
    {
        foreach (var add in _objEffectLst)
        {
            if (Time.realtimeSinceStartup - add.Key >= 1)
            {
                Object.Destroy(add.Value);
                _objEffectLst.Remove(add.Key);
                break;
            }
        }
        return;
    }

    /// <summary>
    /// Destroys every tracked effect and then empties the dictionary; clearing after the loop keeps
    /// the enumeration valid.
    /// </summary>
    private void DeleteEffect()
    {
        foreach (var add in _objEffectLst)
        {
            Object.Destroy(add.Value);
        }
        _objEffectLst.Clear();
        return;
    }
}
