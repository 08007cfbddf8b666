/*
 * Runs the player profile window. The profile passed to SetData is applied when the window
 * finishes opening, and the same callback builds the head-icon picker and loads the random name
 * list. Button events from the view are routed here to open the rename panel, fill in a random
 * name, confirm a rename, open the icon picker or scroll it. UpdatePlayerName and UpdatePlayerIcon
 * push later changes into the view while it is open. ResetDataEmpty releases the loaded icon item
 * prefab.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;



public class PlayerInfoCtrl : UISingleton<PlayerInfoCtrl>, ISystemCtrl
{

    public UIPlayerInfoView m_UIPlayerInfoView;

    /// <summary>
    /// Profile to show. It must be set with SetData before OpenView, since only the open callback
    /// reads it.
    /// </summary>
    private stMiniPlayerInfo _data = null;


    //变更头像租组件
    private GameObject ChangeHeadIconObj = null;
    /// <summary>
    /// Resource name of the prefab cloned for each selectable head icon. It is used both to load
    /// the prefab and to delete it.
    /// </summary>
    private string ChangeHeadIconName = "changeheadiconitem";

    //随机名字列表
    private List<string> _name1Lst = new List<string>();
    private List<string> _name2Lst = new List<string>();
    private List<string> _name3Lst = new List<string>();

    public PlayerInfoCtrl() : base()
    {
        DispatcherBase<UIDispatcher, object[], string>.Instance.AddEventLisntener("UIPlayerInfoView_changename", OnClickReNameBtn);
        DispatcherBase<UIDispatcher, object[], string>.Instance.AddEventLisntener("UIPlayerInfoView_changehead", OnClickReIconBtn);
        DispatcherBase<UIDispatcher, object[], string>.Instance.AddEventLisntener("UIPlayerInfoView_renamebtn", OnClickReNameOkBtn);
        DispatcherBase<UIDispatcher, object[], string>.Instance.AddEventLisntener("UIPlayerInfoView_reheadbtn", OnClickRandomNameBtn);
        DispatcherBase<UIDispatcher, object[], string>.Instance.AddEventLisntener("UIPlayerInfoView_btn_left", OnClickLeft);
        DispatcherBase<UIDispatcher, object[], string>.Instance.AddEventLisntener("UIPlayerInfoView_btn_right", OnClickRight);
    }

    void OnClickRight(object[] p)
    {
        // Scrolls the icon list by 5 steps; the sign sets the direction.
        m_UIPlayerInfoView._HeadScrollView.Scroll(5);
    }

    void OnClickLeft(object[] p)
    {
        m_UIPlayerInfoView._HeadScrollView.Scroll(-5);
    }

    void OnClickRandomNameBtn(object[] p)
    {
        string str = GetRandomName();
        m_UIPlayerInfoView.SetRandomNameLbl(str);
    }
    void OnClickReNameBtn(object[] p)
    {        
        m_UIPlayerInfoView.SetReNameObjActive(true);
    }

    void OnClickReIconBtn(object[] p)
    {
        m_UIPlayerInfoView._objIconLst.SetActive(true);
        // Selection marks are refreshed each time the list opens, because the chosen icon may have
        // changed since the items were built.
        UpdateSelectIconState();
    }

    void OnClickReNameOkBtn(object[] p)
    {
        m_UIPlayerInfoView.DealReName();
    }

    public void SetData(stMiniPlayerInfo data)
    {
        _data = data;
    }
    public void OpenView(UIASSETS_ID type)
    {
        UISingleton<UIViewUtil>.Instance.OpenWindow(type, GetUIWindowViewBase);
    }

    public void DealSex()
    {
        if (null == m_UIPlayerInfoView)
        {
            return;
        }
        m_UIPlayerInfoView.DealSex();
    }

    /// <summary>
    /// 获自窗口打开完成进行更新
    /// </summary>
    /// <param name="obj"></param>
    private void GetUIWindowViewBase(GameObject obj)
    {
        m_UIPlayerInfoView = obj.GetComponent<UIPlayerInfoView>();
        // Reads whatever SetData stored; a null _data is passed on unchanged.
        m_UIPlayerInfoView.InitData(_data);

        //加载头像底板
        LoadChangeHeadIconObj();

        //加载随机名字配置
        LoadRandomNameData();

    }

    public override void Dispose()
    {
        base.Dispose();
        DispatcherBase<UIDispatcher, object[], string>.Instance.RemoveEventListener("UIPlayerInfoView_changename", OnClickReNameBtn);
        DispatcherBase<UIDispatcher, object[], string>.Instance.RemoveEventListener("UIPlayerInfoView_changehead", OnClickReIconBtn);
        DispatcherBase<UIDispatcher, object[], string>.Instance.RemoveEventListener("UIPlayerInfoView_renamebtn", OnClickReNameOkBtn);
        DispatcherBase<UIDispatcher, object[], string>.Instance.RemoveEventListener("UIPlayerInfoView_reheadbtn", OnClickRandomNameBtn);
        DispatcherBase<UIDispatcher, object[], string>.Instance.RemoveEventListener("UIPlayerInfoView_btn_left", OnClickLeft);
        DispatcherBase<UIDispatcher, object[], string>.Instance.RemoveEventListener("UIPlayerInfoView_btn_right", OnClickRight);
    }
    public void ResetDataEmpty()
    {
        ChangeHeadIconObj = null;
        // Both the cached reference and the loaded resource are released, so the next
        // LoadChangeHeadIconObj loads the prefab again.
        ResourceManager.DeleteResource(ChangeHeadIconName);
    }

    public void UpdatePlayerName(string name)
    {
        if (null == m_UIPlayerInfoView)
        {
            return;
        }
        m_UIPlayerInfoView.SetPlayerName(name);
    }

    public void UpdatePlayerIcon(int id)
    {
        if (null == m_UIPlayerInfoView)
        {
            return;
        }

        // The id is stored before the table lookup. An id missing from HeadIconManager still
        // updates the view's current id but leaves the sprite unchanged.
        m_UIPlayerInfoView._RoleHeadIconID = id;

        HeadIconData _data = SingletonTable<HeadIconManager>.Instance.GetItem(id);
        if (null == _data)
        {
            return;
        }

        // The large sprite name is used here; picker items get the small one.
        m_UIPlayerInfoView.tex_touxiang.spriteName = _data.resource_name_max;
    }
    ///------------------------------------------------------------------
    /// 加载玩家头像 异步加载 完成回调
    ///------------------------------------------------------------------
    private void LoadRoleIconCallBack(UnityEngine.Object obj, ParamData param)
    {
        m_UIPlayerInfoView._spIcon.mainTexture = obj as Texture;
    }


    //============    加载头像底板对象 资源管理中的头像底板
    public void LoadChangeHeadIconObj()
    {
        // Loads synchronously and hands the result straight to the callback-style method, so the
        // picker is built before the window callback returns.
        var asset = ResourceManager.LoadResource(ResourceManager.ResourceType.ResourceType_UI, ChangeHeadIconName) as GameObject;
        ChangeHeadIconCallback(asset, null);
    }

    private void ChangeHeadIconCallback(UnityEngine.Object asset, ParamData param)
    {
        ChangeHeadIconObj = asset as GameObject;
        UpdateHeadIconLst();
    }

    public void UpdateHeadIconLst()
    {
        // A missing grid or a failed load leaves the picker empty.
        if (null == m_UIPlayerInfoView._iconGrid || null == ChangeHeadIconObj)
        {
            return;
        }

        HeadIconData[] _datalst = SingletonTable<HeadIconManager>.Instance.GetAllItem();
        if (null == _datalst)
        {
            return;
        }

        if (null == ChangeHeadIconObj)
        {
            return;
        }

        // The list object is switched on while items are created and the grid is repositioned. It
        // is switched off at the end until the change-head button shows it.
        m_UIPlayerInfoView._objIconLst.SetActive(true);

        for (int i = 0; i < _datalst.Length; i++)
        {
            // Each call clones one new item per table row and keeps the existing children, so a
            // second call on the same view doubles the list.
            GameObject Icon = UnityEngine.Object.Instantiate(ChangeHeadIconObj);
            if (null == Icon)
            {
                continue;
            }
            Icon.transform.parent = m_UIPlayerInfoView._iconGrid.transform;
            Icon.transform.localPosition = Vector3.zero;
            Icon.transform.localRotation = Quaternion.identity;
            Icon.transform.localScale = Vector3.one;
            ChangeHeadIconItem iconItem = Icon.GetComponent<ChangeHeadIconItem>();
            if (null == iconItem)
            {
                continue;
            }
            // Each item gets its icon id, its small sprite name and the current icon id, from
            // which UpdateSelectState marks the selected one.
            iconItem.InitData(_datalst[i].deadid, _datalst[i].resource_name_min, m_UIPlayerInfoView._RoleHeadIconID);
            iconItem.UpdateSelectState();
        }

        m_UIPlayerInfoView._iconGrid.Reposition();

        m_UIPlayerInfoView._objIconLst.SetActive(false);
    }

    void UpdateSelectIconState()
    {
        // This runs after _objIconLst is switched on, because GetComponentsInChildren without
        // arguments skips inactive objects.
        ChangeHeadIconItem[] iconItemlst = m_UIPlayerInfoView._iconGrid.GetComponentsInChildren<ChangeHeadIconItem>();
        if (null == iconItemlst)
        {
            return;
        }

        for (int i = 0; i < iconItemlst.Length; i++)
        {
            if (null == iconItemlst[i])
            {
                continue;
            }
            iconItemlst[i].UpdateSelectState();
        }
    }

    public void HideReIconobj()
    {
        if (null == m_UIPlayerInfoView)
        {
            return;
        }
        m_UIPlayerInfoView._objIconLst.SetActive(false);
    }

    //加载随机名字配置
    private void LoadRandomNameData()
    {
        // The lists are rebuilt on each window opening, and only name1 of each config row is
        // collected.
        _name1Lst.Clear();
        _name2Lst.Clear();
        RandomNameConfigData[] _dataArray = SingletonTable<RandomNameConfigManager>.Instance.GetAllItem();
        if (null == _dataArray || _dataArray.Length == 0)
        {
            return;
        }
        for (int i = 0; i < _dataArray.Length; i++)
        {
            _name1Lst.Add(_dataArray[i].name1);
        }
    }


    private string GetRandomName()
    {
        // Random.Range with ints excludes the upper bound, so the index runs from 0 to Count - 1.
        // At least one name must be loaded, since an empty list has no index 0.
        int index = UnityEngine.Random.Range(0, _name1Lst.Count);
        return _name1Lst[index];
    }
}
