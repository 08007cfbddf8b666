/*
 * Drives a shop window that switches among three tabbed lists (cars, materials and components),
 * each filled into its own UIGrid by reusing existing child items and instantiating more from a
 * prefab when a list grows. Button clicks become named dispatcher events, and data comes back
 * through the public OnUpdate*Data methods, which also swap the highlighted tab and visible grid
 * through SetTargetBtn. Choosing a car goes through OnCarItemSelectedCallBack into OnShowCarItem,
 * which updates price, buttons, stats and skills and loads the car model asynchronously, then a
 * second model placed under the car's "renwu" child. CarsShopCtrl is the shared controller that
 * receives the current car, refresh cost data and lifecycle calls.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Collections;
using ZalviTix;

public class UICarsShopView : UIWindowViewBase
{
    [SerializeField]
    GameObject carmanagebtn;
    [SerializeField]
    public GameObject purchasebtn;
    [SerializeField]
    public GameObject assemblebtn;
    [SerializeField]
    public GameObject Activehuodebtn;
    [SerializeField]
    UILabel lblactivename;
    [SerializeField]
    public GameObject leftArrowbtn;
    [SerializeField]
    public GameObject rightArrowbtn;
    [SerializeField]
    public GameObject carsbtn;
    [SerializeField]
    public GameObject materialsbtn;
    [SerializeField]
    public GameObject componentbtn;
    [SerializeField]
    public GameObject carskill_01;
    [SerializeField]
    public GameObject carskill_02;
    [SerializeField]
    public GameObject CheckedSkillIcon01;
    [SerializeField]
    public GameObject CheckedSkillIcon02;
    [SerializeField]
    GameObject redRot;
    [SerializeField]
    GameObject redrotfreshenbtn;
    [SerializeField]
    GameObject redrotcomponentbtn;
    [SerializeField]
    public GameObject freshenbtn;
    [SerializeField]
    GameObject lblfreefreshen;
    [SerializeField]
    GameObject resettime;
    [SerializeField]
    UILabel lblcdtime;
    [SerializeField]
    UILabel lblfreshcomponetnum;
    [SerializeField]
    GameObject chelianggoumai_effect;
    /// <summary>
    /// Timer pair for the purchase effect: while the flag is set, OnUpdate hides the effect once
    /// Time.time passes the stored deadline, which SetChelianggoumai_effect puts 4 seconds ahead.
    /// </summary>
    bool bchelianggoumai = false;
    float chelianggoumaitime = 0f;
    [SerializeField]
    GameObject carsbtnroot;
    [SerializeField]
    GameObject componentbtnroot;

    [SerializeField]
    UILabel lblpowervalue;
    [SerializeField]
    UILabel lblbloodvalue;
    [SerializeField]
    UILabel lblenergyvalue;
    [SerializeField]
    UILabel lblvelocityvalue;

    [SerializeField]
    UILabel lblSkillDesc;
    [SerializeField]
    UILabel lblSkillName1;
    [SerializeField]
    UISprite SkillIcon1;
    [SerializeField]
    UILabel lblSkillName2;
    [SerializeField]
    UISprite SkillIcon2;
    [SerializeField]
    UILabel lblSkillName3;
    [SerializeField]
    UISprite SkillIcon3;
    [SerializeField]
    UILabel lblcurrency;
    [SerializeField]
    GameObject iconcurrency1;
    [SerializeField]
    GameObject iconcurrency2;

    [SerializeField]
    UIScrollView ScrollView;
    [SerializeField]
    UIGrid materialsGrid;
    [SerializeField]
    UIGrid componentGrid;
    [SerializeField]
    UIGrid carGrid;
    [SerializeField]
    public GameObject m_DragCarModel;
    [SerializeField]
    GameObject Pointlight;
    [SerializeField]
    public MaterialBatchBuyItem m_BatchBuyBox;

    [SerializeField]
    public GameObject showmodelroot;
    /// <summary>
    /// The car model now on show; LoadCarAssetCallBack destroys it before making a new one, and
    /// LoadCharacterAssetCallBack parents the second model under its "renwu" child.
    /// </summary>
    [HideInInspector]
    public GameObject _CarObj = null;

    //引导专用
    [HideInInspector]
    public GameObject guideitembtn;
    [HideInInspector]
    public GameObject guideconfirmBtn;
    [HideInInspector]
    public GameObject guideplusBtn;
    /// <summary>
    /// Set to the first component item on each component refresh, as guideitembtn is set to the
    /// first materials item, so guidance code can reach them.
    /// </summary>
    [HideInInspector]
    public GameObject guidecomponetitembtn;

    [SerializeField]
    GameObject shopmaterialsitem;
    [SerializeField]
    GameObject shopassemblyitem;
    [SerializeField]
    GameObject shopcaritem;

    OwnCarShop[] OwnCarDatas;
    /// <summary>
    /// End time of the component refresh countdown; OnCountDown reads it every second, so a later
    /// OnBeginCDTime call changes what the label shows.
    /// </summary>
    DateTime TargetTime;
    /// <summary>
    /// Selected-icon object of the car item chosen last, hidden before another one is shown.
    /// </summary>
    GameObject carItemselected;
    /// <summary>
    /// Car id whose model was last requested, so reselecting the same car does not load its model
    /// again.
    /// </summary>
    int lastcarid = 0;
    /// <summary>
    /// Skill ids of the shown car's first two skills, kept so the skill tabs can show their
    /// descriptions when clicked.
    /// </summary>
    int m_skillId1 = 0;
    int m_skillId2 = 0;
    /// <summary>
    /// Tab button now highlighted and grid now visible, both swapped together by SetTargetBtn.
    /// </summary>
    GameObject m_TargetBtn = null;
    GameObject m_TargetGrid = null;
    /// <summary>
    /// Maps car id to its list item for the current car list, rebuilt by each OnUpdateCarsData;
    /// Dictionary.Add throws if two cars in the list share an id.
    /// </summary>
    Dictionary<int, Shopcaritem> m_diccaritem = new Dictionary<int, Shopcaritem>();
    /// <summary>
    /// Hooks dragging on the model area to rotate the shown model, registers this window with the
    /// guidance manager, and wires the two skill tabs directly rather than through OnGetBtnClick.
    /// </summary>
    protected override void OnStart()
    {
        base.OnStart();
        UIEventListener.Get(m_DragCarModel).onDrag = OnDragCarModel;
        UISystemGuidanceMgr.Instance.OnRegisterWindowView(UIASSETS_ID.UICarsShopView, this);
        UIEventListener.Get(carskill_01).onClick = SetSkill1;
        UIEventListener.Get(carskill_02).onClick = SetSkill2;
    }
    /// <summary>
    /// Compares the clicked object's name, ignoring case, with each button in turn and dispatches
    /// one event string for the first match; unassigned buttons are skipped, so an object whose
    /// name matches an earlier button in the chain dispatches that button's event.
    /// </summary>
    protected override void OnGetBtnClick(GameObject go)
    {
        base.OnGetBtnClick(go);
        if (purchasebtn != null && go.name.Equals(purchasebtn.name, StringComparison.OrdinalIgnoreCase))
        {
            DispatcherBase<UIDispatcher, object[], string>.Instance.Dispatch("UICarsShopView_purchasebtn");
        }
        else if (carmanagebtn != null && go.name.Equals(carmanagebtn.name, StringComparison.OrdinalIgnoreCase))
        {
            DispatcherBase<UIDispatcher, object[], string>.Instance.Dispatch("UICarsShopView_carmanagebtn");
        }
        else if (assemblebtn != null && go.name.Equals(assemblebtn.name, StringComparison.OrdinalIgnoreCase))
        {
            DispatcherBase<UIDispatcher, object[], string>.Instance.Dispatch("UICarsShopView_assemblebtn");
        }
        else if (leftArrowbtn != null && go.name.Equals(leftArrowbtn.name, StringComparison.OrdinalIgnoreCase))
        {
            DispatcherBase<UIDispatcher, object[], string>.Instance.Dispatch("UICarsShopView_leftArrowbtn");
        }
        else if (rightArrowbtn != null && go.name.Equals(rightArrowbtn.name, StringComparison.OrdinalIgnoreCase))
        {
            DispatcherBase<UIDispatcher, object[], string>.Instance.Dispatch("UICarsShopView_rightArrowbtn");
        }
        else if (carsbtn != null && go.name.Equals(carsbtn.name, StringComparison.OrdinalIgnoreCase))
        {
            DispatcherBase<UIDispatcher, object[], string>.Instance.Dispatch("UICarsShopView_carsbtn");
        }
        else if (materialsbtn != null && go.name.Equals(materialsbtn.name, StringComparison.OrdinalIgnoreCase))
        {
            DispatcherBase<UIDispatcher, object[], string>.Instance.Dispatch("UICarsShopView_materialsbtn");
        }
        else if (componentbtn != null && go.name.Equals(componentbtn.name, StringComparison.OrdinalIgnoreCase))
        {
            DispatcherBase<UIDispatcher, object[], string>.Instance.Dispatch("UICarsShopView_componentbtn");
        }
        else if (freshenbtn != null && go.name.Equals(freshenbtn.name, StringComparison.OrdinalIgnoreCase))
        {
            DispatcherBase<UIDispatcher, object[], string>.Instance.Dispatch("UICarsShopView_freshenbtn");
        }
        else if (Activehuodebtn != null && go.name.Equals(Activehuodebtn.name, StringComparison.OrdinalIgnoreCase))
        {
            DispatcherBase<UIDispatcher, object[], string>.Instance.Dispatch("UICarsShopView_activehuodebtn");
        }
    }

    /// <summary>
    /// Hides the purchase effect once its deadline passes; clearing the flag keeps this to one hide
    /// per SetChelianggoumai_effect(true).
    /// </summary>
    protected override void OnUpdate()
    {
        base.OnUpdate();

        if (bchelianggoumai && Time.time > chelianggoumaitime)
        {
            SetChelianggoumai_effect(false);
            bchelianggoumai = false;
        }
    }


    public void SetRedRot(bool active)
    {
        redRot.SetActive(active);
    }

    /// <summary>
    /// One flag drives the red dot on both the component tab and its refresh button.
    /// </summary>
    public void SetComponentRedRot(bool active)
    {
        redrotcomponentbtn.SetActive(active);
        redrotfreshenbtn.SetActive(active);
    }

    /// <summary>
    /// Fills the component grid from server shop data and shows the component button root.
    /// breposition is forced false when the grid already has as many children as there are items,
    /// so a refresh of the same size keeps the scroll position: with 6 children and 6 items, the
    /// items are re-initialised in place and Reposition is not called.
    /// </summary>
    public void OnUpdateComponentData(s2c_syn_material_shop componentData,bool breposition = true)
    {
        carsbtnroot.SetActive(false);
        componentbtnroot.SetActive(true);

        SetTargetBtn(componentbtn,componentGrid.gameObject);
        int freshnum = componentData.refreshNum;
        int nexttime = componentData.refreshTime;
        stMaterialItem[] items = componentData.items;

        if (componentGrid.transform.childCount == items.Length)
        {
            breposition = false;
        }

        // Child i is reused, or a new item is made from the component prefab once i reaches
        // childCount; GetItem also reactivates reused items that were hidden earlier.
        for (int i = 0; i < items.Length; i++)
        {
            GameObject go = GetItem(i, componentGrid, shopassemblyitem);

            if (breposition)
            {
                go.transform.SetMountPoint(componentGrid.transform);
            }

            Shopcomponentitem mitem = go.GetComponent<Shopcomponentitem>();
            mitem.Init(items[i]);
            
            if (i == 0)
            {
                guidecomponetitembtn = go;
            }
        }

        // Surplus children left from a longer earlier list are hidden rather than destroyed so
        // GetItem can reuse them; with 8 children and 5 items, children 5 to 7 are hidden.
        for (int i = items.Length; i < componentGrid.transform.childCount; i++)
        {
            componentGrid.transform.GetChild(i).gameObject.SetActive(false);
        }

        if (breposition)
        {
            componentGrid.Reposition();
            ScrollView.ResetPosition();
        }

        SetFreshComponetBtn(componentData);
    }

    /// <summary>
    /// Looks up the cost of the next refresh by refreshNum + 1; past the end of the table it uses
    /// the entry whose key equals the number of entries, so with 5 entries and 7 refreshes done,
    /// entry 5 is used. Cost 0 shows the free label; any other cost shows the timer and the price.
    /// </summary>
    void SetFreshComponetBtn(s2c_syn_material_shop componentData)
    {
        RefreshCostData data = SingletonTable<RefreshCostDataManager>.Instance.GetItem(componentData.refreshNum + 1);
        if (data == null)
        {
            RefreshCostData[] datas = SingletonTable<RefreshCostDataManager>.Instance.GetAllItem();
            data = SingletonTable<RefreshCostDataManager>.Instance.GetItem(datas.Length);
        }

        UISingleton<CarsShopCtrl>.Instance.SetComponentCostData(data);
        lblfreefreshen.SetActive(data.cost == 0);
        resettime.SetActive(data.cost != 0);
        
        if (data.cost != 0)
        {
            // The server gives the time left in seconds; it becomes an absolute local time so each
            // countdown tick can work the remaining time out from the clock.
            OnBeginCDTime(DateTime.Now.AddSeconds(componentData.refreshTime));
            lblfreshcomponetnum.text = string.Format("{0}", data.cost);
        }
    }

    /// <summary>
    /// Stores the target and starts a coroutine that rewrites the label every second; that loop has
    /// no exit of its own.
    /// </summary>
    public void OnBeginCDTime(DateTime _TargetTime)
    {
        TargetTime = _TargetTime;

        StartCoroutine(OnCountDown());
    }

    /// <summary>
    /// Formats the gap between TargetTime and now with GlobalFunc.TimeDateDiff and writes it to the
    /// label once per second.
    /// </summary>
    IEnumerator OnCountDown()
    {
        while (true)
        {
            string str = GlobalFunc.TimeDateDiff(TargetTime, DateTime.Now);
            Setlblcdtime(str);

            yield return new WaitForSeconds(1);
        }
    }

    public void Setlblcdtime(string str)
    {
        lblcdtime.text = str;
    }

    /// <summary>
    /// Same reuse scheme as the component list, applied to materials: both button roots are hidden,
    /// and the first item becomes the guidance target.
    /// </summary>
    public void OnUpdateMaterialsData(MaterialData[] _materialDataList, bool breposition = true)
    {
        carsbtnroot.SetActive(false);
        componentbtnroot.SetActive(false);
        SetTargetBtn(materialsbtn,materialsGrid.gameObject);

        if (materialsGrid.transform.childCount == _materialDataList.Length)
        {
            breposition = false;
        }

        for (int i = 0; i < _materialDataList.Length; i++)
        {
            GameObject go = GetItem(i, materialsGrid, shopmaterialsitem);

            if (breposition)
            {
                go.transform.SetMountPoint(materialsGrid.transform);
            }

            Shopmaterialsitem mitem = go.GetComponent<Shopmaterialsitem>();
            mitem.Init(_materialDataList[i]);
            
            if (i == 0)
            {
                guideitembtn = go;
            }
        }

        if (breposition)
        {
            materialsGrid.Reposition();
            ScrollView.ResetPosition();
        }
    }

    public void SetBatchBuyBox(bool active)
    {
        m_BatchBuyBox.gameObject.SetActive(active);
    }

    /// <summary>
    /// Rebuilds the car id map, gives each car item OnCarItemSelectedCallBack as its selection
    /// callback, and records it by car id so its selected icon can be toggled later.
    /// </summary>
    public void OnUpdateCarsData(List<OwnCarShop> _CarDatas,bool breposition = true)
    {
        m_diccaritem.Clear();
        carsbtnroot.SetActive(true);
        componentbtnroot.SetActive(false);
        SetTargetBtn(carsbtn, carGrid.gameObject);

        if (carGrid.transform.childCount == _CarDatas.Count)
        {
            breposition = false;
        }

        for (int i = 0; i < _CarDatas.Count; i++)
        {
            GameObject go = GetItem(i, carGrid, shopcaritem);
            if (breposition)
            {
                go.transform.SetMountPoint(carGrid.transform);
            }

            Shopcaritem mitem = go.GetComponent<Shopcaritem>();
            m_diccaritem.Add(_CarDatas[i].data.carid, mitem);

            mitem.OnSelectedCallBack = OnCarItemSelectedCallBack;
            mitem.Init(_CarDatas[i]);
        }

        if (breposition)
        {
            carGrid.Reposition();
            ScrollView.ResetPosition();
        }
    }

    /// <summary>
    /// Showing the effect sets a deadline 4 seconds ahead for OnUpdate to hide it; passing false
    /// only turns the effect off, and only OnUpdate clears the flag.
    /// </summary>
    public void SetChelianggoumai_effect(bool active)
    {
        if (active)
        {
            bchelianggoumai = true;
            chelianggoumaitime = Time.time + 4f;
        }

        chelianggoumai_effect.SetActive(active);
    }

    /// <summary>
    /// Shows the car the controller returns for arg1, then moves the selection marker: the previous
    /// icon is hidden, and the new one is shown only if the id is in the current list map.
    /// </summary>
    public void OnCarItemSelectedCallBack(int arg1)
    {
        OwnCarShop carShopItem = UISingleton<CarsShopCtrl>.Instance.GetCarItem(arg1);
        OnShowCarItem(carShopItem);

        if (carItemselected != null)
        {
            carItemselected.SetActive(false);
        }
        if (m_diccaritem.ContainsKey(arg1))
        {
            GameObject go = m_diccaritem[arg1].SelectedIcon;
            go.SetActive(true);
            carItemselected = go;
        }
    }

    /// <summary>
    /// Returns the grid's child at index if there is one, otherwise a new instance of the prefab,
    /// and makes sure it is active; new instances are not parented here, and callers pass them to
    /// SetMountPoint when repositioning.
    /// </summary>
    GameObject GetItem(int index,UIGrid itemGrid,GameObject obj)
    {
        GameObject go = null;
        if (index < itemGrid.transform.childCount)
        {
            go = itemGrid.transform.GetChild(index).gameObject;
        }
        else
        {
            go = Instantiate(obj);
        }

        if (!go.activeInHierarchy)
        {
            go.SetActive(true);
        }

        return go;
    }

    /// <summary>
    /// Updates every car detail widget for the chosen car. The model load is skipped when the id
    /// matches the last request. An owned car (have == 1) shows the manage button; otherwise
    /// purchase == 1 shows the buy button and purchase == 0 shows the activity button labelled with
    /// the car name, while other purchase values leave those two buttons as they were.
    /// </summary>
    public void OnShowCarItem(OwnCarShop cardata)
    {
        //显示当前选中的汽车
        BumperCarAttribute item = SingletonTable<BumperCarAttributeManager>.Instance.GetItem(cardata.data.carid);
        if (item != null)
        {
            if (lastcarid != cardata.data.carid)
            {
                // item.role goes into the ParamData handed back to LoadCarAssetCallBack, which
                // passes it on to Setequipment.
                AssetInfoMgr.Instance.LoadAsset(EAssetType.EAssetType_Car, item.resource_name, LoadCarAssetCallBack, new ParamData(item.role));
                lastcarid = cardata.data.carid;
            }
        }

        // tokenType 0 selects the first currency icon; any other value selects the second.
        if (cardata.data.tokenType == 0)
        {
            iconcurrency1.SetActive(true);
            iconcurrency2.SetActive(false);
        }
        else
        {
            iconcurrency1.SetActive(false);
            iconcurrency2.SetActive(true);
        }

        if (cardata.have == 1)
        {
            carmanagebtn.SetActive(true);
            purchasebtn.SetActive(false);
            Activehuodebtn.SetActive(false);
        }
        else
        {
            carmanagebtn.SetActive(false);

            if (cardata.data.purchase==1)
            {
                purchasebtn.SetActive(true);
                Activehuodebtn.SetActive(false);
            }
            else if (cardata.data.purchase == 0)
            {
                purchasebtn.SetActive(false);
                Activehuodebtn.SetActive(true);

                lblactivename.text = string.Format("{0}", cardata.data.name);
            }
        }

        UISingleton<CarsShopCtrl>.Instance.SetCurrCarId(cardata.data.carid, cardata.have);

        // discount is a percentage: at 100 the list price is shown, otherwise the price is scaled
        // and truncated, so price 1000 with discount 85 shows 850, and price 999 with discount 85
        // shows 849 (849.15 cut down).
        if (cardata.data.discount != 100)
        {
            int discostprice = (int)(cardata.data.price * cardata.data.discount / 100.0f);

            lblcurrency.text = string.Format("{0}", discostprice);
        }
        else
        {

            lblcurrency.text = string.Format("{0}", cardata.data.price);
        }

        UISingleton<CarsShopCtrl>.Instance.GetCurrCarShop(cardata.data);
        // Stats and skills are left unchanged if the car has no attribute row; the stat values are
        // truncated to int for display.
        BumperCarAttribute bumpercarAttribute = SingletonTable<BumperCarAttributeManager>.Instance.GetItem(cardata.data.carid);
        if (bumpercarAttribute == null)
        {
            return;
        }

        float playerbaseHurt = bumpercarAttribute.playerbaseHurt;
        float basehp = bumpercarAttribute.baseHP;
        float basemp = bumpercarAttribute.baseMP;
        float basevel = bumpercarAttribute.baseVel;

        lblpowervalue.text = string.Format("{0}", (int)playerbaseHurt);
        lblbloodvalue.text = string.Format("{0}", (int)basehp);
        lblenergyvalue.text = string.Format("{0}", (int)basemp);
        lblvelocityvalue.text = string.Format("{0}", (int)basevel);

        // skills is a comma-separated id list, and the first two ids are parsed only when there
        // are at least two entries, so a single id leaves both skills at 0; int.Parse throws on an
        // entry that is not a number.
        string[] carskills = bumpercarAttribute.skills.Split(',');
        int skillId1 = 0;
        int skillId2 = 0;

        if (carskills.Length > 1)
        {
            skillId1 = int.Parse(carskills[0]);
            skillId2 = int.Parse(carskills[1]);
        }
        UpdateSkillData(skillId1, 1, skillId2, 1);
    }

    /// <summary>
    /// Fills the name and icon of both skills at their given levels, and a skill missing from the
    /// config keeps its previous name and icon. The ids are stored before SetSkill1 so that the
    /// first skill tab ends up selected with its description shown.
    /// </summary>
    void UpdateSkillData(int skillId1,int skill1Level,int skillId2,int skill1Leve2)
    {
        SkillConfig skillConfig1 = SingletonTable<SkillConfigManager>.Instance.GetItemByLevel(skillId1, skill1Level);
        if (skillConfig1 != null)
        {
            lblSkillName1.text = string.Format("{0}", skillConfig1.name);
            SkillIcon1.spriteName = skillConfig1.icon;
        }
        SkillConfig skillConfig2 = SingletonTable<SkillConfigManager>.Instance.GetItemByLevel(skillId2, skill1Leve2);
        if (skillConfig2 != null)
        {
            lblSkillName2.text = string.Format("{0}", skillConfig2.name);
            SkillIcon2.spriteName = skillConfig2.icon;
        }

        m_skillId1 = skillId1;
        m_skillId2 = skillId2;

        SetSkill1(null);
    }

    /// <summary>
    /// Selects the first skill tab: its check icon goes on, the other goes off, and the description
    /// switches to that skill at level 1. Because it also serves as a click handler, obj is
    /// ignored.
    /// </summary>
    public void SetSkill1(GameObject obj)
    {
        CheckedSkillIcon01.SetActive(true);//单选按钮
        CheckedSkillIcon02.SetActive(false);
        SetSkillDesc(m_skillId1, 1);
    }

    public void SetSkill2(GameObject obj)
    {
        CheckedSkillIcon01.SetActive(false);
        CheckedSkillIcon02.SetActive(true);
        SetSkillDesc(m_skillId2, 1);
    }

    /// <summary>
    /// A skill missing from the config leaves the previous description in place.
    /// </summary>
    void SetSkillDesc(int skillId, int skillLevel)
    {
        SkillConfig skillConfig = SingletonTable<SkillConfigManager>.Instance.GetItemByLevel(skillId, skillLevel);
        if (skillConfig != null)
        {
            lblSkillDesc.text = string.Format("{0}", skillConfig.dscr);
        }
    }

    /// <summary>
    /// Turns off the old tab's "Background2" highlight child and hides the old grid before showing
    /// the new ones; every tab button needs a child named "Background2", or Find returns null and
    /// the call throws.
    /// </summary>
    void SetTargetBtn(GameObject target,GameObject targetGrid)
    {
        if (m_TargetBtn != null)
        {
            m_TargetBtn.transform.Find("Background2").gameObject.SetActive(false);
        }

        if (m_TargetGrid != null)
        {
            m_TargetGrid.SetActive(false);
        }

        target.transform.Find("Background2").gameObject.SetActive(true);
        targetGrid.SetActive(true);
        m_TargetBtn = target;
        m_TargetGrid = targetGrid;
    }

    protected override void BeforeOnDestroy()
    {
        base.BeforeOnDestroy();
        UISingleton<CarsShopCtrl>.Instance.SetEmpty();
    }

    protected override void OnOpen()
    {
    }

    protected override void BeforeClose()
    {
        base.BeforeClose();
    }

    /// <summary>
    /// Base back handling runs first, then the controller is told through its own BeforeOnBack.
    /// </summary>
    protected override void BeforeOnBack()
    {
        base.BeforeOnBack();
        UISingleton<CarsShopCtrl>.Instance.BeforeOnBack();
    }

    /// <summary>
    /// Only horizontal drag counts: the model root's local Y angle drops by half the drag distance,
    /// so dragging 40 units to the right subtracts 20 degrees.
    /// </summary>
    public void OnDragCarModel(GameObject go, Vector2 delta)
    {
        float rotation_Y = delta.x * 0.5f;

        Vector3 v = new Vector3(showmodelroot.transform.localEulerAngles.x,
            showmodelroot.transform.localEulerAngles.y - rotation_Y, showmodelroot.transform.localEulerAngles.z);
        Quaternion q = Quaternion.Euler(v);
        showmodelroot.transform.localRotation = q;
    }

    /// <summary>
    /// Replaces the shown car, and the old instance is destroyed even if the new asset failed to
    /// load. The new model is reset to the root's origin, its Rigidbody is removed so physics no
    /// longer acts on it, and it and all its children are moved to the UI layer before the second
    /// model is requested.
    /// </summary>
    private void LoadCarAssetCallBack(UnityEngine.Object asset, ParamData param)
    {
        if (null == showmodelroot)
        {
            return;
        }

        if (null != _CarObj)
        {
            Destroy(_CarObj);
        }

        if (null == asset)
        {
            return;
        }

        _CarObj = Instantiate(asset) as GameObject; 

        _CarObj.transform.parent = showmodelroot.transform;

        _CarObj.transform.localPosition = Vector3.zero;
        _CarObj.transform.localRotation = Quaternion.identity;
        _CarObj.transform.localScale = Vector3.one;
        _CarObj.layer = LayerMask.NameToLayer("UI");

        if (_CarObj.GetComponent<Rigidbody>() != null)
        {
            Destroy(_CarObj.GetComponent<Rigidbody>());
        }

        Transform[] gos = _CarObj.GetComponentsInChildren<Transform>();
        for (int i = 0; i < gos.Length; i++)
        {
            gos[i].gameObject.layer = LayerMask.NameToLayer("UI");
        }

        Setequipment(param.iParam);
    }

    /// <summary>
    /// Loads a model only for fitting rows of type 1; unknown ids and other types do nothing.
    /// </summary>
    public void Setequipment(int resID)
    {
        FittingData item = SingletonTable<FittingDataManager>.Instance.GetItem(resID);
        if (item == null)
        {
            return;
        }

        if (item.type == 1 && item!=null)
        {
            AssetInfoMgr.Instance.LoadAsset(EAssetType.EAssetType_Role, item.modename, LoadCharacterAssetCallBack, new ParamData(resID));
            return;
        }
    }

    /// <summary>
    /// Places the loaded model under the car's "renwu" child with a reset local transform and the
    /// UI layer throughout. _CarObj is read when the load finishes, so the model attaches to
    /// whichever car is on show at that moment.
    /// </summary>
    private void LoadCharacterAssetCallBack(UnityEngine.Object asset, ParamData param)
    {
        if (null == showmodelroot)
        {
            return;
        }

        if (null == asset)
        {
            return;
        }

        GameObject newObj = Instantiate(asset) as GameObject;

        newObj.transform.parent = _CarObj.transform.Find("renwu");

        newObj.transform.localPosition = Vector3.zero;
        newObj.transform.localRotation = Quaternion.identity;
        newObj.transform.localScale = Vector3.one;
        newObj.layer = LayerMask.NameToLayer("UI");

        Transform[] gos = newObj.GetComponentsInChildren<Transform>();
        for (int i = 0; i < gos.Length; i++)
        {
            gos[i].gameObject.layer = LayerMask.NameToLayer("UI");
        }

        return;
    }
}
