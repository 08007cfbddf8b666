/*
 * Shows the player's cars as a scrollable list beside a detail pane for the selected car, with a
 * 3D preview the player can rotate. SetUI rebuilds the list and selects the first car. Selecting a
 * car fills in stats, skills and red-dot hints, and starts loading the car model asynchronously.
 * When the model arrives, its callback records mount points on the car and InitCurr requests each
 * fitting. The last fitting is requested only after the character model has loaded, because a
 * headdress mounts on a bone inside the character. Button clicks become dispatcher events.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIMyPersonalCarView : UIWindowViewBase
{
    [SerializeField]
    public GameObject carupgradebtn;

    [SerializeField]
    public GameObject skillstrengthenbtn;

    [SerializeField]
    public GameObject carassemblebtn;

    #region UI
    [SerializeField]
    private UILabel lblLevel;
    [SerializeField]
    private UILabel lblName;

    /// <summary>
    /// The iconpower slider.
    /// </summary>
    [SerializeField]
    private UISlider iconpowerSlider;
    /// <summary>
    /// The lblpowervalue.
    /// </summary>
    [SerializeField]
    private UILabel lblpowervalue;


    /// <summary>
    /// The iconblood slider.
    /// </summary>
    [SerializeField]
    private UISlider iconbloodSlider;
    /// <summary>
    /// The lblbloodvalue.
    /// </summary>
    [SerializeField]
    private UILabel lblbloodvalue;


    /// <summary>
    /// The iconenergy slider.
    /// </summary>
    [SerializeField]
    private UISlider iconenergySlider;
    /// <summary>
    /// The lbl energyvalue.
    /// </summary>
    [SerializeField]
    private UILabel lblEnergyvalue;

    /// <summary>
    /// The iconvelocity slider.
    /// </summary>
    [SerializeField]
    private UISlider iconvelocitySlider;
    /// <summary>
    /// The lblvelocityvalue.
    /// </summary>
    [SerializeField]
    private UILabel lblvelocityvalue;

    [SerializeField]
    private UILabel lblSkillName1;      //技能名称1
    [SerializeField]
    private UILabel lblSkillDesc1;      //技能描述1
    [SerializeField]
    private UISprite SkillIcon1;		//技能图标1

    [SerializeField]
    private UILabel lblSkillName2;      //技能名称2
    [SerializeField]
    private UILabel lblSkillDesc2;      //技能描述2
    [SerializeField]
    private UISprite SkillIcon2;        //技能图标2



    /// <summary>
    /// The car model root.
    /// </summary>
    [SerializeField]
    private GameObject CarModelRoot;

    /// <summary>
    /// The drag car model.
    /// </summary>
    [SerializeField]
    private GameObject DragCarModel;

    [SerializeField]
    private GameObject skillstrengthenLock;

    /// <summary>
    /// 滚动视图.
    /// </summary>
    [SerializeField]
    private UIScrollView ScrollView;

    /// <summary>
    /// 滚动视图列表.
    /// </summary>
    [SerializeField]
    private UIGrid ItemGrid;

    /// <summary>
    /// 车辆升级红点
    /// </summary>
	[SerializeField]
	private GameObject carupgraderedrot;

    /// <summary>
    /// 技能强化红点
    /// </summary>
    [SerializeField]
    private GameObject skillstrengthenredrot;
    #endregion

    /// <summary>
    /// 上一次点击
    /// </summary>
    private MyCarItem lastMyCarItem;
    /// <summary>
    /// 车辆实例
    /// </summary>
    private GameObject _CarObj;

    /// <summary>
    /// The character.
    /// </summary>
    public PartsShopCarModeInfo Character;

    /// <summary>
    /// The engine.
    /// </summary>
    public PartsShopCarModeInfo Engine;

    /// <summary>
    /// The balloon.
    /// </summary>
    public PartsShopCarModeInfo Balloon;

    /// <summary>
    /// The accelerate.
    /// </summary>
    public PartsShopCarModeInfo Accelerate;

    /// <summary>
    /// The decorate.
    /// </summary>
    public PartsShopCarModeInfo Decorate;

    /// <summary>
    /// The headdress.
    /// </summary>
    public PartsShopCarModeInfo Headdress;



    /// <summary>
    /// Fitting resource ids of the car being previewed, read from the player's car data in
    /// InitCurr. The last entry is held back for LoadHeaddress.
    /// </summary>
    private int[] intlist;


    /// <summary>
    /// Maps car id to its list item so OnGobattleSucceed can reach an item by id. Each UpdateCarlst
    /// refills it and destroy clears it; a repeated car id keeps the later item.
    /// </summary>
    private Dictionary<int, MyCarItem> MyCarItemDic = new Dictionary<int, MyCarItem>();

    /// <summary>
    /// Raises the awake event.
    /// </summary>
	protected override void OnAwake()
	{
		base.OnAwake();

	}

	/// <summary>
	/// Raises the start event.
	/// </summary>
	protected override void OnStart()
    {
        base.OnStart();

        // Registers the view with the guidance system under its asset id.
        UISystemGuidanceMgr.Instance.OnRegisterWindowView(UIASSETS_ID.UIMyPersonalCarView, this);

        // Dragging this area rotates the preview; see OnDragCarModel.
        UIEventListener.Get(this.DragCarModel).onDrag = this.OnDragCarModel;

        // Fallback objects for slots the inspector left empty. The load callbacks write mount
        // points and instances into these objects, so they must exist before any model loads.
        if(Character == null) Character = new PartsShopCarModeInfo();
        if (Engine == null) Engine = new PartsShopCarModeInfo();
        if (Balloon == null) Balloon = new PartsShopCarModeInfo();
        if (Accelerate == null) Accelerate = new PartsShopCarModeInfo();
        if (Decorate == null) Decorate = new PartsShopCarModeInfo();
        if (Headdress == null) Headdress = new PartsShopCarModeInfo();
    }

    protected override void OnGetBtnClick(GameObject go)
    {
        // Buttons are matched by name, ignoring case, and only the first match dispatches an
        // event.
        if (carupgradebtn != null && go.name.Equals(carupgradebtn.name, System.StringComparison.CurrentCultureIgnoreCase))
        {
            DispatcherBase<UIDispatcher, object[], string>.Instance.Dispatch("UIMyPersonalCar_Carupgradebtn");
        }
        else if (skillstrengthenbtn != null && go.name.Equals(skillstrengthenbtn.name, System.StringComparison.CurrentCultureIgnoreCase))
        {
            DispatcherBase<UIDispatcher, object[], string>.Instance.Dispatch("UIMyPersonalCar_Skillstrengthenbtn");
        }
        else if (carassemblebtn != null && go.name.Equals(carassemblebtn.name, System.StringComparison.CurrentCultureIgnoreCase))
        {
            DispatcherBase<UIDispatcher, object[], string>.Instance.Dispatch("UIMyPersonalCar_carassemblebtn");
        }
    }

    /// <summary>
    /// Raises the update event.
    /// </summary>
    protected override void OnUpdate()
    {
        base.OnUpdate();
    }

    /// <summary>
    /// Sets the UI.
    /// </summary>
    public void SetUI(stMyCar[] cars)
    {
        UpdateCarlst(cars);
    }

    /// <summary>
    /// 设置车辆升级红点
    /// </summary>
    public void SetCarupgraderedrot(bool active)
    {
        carupgraderedrot.SetActive(active);
    }

    /// <summary>
    /// 设置技能强化红点
    /// </summary>
    public void SetSkillstrengthenredrot(bool active)
    {
        skillstrengthenredrot.SetActive(active);
    }

    /// <summary>
    /// 更新列表信息
    /// </summary>
    /// <param name="cars">Cars.</param>
	private void UpdateCarlst(stMyCar[] cars)
	{
        // Child 0 serves both as the template for cloning new items and as the item whose details
        // are shown for the first car.
        GameObject temp = this.ItemGrid.transform.GetChild(0).gameObject;
        GameObject item = null;
        int carCount = 0;
		// Loops one past the car count, so the extra item is initialised with null and gets no
		// click handler. With 3 cars, 4 items are active and any others are hidden below.
		for (int i = 0; i < cars.Length + 1; i++)
        {
            // Existing children are reused before any clone is made, so repeated calls only grow
            // the grid to the largest list seen.
            if (i < this.ItemGrid.transform.childCount)
            {
                item = this.ItemGrid.transform.GetChild(i).gameObject;
            }
            else
            {
                item = GameObject.Instantiate(temp);
            }

            if (item.activeInHierarchy == false)
            {
                item.SetActive(true);
            }

            // Resets the transform so clones sit at grid scale before Reposition lays them out.
            item.transform.parent = ItemGrid.transform;
            item.transform.localPosition = Vector3.zero;
            item.transform.localRotation = Quaternion.identity;
            item.transform.localScale = Vector3.one;

            var myCarItem = item.GetComponent<MyCarItem>();

            stMyCar cars_item = null;
            if (i < cars.Length)
            {
                cars_item = cars[i];
                if (MyCarItemDic.ContainsKey(cars_item.carid))
                {
                    MyCarItemDic[cars_item.carid] = myCarItem;
                }
                else {
                    MyCarItemDic.Add(cars_item.carid, myCarItem);
                }
                OnClickCatItem(cars_item, item, myCarItem);
            }
            myCarItem.Init(cars_item);
            carCount++;
        }

        // Selects the first car by default, enlarges its item and shrinks the item selected
        // earlier.
        if(cars.Length > 0)
        {
            OnCatItem(cars[0],temp);

            var tempCarItem = temp.GetComponent<MyCarItem>();
            tempCarItem.OnPlayScale(ScrollView);

            if (lastMyCarItem != null && tempCarItem != lastMyCarItem)
            {
                lastMyCarItem.OnRecoverScale();
            }
            lastMyCarItem = tempCarItem;
        }

        // carCount ends at cars.Length + 1, so children left over from a longer earlier list are
        // hidden.
        for (int i = carCount; i < this.ItemGrid.transform.childCount; i++)
		{
			this.ItemGrid.transform.GetChild(i).gameObject.SetActive(false);
		}

		this.ItemGrid.Reposition();
    }
    /// <summary>
    /// Ons the cat item.
    /// </summary>
    /// <param name="cars">Car.</param>
    /// <param name="catItem">Item object.</param>
    /// <param name="myCarItem">Item component.</param>
    void OnClickCatItem(stMyCar cars, GameObject catItem, MyCarItem myCarItem)
    {
        // Replaces any earlier click handler on this item. The closure captures this car's data,
        // so a reused item always shows the newest car assigned to it.
        UIEventListener.Get(catItem).onClick = delegate (GameObject obj)
        {
            myCarItem.OnPlayScale(ScrollView);

            // Only one item stays enlarged: the previous one is shrunk unless it is the same item.
            if (lastMyCarItem != null && myCarItem !=  lastMyCarItem)
            {
                lastMyCarItem.OnRecoverScale();
            }

            lastMyCarItem = myCarItem;

            OnCatItem(cars, obj);
            // Tells the controller which car is now selected.
            UISingleton<MyPersonalCarCtrl>.Instance.OnClickMyCar(cars);
        };
    }
    /// <summary>
    /// Does nothing until an item has been selected.
    /// </summary>
    public void SetPlayCheliangxuanze(bool active) {
        if (lastMyCarItem != null)
        {
            lastMyCarItem.SetCheliangxuanze(active);
        }
    }

    /// <summary>
    /// 车辆列表Item.
    /// </summary>
    /// <param name="cars">Car.</param>
    /// <param name="catItem">Item.</param>
    void OnCatItem(stMyCar cars, GameObject catItem)
    {
        // Car stats come from the attribute table keyed by car id. Without a matching row, nothing
        // on the pane changes.
        var data = SingletonTable<BumperCarAttributeManager>.Instance.GetItem(cars.carid);

        if (data == null)
        {
            return;
        }
        if (data != null)
        {
            // The load is asynchronous, so the model appears later in LoadCarAssetCallBack while
            // the labels below update at once.
            AssetInfoMgr.Instance.LoadAsset(EAssetType.EAssetType_Car, data.resource_name, this.LoadCarAssetCallBack,new ParamData(cars));
        }
        this.lblLevel.text = string.Format("{0}", cars.level);
        this.lblName.text = string.Format("{0}", data.name);

        // Each slider shows the base value divided by the table maximum for that stat. The label
        // beside it shows the base value cut to an integer.
        float powerper = cars.baseHurt / data.maxHurt;
        this.iconpowerSlider.value = powerper;
        this.lblpowervalue.text = string.Format("{0}", (int)cars.baseHurt);


        float bloodper = cars.baseHP / data.maxHP;
        this.iconbloodSlider.value = bloodper;
        this.lblbloodvalue.text = string.Format("{0}", (int)cars.baseHP);


        float energyper = cars.baseMP / data.maxMP;
        this.iconenergySlider.value = energyper;
        this.lblEnergyvalue.text = string.Format("{0}", (int)cars.baseMP);


        float velocityper = cars.baseSpeed / data.maxVel;
        this.iconvelocitySlider.value = velocityper;
        this.lblvelocityvalue.text = string.Format("{0}", (int)cars.baseSpeed);

        UpdateSkillData(cars.skill1Level,cars.skill2Level);

        // Red dots come from the level-up controllers: the car controller checks this car id and
        // level, and the skill dot shows if either skill can level up.
        SetCarupgraderedrot(UISingleton<UICarLevelUpCtrl>.Instance.GetCarCanLevelUp(cars.carid, cars.level));
        SetSkillstrengthenredrot(UISingleton<UICarSkillLevelUpCtrl>.Instance.GetCanLevelUp(cars.skill1Level) || UISingleton<UICarSkillLevelUpCtrl>.Instance.GetCanLevelUp(cars.skill2Level));
    }

    /// <summary>
    /// 更新技能数据
    /// </summary>
    /// <param name="skill1Level"></param>
    /// <param name="skill1Leve2"></param>
    private void UpdateSkillData(int skill1Level,int skill1Leve2)
    {
        // The skill level values are used directly as keys into the skill table. A missing entry
        // leaves that skill's previous text and icon in place.
        var skillconfig = SingletonTable<SkillConfigManager>.Instance.GetItem(skill1Level);
        if (skillconfig != null)
        {
            this.lblSkillName1.text = string.Format("{0}", skillconfig.name);
            this.lblSkillDesc1.text = string.Format("{0}", skillconfig.dscr);
            this.SkillIcon1.spriteName = skillconfig.icon;

        }

        var skillconfig1 = SingletonTable<SkillConfigManager>.Instance.GetItem(skill1Leve2);
        if (skillconfig1 != null)
        {
            this.lblSkillName2.text = string.Format("{0}", skillconfig1.name);
            this.lblSkillDesc2.text = string.Format("{0}", skillconfig1.dscr);
            this.SkillIcon2.spriteName = skillconfig1.icon;
        }
    }

    /// <summary>
    /// 出战成功
    /// </summary>
    public void OnGobattleSucceed(int carId)
    {
        // Every item flagged bbattle gets SetBattle before the new car's item does. An unknown
        // carId only runs this first pass.
        foreach (KeyValuePair<int, MyCarItem> kvp in MyCarItemDic)
        {
            MyCarItem myCarItem = kvp.Value;

            if (myCarItem.bbattle)
            {
                myCarItem.SetBattle();
            }
        }

        MyCarItem mc = GetMyCarItem(carId);
        if (mc != null)
        {
            mc.SetBattle();
        }
    }

    private MyCarItem GetMyCarItem(int carId)
    {
        if (MyCarItemDic.ContainsKey(carId))
        {
            return MyCarItemDic[carId];
        }
        return null;
    }
    protected override void BeforeOnDestroy()
    {
        base.BeforeOnDestroy();
        MyCarItemDic.Clear();
    }

    protected override void SetOpenNext(bool m_openNext)
    {
        base.SetOpenNext(m_openNext);
        // Forwards the open-next flag to the controller as well.
        UISingleton<MyPersonalCarCtrl>.Instance.SetOpenNext(m_openNext);
    }
    /// <summary>
    /// Raises the open event.
    /// </summary>
    protected override void OnOpen()
    {
        
    }

    public void OnDragCarModel(GameObject go, Vector2 delta)
    {
        // Horizontal drag turns the model about its y axis at half a degree per unit of drag;
        // dragging 20 to the right subtracts 10 degrees of yaw. Vertical drag is ignored.
        float yMouse = delta.x * 0.5f;

        Vector3 roomVec3 = new Vector3(this.CarModelRoot.transform.localEulerAngles.x, this.CarModelRoot.transform.localEulerAngles.y - yMouse, this.CarModelRoot.transform.localEulerAngles.z);
        Quaternion rotationEvent = Quaternion.Euler(roomVec3);

        this.CarModelRoot.transform.localRotation = rotationEvent;
    }

    /// <summary>
    /// Runs when the car model finishes loading. It replaces any earlier preview model, removes its
    /// Rigidbody, moves the model and all its children to the UI layer, then records the named
    /// mount points before fittings are requested.
    /// </summary>
    void LoadCarAssetCallBack(UnityEngine.Object asset, ParamData param)
    {
        if(null == asset)
        {
            return;
        }
        if(this.CarModelRoot == null)
        {
            return;
        }

        // Keeps only one car model under the root at a time.
        if(this._CarObj != null)
        {
            Destroy(this._CarObj);
        }

        if(null == asset)
        {
            return;
        }

        this._CarObj = GameObject.Instantiate(asset) as GameObject;

        _CarObj.transform.parent = this.CarModelRoot.transform;
        _CarObj.transform.localPosition = Vector3.zero;
        _CarObj.transform.localRotation = Quaternion.identity;
        _CarObj.transform.localScale = Vector3.one;

        _CarObj.layer = LayerMask.NameToLayer("UI");

        if (_CarObj.GetComponent<Rigidbody>() != null)
        {
            GameObject.Destroy(_CarObj.GetComponent<Rigidbody>());
        }

        Transform[] targetTranForm = _CarObj.GetComponentsInChildren<Transform>();

        for (int i = 0; i < targetTranForm.Length; i++)
        {
            targetTranForm[i].gameObject.layer = LayerMask.NameToLayer("UI");
        }


        // These child names must exist in the car prefab, because the result of Find is
        // dereferenced directly.
        Character.ObjPoint = _CarObj.transform.Find("renwu").gameObject;

        Balloon.ObjPoint = _CarObj.transform.Find("qiqiu").gameObject;

        Engine.ObjPoint = _CarObj.transform.Find("yinqing").gameObject;

        // Accelerate mounts on the car root itself rather than on a named child.
        Accelerate.ObjPoint = _CarObj;

        Decorate.ObjPoint = _CarObj.transform.Find("chetouzhuangshi").gameObject;

        // param carries the car that OnCatItem passed in.
        InitCurr(param._stMyCar);
    }

    /// <summary>
    /// Reads this car's fittings from the client player and requests all but the last one; the last
    /// is requested by LoadHeaddress once the character model exists. If the player has no such
    /// car, it logs and loads nothing.
    /// </summary>
    void InitCurr(stMyCar _car)
    {
        if(CoreGame.Instance.ClientPlayerInstance.GetSingleCar(_car.carid) != null)
        {
            intlist = CoreGame.Instance.ClientPlayerInstance.GetSingleCar(_car.carid).fittings;

            for (int i = 0; i < intlist.Length - 1; i++)
            {
                if (intlist != null)
                    Setequipment(intlist[i]);    
            }
        }else
        {
            ClientLog.Instance.Log("GlobalDataMgr.Insance.stMyCarDic noContainsKey" + CoreGame.Instance.ClientPlayerInstance.carID);
        }
    }

    /// <summary>
    /// Looks up the fitting by id and routes its asset to the callback for its type: 3 balloon, 1
    /// character, 2 engine, 5 decorate, 6 headdress. Type 4 and ids missing from the table load
    /// nothing.
    /// </summary>
    public void Setequipment(int resID)
    {
        var item1 = SingletonTable<FittingDataManager>.Instance.GetItem(resID);
        if (item1 == null)
        {
            return;
        }
        if (item1.type == 3)
        {
            // Balloon, character and engine callbacks receive the id as an int, while decorate and
            // headdress receive the whole table row. Each callback therefore reads a different
            // ParamData field.
            AssetInfoMgr.Instance.LoadAsset(EAssetType.EAssetType_Parts, item1.modename, this.LoadBalloonAssetCallBack, new ParamData(resID)); 
        }
        else if (item1.type == 1)
        {
            AssetInfoMgr.Instance.LoadAsset(EAssetType.EAssetType_Role, item1.modename, this.LoadCharacterAssetCallBack, new ParamData(resID));
        }
        else if (item1.type == 2)
        {
            // The engine loads its UI effect asset name rather than a model name.
            AssetInfoMgr.Instance.LoadAsset(EAssetType.EAssetType_Effect, item1.effect_ui, this.LoadEngineAssetCallBack, new ParamData(resID));
        }
        else if (item1.type == 4)
        {

        }
        else if (item1.type == 5)
        {
            AssetInfoMgr.Instance.LoadAsset(EAssetType.EAssetType_Parts, item1.modename, this.LoadDecorateAssetCallBack, new ParamData(item1)); 
        }
        else if (item1.type == 6)
        {
            AssetInfoMgr.Instance.LoadAsset(EAssetType.EAssetType_Parts, item1.modename, this.LoadHeaddressAssetCallBack, new ParamData(item1));
        }
    }
    /// <summary>
    /// Attaches the headdress under the bone found in LoadCharacterAssetCallBack. It reads
    /// Headdress.ObjPoint, so that callback must have run first.
    /// </summary>
    void LoadHeaddressAssetCallBack(UnityEngine.Object asset, ParamData param)
    {

        if (null == asset)
        {
            return;
        }
        if (this.CarModelRoot == null)
        {
            return;
        }
        Headdress.CurResID = param._FittingData.id;

        Headdress.CurGameObject = GameObject.Instantiate(asset) as GameObject;

        Headdress.CurGameObject.transform.parent = Headdress.ObjPoint.transform;

        Headdress.CurGameObject.transform.localPosition = Vector3.zero;

        Headdress.CurGameObject.transform.localRotation = Quaternion.identity;

        Headdress.CurGameObject.transform.localScale = Vector3.one;

        Headdress.CurGameObject.layer = LayerMask.NameToLayer("UI");

        Transform[] targetTranForm = Headdress.CurGameObject.GetComponentsInChildren<Transform>();

        for (int i = 0; i < targetTranForm.Length; i++)
        {
            targetTranForm[i].gameObject.layer = LayerMask.NameToLayer("UI");
        }
    }
    /// <summary>
    /// Attaches the decoration at the decorate mount point, records its id and moves its whole
    /// hierarchy onto the UI layer like the car model.
    /// </summary>
    void LoadDecorateAssetCallBack(UnityEngine.Object asset, ParamData param)
    {

        if (null == asset)
        {
            return;
        }
        if (this.CarModelRoot == null)
        {
            return;
        }
        Decorate.CurResID = param._FittingData.id;

        Decorate.CurGameObject = GameObject.Instantiate(asset) as GameObject;

        Decorate.CurGameObject.transform.parent = Decorate.ObjPoint.transform;

        Decorate.CurGameObject.transform.localPosition = Vector3.zero;

        Decorate.CurGameObject.transform.localRotation = Quaternion.identity;

        Decorate.CurGameObject.transform.localScale = Vector3.one;

        Decorate.CurGameObject.layer = LayerMask.NameToLayer("UI");

        Transform[] targetTranForm = Decorate.CurGameObject.GetComponentsInChildren<Transform>();

        for (int i = 0; i < targetTranForm.Length; i++)
        {
            targetTranForm[i].gameObject.layer = LayerMask.NameToLayer("UI");
        }
    }

    /// <summary>
    /// Attaches the engine effect at the engine mount point and records the id taken from the int
    /// parameter.
    /// </summary>
    void LoadEngineAssetCallBack(UnityEngine.Object asset, ParamData param)
    {
        if (this.CarModelRoot == null)
        {
            return;
        }

        if (null == asset)
        {
            return;
        }

        Engine.CurResID = param.iParam;

        Engine.CurGameObject = GameObject.Instantiate(asset) as GameObject;

        Engine.CurGameObject.transform.parent = Engine.ObjPoint.transform;

        Engine.CurGameObject.transform.localPosition = Vector3.zero;

        Engine.CurGameObject.transform.localRotation = Quaternion.identity;

        Engine.CurGameObject.transform.localScale = Vector3.one;

        Engine.CurGameObject.layer = LayerMask.NameToLayer("UI");

        Transform[] targetTranForm = Engine.CurGameObject.GetComponentsInChildren<Transform>();

        for (int i = 0; i < targetTranForm.Length; i++)
        {
            targetTranForm[i].gameObject.layer = LayerMask.NameToLayer("UI");
        }
    }

    /// <summary>
    /// Skips the load when the car has no balloon mount point. If the model has an Animator, it
    /// starts the Initialloop state.
    /// </summary>
    void LoadBalloonAssetCallBack(UnityEngine.Object asset, ParamData param)
    {
        if (this.CarModelRoot == null)
        {
            return;
        }
        if (null == asset || Balloon.ObjPoint == null)
        {
            return;
        }

        Balloon.CurGameObject = GameObject.Instantiate(asset) as GameObject;

        Balloon.CurGameObject.transform.parent = Balloon.ObjPoint.transform;

        Balloon.CurGameObject.transform.localPosition = Vector3.zero;

        Balloon.CurGameObject.transform.localRotation = Quaternion.identity;

        Balloon.CurGameObject.transform.localScale = Vector3.one;

        Balloon.CurGameObject.layer = LayerMask.NameToLayer("UI");

        Balloon.CurResID = param.iParam;


        Transform[] targetTranForm = Balloon.CurGameObject.GetComponentsInChildren<Transform>();

        Animator animator = Balloon.CurGameObject.GetComponent<Animator>();

        if (animator != null)
        {
            animator.Play("Initialloop");
        }

        for (int i = 0; i < targetTranForm.Length; i++)
        {
            targetTranForm[i].gameObject.layer = LayerMask.NameToLayer("UI");
        }
    }

    /// <summary>
    /// After placing the character, finds the headdress bone inside it and only then requests the
    /// last fitting. This order ensures the headdress mount point exists before the headdress
    /// loads.
    /// </summary>
    void LoadCharacterAssetCallBack(UnityEngine.Object asset, ParamData param)
    {
        if (this.CarModelRoot == null)
        {
            return;
        }

        if (null == asset || Character.ObjPoint == null)
        {
            return;
        }

        Character.CurGameObject = GameObject.Instantiate(asset) as GameObject;

        Character.CurGameObject.transform.parent = Character.ObjPoint.transform;

        Character.CurGameObject.transform.localPosition = Vector3.zero;

        Character.CurGameObject.transform.localRotation = Quaternion.identity;

        Character.CurGameObject.transform.localScale = Vector3.one;

        Character.CurGameObject.layer = LayerMask.NameToLayer("UI");

        Character.CurResID = param.iParam;

        // This bone path must exist in every character model used as a fitting.
        Headdress.ObjPoint = Character.CurGameObject.transform.Find("Bone001/Bone002/toushi").gameObject;





        Transform[] targetTranForm = Character.CurGameObject.GetComponentsInChildren<Transform>();



        for (int i = 0; i < targetTranForm.Length; i++)
        {
            targetTranForm[i].gameObject.layer = LayerMask.NameToLayer("UI");
        }
        LoadHeaddress();
    }
    void LoadHeaddress()
    {
        // Requests the final fitting id held back by InitCurr.
        Setequipment(intlist[intlist.Length - 1]);
    }
    public void OnDeblocking()
    {

    }
}
