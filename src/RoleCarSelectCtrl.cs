/*
 * Runs the role-and-car selection screen. Before its window opens, it fills the random-name list,
 * requests a car model for each selectable entry into the matching child of a scene object, and
 * selects the first entry. Left and right button events step a shared index, refresh the view and
 * the car and person ids sent on confirm, and start a rotation that Update eases toward one of
 * three preset angles. Confirm checks the typed name and sends a choose-car request.
 * ReceiveRoleCarData applies the server's reply and loads the main scene.
 */
using System.Collections.Generic;
using ZalviTix;
using UnityEngine;

public class RoleCarSelectCtrl : UISingleton<RoleCarSelectCtrl>, ISystemCtrl
{
    #region 变量

    public UIRoleCarSelectView m_UIRoleCarSelectView;

    /// <summary>
    /// Three Y angles 120° apart. The same index picks both an angle here and an entry in
    /// m_rolecars, and the left/right handlers keep it in 0..2.
    /// </summary>
    private Vector3[] rotationAngles = new Vector3[]
    {
        new Vector3(0f,0f,0f),
        new Vector3(0,120f,0),
        new Vector3(0f,240f,0)
    };

    public GameObject RotationCarRoot;
    /// <summary>
    /// Current slot, shared by rotationAngles and m_rolecars.
    /// </summary>
    private int index;
    /// <summary>
    /// True while the root is turning. The left/right handlers ignore clicks while it is set, and
    /// UpdateRotation clears it once within 1° of the target.
    /// </summary>
    private bool bStartMove;

    private SelectRolecarInfo[] m_rolecars;

    private SelectRolecarInfo targetRolecar;

    private string targetname;

    /// <summary>
    /// Car id sent on confirm, derived from targetRolecar each time the selection changes.
    /// </summary>
    private int _CarID;

    /// <summary>
    /// Person id sent on confirm: the car attribute's role is used as a FittingData key, and that
    /// entry's role is this value.
    /// </summary>
    private int _PersonID;

    /// <summary>
    /// Armed by OnStartMove so that OnStopMove turns the light effect off only once per move.
    /// </summary>
    private bool bStopMove;

    #endregion

    #region 构造函数

    /// <summary>
    /// All three lists are cleared on load, but only _name1Lst is filled and read.
    /// </summary>
    List<string> _name1Lst = new List<string>();
    List<string> _name2Lst = new List<string>();
    List<string> _name3Lst = new List<string>();

    public RoleCarSelectCtrl()
    {
        // Registers the four button events with the UI dispatcher. Dispose removes these same
        // four.
        DispatcherBase<UIDispatcher, object[], string>.Instance.AddEventLisntener("UIRoleCarSelectView_leftbtn",
            RoleCarSelectLeft);
        DispatcherBase<UIDispatcher, object[], string>.Instance.AddEventLisntener("UIRoleCarSelectView_rightbtn",
            RoleCarSelectRight);
        DispatcherBase<UIDispatcher, object[], string>.Instance.AddEventLisntener("UIRoleCarSelectView_randombtn",
            RoleCarSelectRandom);
        DispatcherBase<UIDispatcher, object[], string>.Instance.AddEventLisntener("UIRoleCarSelectView_confirmbtn",
            RoleCarSelectConfirm);
    }

    #endregion

    #region 方法

    public void OpenView(UIASSETS_ID type)
    {
        // Must run before OpenWindow, because the window callback reads targetRolecar, which is
        // set here.
        OnBeforeView();
        UISingleton<UIViewUtil>.Instance.OpenWindow(type, GetUIWindowViewBase);
    }

    public void OnBeforeView()
    {
        LoadRandomNameData();


        // Found by name. Child i receives the model for entry i, so the root needs at least as
        // many children as the table has entries.
        RotationCarRoot = GameObject.Find("RotationCarRoot");
        m_rolecars = SingletonTable<SelectRolecarInfoManager>.Instance.GetAllItem();

        for (int i = 0; i < m_rolecars.Length; i++)
        {
            SetSingleData(RotationCarRoot.transform.GetChild(i).gameObject, m_rolecars[i]);
        }

        targetRolecar = m_rolecars[0];
    }

