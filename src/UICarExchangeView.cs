/*
 * Drives the car exchange window. It shows one car's 3D model, stat bars, two skills, a price and
 * six required materials, and turns button clicks into named UIDispatcher events. OnCatItem is the
 * entry point for each car: it starts an asynchronous model load, fills the stats and skills, then
 * OnShowCarItem and SetMaterialSlot pick the exchange or sell button and pass the material result
 * and prices back to CarExchangeCtrl. The model load chains into an optional rider load.
 * OnPlayParticleSystem runs a timed get-new-car effect whose icon spin OnUpdate advances each
 * frame.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
public class UICarExchangeView : UIWindowViewBase {

	[SerializeField]private GameObject exchangebtn;
	[SerializeField]public GameObject replenishbtn;
	[SerializeField]private GameObject selloutbtn;
	[SerializeField]private GameObject replRedRod;
	[SerializeField]private GameObject sellRedRod;
	[SerializeField]public GameObject leftArrowbtn;
	[SerializeField]public GameObject rightArrowbtn;
    [SerializeField]private GameObject CloseShade;

    [SerializeField]private UISlider iconpowerSlider;
    [SerializeField]private UILabel lblpowervalue;

    [SerializeField]private UISlider iconbloodSlider;
    [SerializeField]private UILabel lblbloodvalue;

    [SerializeField]private UISlider iconenergySlider;
    [SerializeField]private UILabel lblEnergyvalue;

    [SerializeField]private UISlider iconvelocitySlider;
    [SerializeField]private UILabel lblvelocityvalue;

    [SerializeField]private UILabel lblSkillName1;
    [SerializeField]private UILabel lblSkillDesc1;
    [SerializeField]private UISprite SkillIcon1;
    [SerializeField]private UILabel lblSkillName2;
    [SerializeField]private UILabel lblSkillDesc2;
    [SerializeField]private UISprite SkillIcon2;

    [SerializeField]private UILabel lblCarName;
    [SerializeField]private UIGrid moduleslotGrid;

    [SerializeField]private UILabel lblexccurrency;
    [SerializeField]private UILabel lblexcdesc;
    [SerializeField]private GameObject iconexccurrency1;
    [SerializeField]private GameObject iconexccurrency2;
    [SerializeField]private GameObject iconexcBackground2;


    [SerializeField]private UILabel lblsellcurrency;
    [SerializeField]private UILabel lblselldesc;
    [SerializeField]private GameObject iconsellcurrency1;
    [SerializeField]private GameObject iconsellcurrency2;
    [SerializeField]private GameObject iconsellBackground2;

    //获得左上角礼物栏的粒子
    [SerializeField]private GameObject m_ParticleSystem;
    //获得新车辆特效
    [SerializeField]private GameObject effect_GetCar;
    [SerializeField]private GameObject carIconshow;
    //礼物的动画
    [SerializeField]private TweenScale m_TweenScale;
    //展示获得车辆的车的icon
    [SerializeField]private UISprite showeffecticoncar;
    /// <summary>
    /// 3D模型
    /// </summary>
    [SerializeField]
    private GameObject CarModelRoot;
    [SerializeField]
    private GameObject DragCarModel;

    public CarExchangePopupbox m_CarExchangePopupbox;
    public GameObject guideDefaultObj;
    private int childIndex;
    public GameObject carexchangetipbtn;
    /// <summary>
    /// Holds the car model currently under CarModelRoot; OnCatItem destroys it and
    /// LoadCarAssetCallBack replaces it.
    /// </summary>
    private GameObject _CarObj;
    /// <summary>
    /// Increments on every model load request, so only the callback of the most recent request
    /// builds a model.
    /// </summary>
    private int carLoadSerial;
    
    protected override void OnStart()
    {
        base.OnStart();
        UISystemGuidanceMgr.Instance.OnRegisterWindowView(UIASSETS_ID.UICarExchangeView, this);
        // Clicking the shade hides the get-new-car effect, and dragging the drag area spins the
        // model.
        UIEventListener.Get(CloseShade).onClick = OnCloseShade;
        UIEventListener.Get(DragCarModel).onDrag = OnDragCarModel;
    }

    protected override void OnGetBtnClick(GameObject go)
    {
        base.OnGetBtnClick(go);
        // A click is identified by comparing the clicked object's name with each button's name,
        // ignoring case. The first match in this chain raises its event and the rest are skipped.
        // A button field that is null is passed over.
        if(exchangebtn!=null && go.name.Equals(exchangebtn.name, System.StringComparison.CurrentCultureIgnoreCase))
        {
            DispatcherBase<UIDispatcher,object[],string>.Instance.Dispatch("UICarExchangeView_exchangebtn");
        }
        else if (replenishbtn != null && go.name.Equals(replenishbtn.name, System.StringComparison.CurrentCultureIgnoreCase))
        {
            DispatcherBase<UIDispatcher, object[], string>.Instance.Dispatch("UICarExchangeView_replenishbtn");
        }
        else if (selloutbtn != null && go.name.Equals(selloutbtn.name, System.StringComparison.CurrentCultureIgnoreCase))
        {
            DispatcherBase<UIDispatcher, object[], string>.Instance.Dispatch("UICarExchangeView_selloutbtn");
        }
        else if (carexchangetipbtn != null && go.name.Equals(carexchangetipbtn.name, System.StringComparison.CurrentCultureIgnoreCase))
        {
            DispatcherBase<UIDispatcher, object[], string>.Instance.Dispatch("UICarExchangeView_carexchangetipbtn");
        }
        else if (leftArrowbtn != null && go.name.Equals(leftArrowbtn.name, System.StringComparison.CurrentCultureIgnoreCase))
        {
            DispatcherBase<UIDispatcher, object[], string>.Instance.Dispatch("UICarExchangeView_leftArrowbtn");
        }
        else if (rightArrowbtn != null && go.name.Equals(rightArrowbtn.name, System.StringComparison.CurrentCultureIgnoreCase))
        {
            DispatcherBase<UIDispatcher, object[], string>.Instance.Dispatch("UICarExchangeView_rightArrowbtn");
        }
    }


    protected override void OnUpdate()
    {
        base.OnUpdate();
        // Advances the get-new-car icon spin, which does nothing until SetParticleSystem has
        // started it.
        OnCarIconShow();
    }


    /// <summary>
    /// 获得新车时，旋转车的icon
    /// </summary>
    float _TumbleTime = 0;
    /// <summary>
    /// Spin state: SetParticleSystem resets _TumbleTime and sets bCarTumble, and OnCarIconShow
    /// clears the flag after about one second.
    /// </summary>
    bool bCarTumble = false;
    private void OnCarIconShow()
    {
        if (bCarTumble)
        {
            // The time check runs before this frame's delta is added. The icon therefore keeps
            // turning until the first frame that begins at or past one second, then returns to
            // identity rotation.
            if (_TumbleTime >= 1)
            {
                carIconshow.transform.localRotation = Quaternion.identity;
                bCarTumble = false;
                return;
            }
            // Turns 720 degrees per second around the icon's own up axis. At 60 frames per second
            // that is 12 degrees a frame, or about two full turns over the one-second spin.
            carIconshow.transform.Rotate(carIconshow.transform.up, Time.deltaTime * 360 * 2, Space.World);
            _TumbleTime += Time.deltaTime;
        }
    }

    /// <summary>
    /// 点击获得新车界面的遮罩时，关闭该界面
    /// </summary>
    /// <param name="obj"></param>
    private void OnCloseShade(GameObject obj)
    {
        effect_GetCar.SetActive(false);
    }


    /// <summary>
    /// 播放获得新车的特效
    /// </summary>
    public void OnPlayParticleSystem(stMyCar car)
    {
        // The gift-bar particles appear at once, and the coroutine swaps them for the get-car
        // effect after a delay.
        m_ParticleSystem.gameObject.SetActive(true);
        StartCoroutine(SetParticleSystem(car));
    }

    private IEnumerator SetParticleSystem(stMyCar car)
    {
        // WaitForSeconds counts scaled game time, so a time scale of zero holds the effect back
        // indefinitely.
        yield return new WaitForSeconds(5);
        effect_GetCar.SetActive(true);
        m_ParticleSystem.gameObject.SetActive(false);
        _TumbleTime = 0;
        // Starts the icon spin that OnUpdate drives through OnCarIconShow.
        bCarTumble = true;
        var carAttri = SingletonTable<BumperCarAttributeManager>.Instance.GetItem(car.carid);
        if (car != null)
        {
            showeffecticoncar.spriteName = carAttri.UIShowIcon;
        }

    }


    /// <summary>
    /// 加载物体
    /// </summary>
    public void OnCatItem(int CarID, CarExchangeCtrl.OwnCarShop cardata)
    {
        // A car id with no attribute row returns early and leaves the previous display untouched.
        var BumperCarAttribute = SingletonTable<BumperCarAttributeManager>.Instance.GetItem(CarID);
        if (BumperCarAttribute == null)
        {
            return;
        }
        
        //加载三维模型
        if (_CarObj != null)
        {
            // The old model is removed before the new load starts, and the serial check below
            // drops stale callbacks, so only one car model sits under CarModelRoot.
            Destroy(_CarObj);
        }
        // The lambda captures this request's serial. If another OnCatItem call bumps carLoadSerial
        // before this asset arrives, the comparison fails and the stale model is never
        // instantiated. The car's role value travels in ParamData and later selects the rider in
        // Setequipment.
        int serial = ++carLoadSerial;
        AssetInfoMgr.Instance.LoadAsset(EAssetType.EAssetType_Car, BumperCarAttribute.resource_name, (asset, param) => { if (serial == carLoadSerial) LoadCarAssetCallBack(asset, param); }, new ParamData(BumperCarAttribute.role));


        float iPower = BumperCarAttribute.playerbaseHurt;
        float iBlood = BumperCarAttribute.baseHP;
        float iEnergy = BumperCarAttribute.baseMP;
        float iVelocity = BumperCarAttribute.baseVel;
        // Each bar is the base value divided by its table maximum, while the label shows the base
        // truncated to an integer. For example, playerbaseHurt 45.8 against maxHurt 100 gives a
        // bar at 0.458 and the text 45.
        float ipowerValue = iPower / BumperCarAttribute.maxHurt;
        iconpowerSlider.value = ipowerValue;
        lblpowervalue.text = string.Format("{0}", (int)iPower);
        float ibloodValue = iBlood / BumperCarAttribute.maxHP;
        iconbloodSlider.value = ibloodValue;
        lblbloodvalue.text = string.Format("{0}", (int)iBlood);
        float ienergyValue = iEnergy / BumperCarAttribute.maxMP;
        iconenergySlider.value = ienergyValue;
        lblEnergyvalue.text = string.Format("{0}", (int)iEnergy);
        float ivelocityValue = iVelocity / BumperCarAttribute.maxVel;
        iconvelocitySlider.value = ivelocityValue;
        lblvelocityvalue.text = string.Format("{0}", (int)iVelocity);

        // skills holds comma-separated skill ids such as "101,102", which fill the two skill
        // panels. With fewer than two entries the panels keep their previous contents, and a
        // non-numeric entry makes int.Parse throw.
        var skilldata = BumperCarAttribute.skills.Split(',');
        if(skilldata.Length >= 2)
        {
            UpdateSkillData(int.Parse(skilldata[0]), int.Parse(skilldata[1]));
        }
        // The buttons, price, name and materials come from the shop entry, not from the attribute
        // row used above.
        OnShowCarItem(cardata);
    }

    /// <summary>
    /// Fills each skill panel independently from the skill table; an id with no row leaves its
    /// panel unchanged.
    /// </summary>
    private void UpdateSkillData(int skill1Level, int skill1Leve2)
    {
        var skillattr = SingletonTable<SkillConfigManager>.Instance.GetItem(skill1Level);
        if (skillattr != null)
        {
            lblSkillName1.text = string.Format("{0}", skillattr.name);
            lblSkillDesc1.text = string.Format("{0}", skillattr.dscr);
            SkillIcon1.spriteName = skillattr.icon;
        }
        var skillattr2 = SingletonTable<SkillConfigManager>.Instance.GetItem(skill1Leve2);
        if (skillattr2 != null)
        {
            lblSkillName2.text = string.Format("{0}", skillattr2.name);
            lblSkillDesc2.text = string.Format("{0}", skillattr2.dscr);
            SkillIcon2.spriteName = skillattr2.icon;
        }
    }

    private void OnShowCarItem(CarExchangeCtrl.OwnCarShop cardata)
    {
        // A have value of 1 offers selling at saleGold; any other value offers exchange at
        // convertGold.
        if (cardata.have == 1)
        {
            exchangebtn.SetActive(false);
            selloutbtn.SetActive(true);
            lblsellcurrency.text = string.Format("{0}", cardata.data.saleGold);
        }
        else
        {
            selloutbtn.SetActive(false);
            exchangebtn.SetActive(true);
            lblexccurrency.text = string.Format("{0}", cardata.data.convertGold);
        }

        // The name lookup uses the shop entry's own id, not the id passed to OnCatItem.
        var BumperCarAttribute = SingletonTable<BumperCarAttributeManager>.Instance.GetItem(cardata.data.id);
        lblCarName.text = string.Format("{0}", BumperCarAttribute.name);
        
        SetMaterialSlot(cardata);
    }

    /// <summary>
    /// Fills the six material slots, which are the first six children of moduleslotGrid in the
    /// order head, body, tail, seat, tire, lamp, each carrying a CarModuleItem. Every slot gets its
    /// material id and the owned count from CarExchangeCtrl. bflag stays true only if every count
    /// is above zero; for example, owning 2, 1, 1, 3, 1 and 0 gives false because the lamp count is
    /// 0.
    /// </summary>
    private void SetMaterialSlot(CarExchangeCtrl.OwnCarShop cardata)
    {
        bool bflag = true;
        //先设置兑换按钮为可兑换状态
        //页面底部的六个材料物品
        var materialheaditem = moduleslotGrid.transform.GetChild(0).GetComponent<CarModuleItem>();
        int mateiralheadid = cardata.data.convertHead;
        int mateiralheadNum = CarExchangeCtrl.Instance.GetMaterial(mateiralheadid);
        materialheaditem.Init(mateiralheadid,mateiralheadNum);
        if (mateiralheadNum <= 0)
        {
            bflag = false;
        }

        var materialbodyitem = moduleslotGrid.transform.GetChild(1).GetComponent<CarModuleItem>();
        int materialbodyid = cardata.data.convertBody;
        int materialbodyNum = CarExchangeCtrl.Instance.GetMaterial(materialbodyid);
        materialbodyitem.Init(materialbodyid,materialbodyNum);
        if (materialbodyNum <= 0)
        {
            bflag = false;
        }
        
        var materialtailitem = moduleslotGrid.transform.GetChild(2).GetComponent<CarModuleItem>();
        int materialtailid = cardata.data.convertTail;
        int materialTailNum = CarExchangeCtrl.Instance.GetMaterial(materialtailid);
        materialtailitem.Init(materialtailid,materialTailNum);
        if (materialTailNum <= 0)
        {
            bflag = false;
        }
        
        var materialseatitem = moduleslotGrid.transform.GetChild(3).GetComponent<CarModuleItem>();
        int materialseatid = cardata.data.convertChair;
        int materialSeatNum = CarExchangeCtrl.Instance.GetMaterial(materialseatid);
        materialseatitem.Init(materialseatid, materialSeatNum);
        if (materialSeatNum <= 0)
        {
            bflag = false;
        }
        
        var materialtireitem = moduleslotGrid.transform.GetChild(4).GetComponent<CarModuleItem>();
        int materialTireid = cardata.data.convertTire;
        int materialTireNum = CarExchangeCtrl.Instance.GetMaterial(materialTireid);
        materialtireitem.Init(materialTireid, materialTireNum);
        if (materialTireNum <= 0)
        {
            bflag = false;
        }
        var materiallightitem = moduleslotGrid.transform.GetChild(5).GetComponent<CarModuleItem>();
        int materialLightid = cardata.data.convertLamp;
        int materialLightNum = CarExchangeCtrl.Instance.GetMaterial(materialLightid);
        materiallightitem.Init(materialLightid, materialLightNum);
        if (materialLightNum <= 0)
        {
            bflag = false;
        }

        // When any material is missing, the second currency backgrounds show. The four labels get
        // the first effect color when all materials are present and the second color otherwise.
        iconexcBackground2.SetActive(!bflag);
        iconsellBackground2.SetActive(!bflag);
        if (bflag)
        {
            lblsellcurrency.effectColor = new Color(63f/255,158f/255,21f/255);
            lblexccurrency.effectColor = new Color(63f / 255, 158f / 255, 21f / 255);
            lblexcdesc.effectColor = new Color(63f / 255, 158f / 255, 21f / 255);
            lblselldesc.effectColor = new Color(63f / 255, 158f / 255, 21f / 255);
        }
        else
        {
            lblsellcurrency.effectColor = new Color(71f / 255, 71f / 255, 69f / 255);
            lblexccurrency.effectColor = new Color(71f / 255, 71f / 255, 69f / 255);
            lblexcdesc.effectColor = new Color(71f / 255, 71f / 255, 69f / 255);
            lblselldesc.effectColor = new Color(71f / 255, 71f / 255, 69f / 255);
        }

        // The replenish and sell markers appear only when all six materials are present.
        replRedRod.SetActive(bflag);
        sellRedRod.SetActive(bflag);
        // The controller stores whether the materials suffice, plus the current car's id,
        // convertGold and saleGold.
        CarExchangeCtrl.Instance.SetbMaterialEnough(bflag);
        CarExchangeCtrl.Instance.SetCurrCarId(cardata.data.id,cardata.data.convertGold,cardata.data.saleGold);            
    }
    protected override void BeforeOnDestroy()
    {
        base.BeforeOnDestroy();
        // Resets CarExchangeCtrl through SetEmpty as the window is torn down, after the base
        // cleanup.
        CarExchangeCtrl.Instance.SetEmpty();        
    }

    protected override void OnOpen(){}

    /// <summary>
    /// 拖动模型
    /// </summary>
    public void OnDragCarModel(GameObject go, Vector2 delta)
    {
        // A horizontal drag turns the model root about its local y axis by half the drag delta,
        // subtracted, so a delta.x of 40 lowers the yaw by 20 degrees. The x and z angles are
        // kept.
        float defAngle = delta.x * 0.5f;
        Vector3 angle = new Vector3(CarModelRoot.transform.localEulerAngles.x, CarModelRoot.transform.localEulerAngles.y - defAngle, CarModelRoot.transform.localEulerAngles.z);
        Quaternion q = Quaternion.Euler(angle);
        CarModelRoot.transform.localRotation = q;
    }

    /// <summary>
    /// Builds the loaded car under CarModelRoot with zero local position and rotation and unit
    /// scale. It does nothing if the root is gone or the load returned null.
    /// </summary>
    private void LoadCarAssetCallBack(Object asset, ParamData param)
    {
        if (CarModelRoot == null)
        {
            return;
        }

        if (null == asset)
        {
            return;
        }

        _CarObj = Instantiate(asset) as GameObject;
        _CarObj.transform.parent = CarModelRoot.transform;
        _CarObj.transform.localPosition = Vector3.zero;
        _CarObj.transform.localRotation = Quaternion.identity;
        _CarObj.transform.localScale = Vector3.one;
        _CarObj.layer = LayerMask.NameToLayer("UI");
        // Only a Rigidbody on the root object is removed; child objects keep theirs.
        if (_CarObj.GetComponent<Rigidbody>() != null)
        {
            Destroy(_CarObj.GetComponent<Rigidbody>());
        }

        // Moves the root and its active descendants to the UI layer. GetComponentsInChildren skips
        // inactive children by default, so those keep their layer.
        Transform[] trans = _CarObj.GetComponentsInChildren<Transform>();
        for (int i = 0; i < trans.Length; i++)
        {
            trans[i].gameObject.layer = LayerMask.NameToLayer("UI");
        }

        // param.iParam is the car's role value passed in by OnCatItem, and it is used here as the
        // fitting id.
        Setequipment(param.iParam);
    }

    /// <summary>
    /// Loads a rider model only when the fitting row exists and its type is 1; any other type loads
    /// nothing.
    /// </summary>
    public void Setequipment(int resID)
    {
        var data = SingletonTable<FittingDataManager>.Instance.GetItem(resID);
        if (data == null)
        {
            return;
        }
        if (data.type == 1 && data != null)
        {
            AssetInfoMgr.Instance.LoadAsset(EAssetType.EAssetType_Role,
                                              data.modename, LoadCharacterAssetCallBack, new ParamData(resID));
        }
    }

    private void LoadCharacterAssetCallBack(Object asset, ParamData param)
    {
        if (CarModelRoot == null)
        {
            return;
        }
        if (null == asset)
        {
            return;
        }

        GameObject _character = Instantiate(asset) as GameObject;
        // The rider is attached to the car's child named renwu, and zeroing its local transform
        // places it at that point.
        _character.transform.parent = _CarObj.transform.Find("renwu");
        _character.transform.localPosition = Vector3.zero;
        _character.transform.localRotation = Quaternion.identity;
        _character.transform.localScale = Vector3.one;
        _character.layer = LayerMask.NameToLayer("UI");
        Transform[] trans = _character.GetComponentsInChildren<Transform>();
        for (int i = 0; i < trans.Length; i++)
        {
            trans[i].gameObject.layer = LayerMask.NameToLayer("UI");
        }
    }

}