    private void GetUIWindowViewBase(GameObject obj)
    {
        m_UIRoleCarSelectView = obj.GetComponent<UIRoleCarSelectView>();
        // Pushes the preselected entry into the new view and derives _CarID and _PersonID, so
        // confirming without moving sends the first entry's ids.
        SetAllData();
    }

    private void SetAllData()
    {
        m_UIRoleCarSelectView.SetUI(targetRolecar);

        _CarID = targetRolecar.CarID;
        var m_BumperCarAttribute = SingletonTable<BumperCarAttributeManager>.Instance.GetItem(_CarID);
        var m_FittingDatavar = SingletonTable<FittingDataManager>.Instance.GetItem(m_BumperCarAttribute.role);
        _PersonID = m_FittingDatavar.role;
    }


    /// <summary>
    /// Follows CarID to the car attribute and attribute.role to the fitting data. If either lookup
    /// is missing, it logs and returns, leaving that slot without a model. The slot and the
    /// fitting's role id travel to the callback in ParamData.
    /// </summary>
    private void SetSingleData(GameObject posi, SelectRolecarInfo rolecar)
    {
        //先加载车辆模型
        BumperCarAttribute _BumperCarAttribute =
          SingletonTable<BumperCarAttributeManager>.Instance.GetItem(rolecar.CarID);
        if (_BumperCarAttribute == null)
        {
            ClientLog.Instance.LogError("attribute is null...............");
            return;
        }
        FittingData _FittingData = SingletonTable<FittingDataManager>.Instance.GetItem(_BumperCarAttribute.role);
        if (_FittingData == null)
        {
            ClientLog.Instance.LogError("fitting is null...............");
            return;
        }
        AssetInfoMgr.Instance.LoadAsset(EAssetType.EAssetType_Car, _BumperCarAttribute.resource_name,
               LoadCarAssetCallBack, new ParamData(posi, _FittingData.role));

     
    }

    /// <summary>
    /// A null asset leaves the slot empty. Otherwise the car is instantiated and parented under the
    /// slot, and then the role model is requested with the car instance as its parent.
    /// </summary>
    private void LoadCarAssetCallBack(Object asset, ParamData param)
    {
        if (null == asset)
        {
            return;
        }
        GameObject obj = Object.Instantiate(asset) as GameObject;
        // The Rigidbody is removed so physics does not move a model that is only for display.
        if (obj.GetComponent<Rigidbody>() != null)
        {
            Object.Destroy(obj.GetComponent<Rigidbody>());
        }
        GameObject posi = param.Obj;
        int roleid = param.iParam;
        obj.transform.parent =posi.transform;
        // Resetting the local transform after parenting puts the model exactly at the slot's
        // origin, with no rotation and unit scale.
        obj.transform.localPosition = Vector3.zero;
        obj.transform.localRotation = Quaternion.identity;
        obj.transform.localScale = Vector3.one;

        RoleConfigData rolecfg = SingletonTable<RoleConfigDataManager>.Instance.GetItem(roleid);
        
        if (rolecfg == null)
        {
            ClientLog.Instance.LogError("role is null.......................");
            return;
        }

        AssetInfoMgr.Instance.LoadAsset(EAssetType.EAssetType_Role, rolecfg.resource, LoadRoleAssetCallBack, new ParamData(obj));
    }

    /// <summary>
    /// Attaches the role model under the car instance at the car's local origin, so it turns with
    /// the car and the root.
    /// </summary>
    private void LoadRoleAssetCallBack(Object asset, ParamData param)
    {
        if (null == asset)
        {
            return;
        }

        GameObject obj = Object.Instantiate(asset) as GameObject;

        obj.transform.parent = param.Obj.transform;
        obj.transform.localPosition = Vector3.zero;
        obj.transform.localRotation = Quaternion.identity;
        obj.transform.localScale = Vector3.one;
    }


    /// <summary>
    /// 角色名确认
    /// </summary>
    /// <param name="p"></param>
    private void RoleCarSelectConfirm(object[] p)
    {
        // An empty or null name shows message 24, and a name longer than 8 UTF-16 chars shows
        // message 25; either way nothing is sent. For example, a 9-char name is rejected and an
        // 8-char name passes.
        if (m_UIRoleCarSelectView.m_uiInput.value == null ||
            m_UIRoleCarSelectView.m_uiInput.value == string.Empty)
        {
            UISingleton<MessageCtrl>.Instance.Show(24, UIMessageType.none);
            return;
        }
        var geteName = m_UIRoleCarSelectView.m_uiInput.value;
        var geintt = geteName.Length;
        if (geintt > 8)
        {
            UISingleton<MessageCtrl>.Instance.Show(25, UIMessageType.none);
            return;
        }
        
      NetRequest.Send_choose_car_Msg(_PersonID, _CarID, m_UIRoleCarSelectView.m_uiInput.value);


    }

    /// <summary>
    /// Handles the server's answer to the choose-car request. It reports role creation to the SDK,
    /// closes this view, and stores the role id (the first fitting), the car id and the car on the
    /// player. It then starts loading the main scene and refreshes the currency, name and head UI.
    /// </summary>
    public void ReceiveRoleCarData(s2c_choose_car msg)
    {
        SDKCallbakcManamger.instance.submitRoleData(submitRoleDataType.create);
        m_UIRoleCarSelectView.Close();
        CoreGame.Instance.ClientPlayerInstance.SetRoleID(msg.car.fittings[0]);
        CoreGame.Instance.ClientPlayerInstance.SetCarID(msg.car.carid);
        CoreGame.Instance.ClientPlayerInstance.SetCar(msg.car);
        SceneMgr.Instance.LoadToMainScene(loadMainSceneFinishCallBack);
        UISingleton<CurrencyResCtrl>.Instance.RefreshNum();
        UISingleton<MainMenuCtrl>.Instance.RefreshNameInfo();
        UISingleton<MainMenuCtrl>.Instance.RefreshHeadInfo();
    }
    /// <summary>
    /// Only logs; nothing else runs when the scene load finishes.
    /// </summary>
    static void loadMainSceneFinishCallBack(ParamData _paramData)
    {
        Debug.Log("场景加载完成回调");
    }
    #region 随机名字

    private void LoadRandomNameData()
    {
        _name1Lst.Clear();
        _name2Lst.Clear();
        _name3Lst.Clear();

        var _RandomNameConfigData = SingletonTable<RandomNameConfigManager>.Instance.GetAllItem();
        // If the config is null or empty, the list stays empty.
        if (_RandomNameConfigData == null || _RandomNameConfigData.Length == 0)
        {
            return;
        }

        for (int i = 0; i < _RandomNameConfigData.Length; i++)
        {
            _name1Lst.Add(_RandomNameConfigData[i].name1);
        }
    }


    /// <summary>
    /// 获得随机名字
    /// </summary>
    /// <returns></returns>
    private string GetRandomName()
    {
        // Random.Range with int arguments excludes the upper bound, so rand is 0..Count-1. The
        // list must be non-empty for the index to exist.
        int rand = Random.Range(0, _name1Lst.Count);
        return _name1Lst[rand];
    }

    #endregion

    private void RoleCarSelectRandom(object[] p)
    {
        SetRoleName();

    }

    /// <summary>
    /// Keeps the chosen name and writes it into the view's input field, where confirm reads it.
    /// </summary>
    private void SetRoleName()
    {
        targetname = GetRandomName();
        m_UIRoleCarSelectView.SetInput(targetname);
    }

    public void OnStartMove()
    {
        bStopMove = true;
        m_UIRoleCarSelectView.OnPlaylight_02();
    }


    public void OnStopMove()
    {
        if (bStopMove)
        {
            m_UIRoleCarSelectView.OnStoplight_02();
           
            bStopMove = false;
        }
    }

    private void RoleCarSelectRight(object[] p)
    {
        if (bStartMove)
        {
            return;
        }
        // Wraps forward: index 2 becomes 3, which exceeds Length-1 = 2, so it resets to 0.
        index++;
        if (index > rotationAngles.Length - 1)
        {
            index = 0;
        }
        // Set before OnStartMove so that further clicks are ignored until UpdateRotation finishes
        // the turn.
        bStartMove = true;
        OnStartMove();
        targetRolecar = m_rolecars[index];
        m_UIRoleCarSelectView.SetUI(targetRolecar);


        _CarID = targetRolecar.CarID;
        var m_BumperCarAttribute = SingletonTable<BumperCarAttributeManager>.Instance.GetItem(_CarID);
        var m_FittingDatavar = SingletonTable<FittingDataManager>.Instance.GetItem(m_BumperCarAttribute.role);
        _PersonID = m_FittingDatavar.role;
    }

    private void RoleCarSelectLeft(object[] p)
    {
        if (bStartMove)
        {
            return;
        }

        index--;

        // Wraps backward: index 0 becomes -1 and jumps to 2, the last of the three slots.
        if (index < 0)
        {
            index = 2;
        }

        bStartMove = true;
        OnStartMove();
        targetRolecar = m_rolecars[index];
        m_UIRoleCarSelectView.SetUI(targetRolecar);

        _CarID = targetRolecar.CarID;
        var m_BumperCarAttribute = SingletonTable<BumperCarAttributeManager>.Instance.GetItem(_CarID);
        var m_FittingDatavar = SingletonTable<FittingDataManager>.Instance.GetItem(m_BumperCarAttribute.role);
        _PersonID = m_FittingDatavar.role;
    }


    /// <summary>
    /// Each frame, Slerp moves the root by a fraction of deltaTime*smoothtime of the remaining
    /// angle. At 60 fps with smoothtime 6, that fraction is 0.1, so a 120° turn falls under 1°
    /// after about 46 frames. Slerp takes the shortest arc, so going left from 0° to 240° turns
    /// 120° the other way.
    /// </summary>
    private void UpdateRotation()
    {
        if (this.bStartMove)
        {
            Quaternion target = Quaternion.Euler(this.rotationAngles[this.index]);
            this.RotationCarRoot.transform.localRotation = Quaternion.Slerp(this.RotationCarRoot.transform.localRotation, target, Time.deltaTime * smoothtime);
            // Below 10°, the light effect stops ahead of the final snap. bStopMove keeps this to
            // once per move.
            if (Quaternion.Angle(this.RotationCarRoot.transform.localRotation, target) < 10f)
            {
                this.OnStopMove();
            }
            if (Quaternion.Angle(this.RotationCarRoot.transform.localRotation, target) < 1f)
            {
                // Every move after the first uses the slower rate 4. At 60 fps, a 120° turn then
                // takes about 70 frames.
                this.smoothtime = 4;
                this.bStartMove = false;
                // Snaps to the exact angle so that the Slerp tail does not leave a residual
                // offset.
                this.RotationCarRoot.transform.localRotation = target;
            }
        }
    }
    /// <summary>
    /// Initial easing rate, in use until the first move completes.
    /// </summary>
    public float smoothtime = 6;

    /// <summary>
    /// The rotation advances only when this is called, once per frame, for the deltaTime scaling to
    /// hold.
    /// </summary>
    public void Update()
    {
        UpdateRotation();
    }

    #region virtual function

    public override void Dispose()
    {
        base.Dispose();
        DispatcherBase<UIDispatcher, object[], string>.Instance.RemoveEventListener("UIRoleCarSelectView_leftbtn",
            RoleCarSelectLeft);
        DispatcherBase<UIDispatcher, object[], string>.Instance.RemoveEventListener("UIRoleCarSelectView_rightbtn",
            RoleCarSelectRight);
        DispatcherBase<UIDispatcher, object[], string>.Instance.RemoveEventListener("UIRoleCarSelectView_randombtn",
            RoleCarSelectRandom);
        DispatcherBase<UIDispatcher, object[], string>.Instance.RemoveEventListener("UIRoleCarSelectView_confirmbtn",
            RoleCarSelectConfirm);
    }

    #endregion

    #endregion
}
