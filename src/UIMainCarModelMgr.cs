/// <summary>
/// Shows the player's current car model in the main menu and fits its equipment. It loads the car
/// asset, places it under the first child of the menu's car root, and finds named anchor points for
/// each equipment slot. It then loads each fitting asynchronously into its slot. The model turns by
/// drag or turns on its own when idle; being a plain class, it depends on its owner calling Update.
/// </summary>
public class UIMainCarModelMgr {
    private MainMenuCtrl m_MainMenuCtrl;
    private UnityEngine.GameObject m_CarRoot;
    private int _carId;
    private UnityEngine.GameObject _CarObj;
	public PartsShopCarModeInfo Character;
	public PartsShopCarModeInfo Engine;
	public PartsShopCarModeInfo Balloon;
	public PartsShopCarModeInfo Accelerate;
	public PartsShopCarModeInfo Decorate;
	public PartsShopCarModeInfo Headdress;
	
	private int[] intlist;
	private float _autoTime;
	private bool bAutoRotation;
    public UIMainCarModelMgr(MainMenuCtrl _MainMenuCtrl)
    {
        m_MainMenuCtrl = _MainMenuCtrl;
		// Fields are still null at this point, so each slot always gets a new info object here.
		if(Character == null)
		{
			Character = new PartsShopCarModeInfo();
		}
		if(Engine == null)
		{
			Engine = new PartsShopCarModeInfo();
		}
		if(Balloon == null)
		{
			Balloon = new PartsShopCarModeInfo();
		}
		if(Accelerate == null)
		{
			Accelerate = new PartsShopCarModeInfo();
		}
		if(Decorate == null)
		{
			Decorate = new PartsShopCarModeInfo();
		}
		if(Headdress == null)
		{
			Headdress = new PartsShopCarModeInfo();
		}
        this.OnStart();
    }
    public void OnStart()
    {
        // Requires the main menu view and its CarModelRoot to exist before this object is built.
        m_CarRoot =  m_MainMenuCtrl.m_UIMainMenuView.CarModelRoot;
        this.SetCarRoot(true);
        SetCarModel();
    }
    public void OnDragCarModel(UnityEngine.GameObject go, UnityEngine.Vector2 delta)
    {
        // Half a degree of yaw per unit dragged; for example, a drag of 40 to the right lowers the
        // y angle by 20°.
        float drawndegF = delta.x * 0.5f;
        UnityEngine.Vector3 v3 = new UnityEngine.Vector3(m_CarRoot.transform.GetChild(0).localEulerAngles.x, m_CarRoot.transform.GetChild(0).localEulerAngles.y - drawndegF, m_CarRoot.transform.GetChild(0).localEulerAngles.z);
        UnityEngine.Quaternion _newQuat = UnityEngine.Quaternion.Euler(v3);
        m_CarRoot.transform.GetChild(0).localRotation = _newQuat;
		// Auto rotation is paused until one second after the last drag.
		_autoTime = UnityEngine.Time.time + 1; 
		bAutoRotation = false;
    }
	
	public void Update()
	{
		// _autoTime starts at 0, so the model begins turning on the first Update if nothing has
		// been dragged.
		if(UnityEngine.Time.time >  _autoTime)
		{
			bAutoRotation = true;
			OnAutoRotation();
		}
	}
	
	private void OnAutoRotation()
	{
		if(bAutoRotation)
		{
			if (m_CarRoot == null)
				return;
	
			// Turns 22° per second at any frame rate, because the step is scaled by deltaTime.
			UnityEngine.Vector3 v3 = new UnityEngine.Vector3(m_CarRoot.transform.GetChild(0).localEulerAngles.x, m_CarRoot.transform.GetChild(0).localEulerAngles.y - UnityEngine.Time.deltaTime * 22f, m_CarRoot.transform.GetChild(0).localEulerAngles.z);
			UnityEngine.Quaternion _newQuat = UnityEngine.Quaternion.Euler(v3);
			m_CarRoot.transform.GetChild(0).localRotation = _newQuat;
		}
	}
	
	public void SetCarModel()
	{
		int _newCarId = CoreGame.Instance.ClientPlayerInstance.carID;
		// _carId starts at 0, so a car id of 0 counts as already shown and loads nothing.
		if(_carId != _newCarId)
		{
			_carId = _newCarId;
			if(_CarObj != null)
			{
			   	UnityEngine.Object.Destroy(_CarObj);
			}

			BumperCarAttribute data = SingletonTable<BumperCarAttributeManager>.Instance.GetItem(_newCarId);
            if (data != null)
            {
                // Loading is asynchronous; the model and its fittings appear only when
                // LoadCarAssetCallBack runs.
                AssetInfoMgr.Instance.LoadAsset(EAssetType.EAssetType_Car, data.resource_name, LoadCarAssetCallBack, null);
            }
		}
	}
	
	private void LoadCarAssetCallBack(UnityEngine.Object asset, ParamData param)
	{
		if(null == asset)
        {
            return;
        }
		if (m_CarRoot == null)
        	return; 
		_CarObj = UnityEngine.Object.Instantiate(asset) as UnityEngine.GameObject;
        // Parented to the root's first child, which is the transform that the drag and auto
        // rotation turn.
        _CarObj.transform.parent = m_CarRoot.transform.GetChild(0);
        _CarObj.transform.localPosition = UnityEngine.Vector3.zero;
        _CarObj.transform.localRotation = UnityEngine.Quaternion.identity;
        _CarObj.transform.localScale = UnityEngine.Vector3.one;
        // Moves the model onto the UI layer, and each child after it, so the menu's UI camera
        // renders the whole model.
        _CarObj.layer = UnityEngine.LayerMask.NameToLayer("UI");
        if (_CarObj.GetComponent<UnityEngine.Rigidbody>() != null)
        {
            // The rigidbody is removed so physics cannot move the display model.
            UnityEngine.Object.Destroy(_CarObj.GetComponent<UnityEngine.Rigidbody>());
        }
        UnityEngine.Transform[] childList = _CarObj.GetComponentsInChildren<UnityEngine.Transform>();
        for (int i = 0; i < childList.Length; ++i)
        {
            childList[i].gameObject.layer = UnityEngine.LayerMask.NameToLayer("UI");
        }

		Character.ObjPoint = _CarObj.transform.Find("renwu").gameObject;
		Balloon.ObjPoint = _CarObj.transform.Find("qiqiu").gameObject;
		Engine.ObjPoint = _CarObj.transform.Find("yinqing").gameObject;
		// Accelerate anchors to the car itself. Headdress has no anchor yet; it gets one from the
		// character model once that has loaded.
		Accelerate.ObjPoint = _CarObj;
		Decorate.ObjPoint = _CarObj.transform.Find("chetouzhuangshi").gameObject;
		// Fittings are applied only after the car and its anchors exist.
		InitCurr();
	}
	public void Setequipment(int resID)  
	{
		 FittingData item = SingletonTable<FittingDataManager>.Instance.GetItem(resID);
		 if(item == null)
		 {
			 return;
		 }
		// Type codes choose the asset kind and callback. Type 4 and unknown types load nothing.
		// Callbacks given ParamData(resID) read iParam, and those given ParamData(item) read
		// _FittingData.id, so each pairing must stay matched.
		if(item.type == 3)//（气球）
		{
			AssetInfoMgr.Instance.LoadAsset(EAssetType.EAssetType_Parts, item.modename, LoadBalloonAssetCallBack, new ParamData(resID));
		}
		else if(item.type == 1)//（角色人）
		{
			AssetInfoMgr.Instance.LoadAsset(EAssetType.EAssetType_Role, item.modename, LoadCharacterAssetCallBack, new ParamData(resID));
		}
		else if(item.type == 2)//（引擎）
		{
			AssetInfoMgr.Instance.LoadAsset(EAssetType.EAssetType_Effect, item.effect_ui, LoadEngineAssetCallBack, new ParamData(resID));
		}
		else if(item.type == 4)//（三级波波：已屏蔽！）
		{
		}
		else if(item.type == 5)//（装饰四级挂件）
		{
			AssetInfoMgr.Instance.LoadAsset(EAssetType.EAssetType_Parts, item.modename, LoadDecorateAssetCallBack, new ParamData(item));
		}
		else if(item.type == 6)//（五级头饰）
		{
			AssetInfoMgr.Instance.LoadAsset(EAssetType.EAssetType_Parts, item.modename, LoadHeaddressAssetCallBack,new ParamData(item));
		}
			
	}
	private void LoadHeaddressAssetCallBack(UnityEngine.Object asset, ParamData param)
	{
		if(null == asset)
        {
            return;
        }
		if (m_CarRoot == null)
		return;
		// The earlier instance of this slot is destroyed before the new one is added.
		if(Headdress.CurGameObject != null)
		{
			UnityEngine.Object.Destroy(Headdress.CurGameObject);
		}
		// The slot records which fitting it now shows, along with its instance.
		Headdress.CurResID = param._FittingData.id;
		Headdress.CurGameObject = UnityEngine.Object.Instantiate(asset) as UnityEngine.GameObject;
		// Anchored to the bone found on the character model in LoadCharacterAssetCallBack.
		Headdress.CurGameObject.transform.parent = Headdress.ObjPoint.transform;
		Headdress.CurGameObject.transform.localPosition = UnityEngine.Vector3.zero;
		Headdress.CurGameObject.transform.localRotation = UnityEngine.Quaternion.identity;
		Headdress.CurGameObject.transform.localScale = UnityEngine.Vector3.one;
		Headdress.CurGameObject.layer = UnityEngine.LayerMask.NameToLayer("UI");

		UnityEngine.Transform[] childList = Headdress.CurGameObject.GetComponentsInChildren<UnityEngine.Transform>();
		for(int i=0; i<childList.Length; ++i)
		{
			childList[i].gameObject.layer = UnityEngine.LayerMask.NameToLayer("UI");
		}
	}
	private void LoadAccelerateAssetCallBack(UnityEngine.Object asset, ParamData param)
	{
		if(null == asset)
        {
            return;
        }
		if (m_CarRoot == null)
		return;
		Accelerate.CurResID = param._FittingData.id;
		Accelerate.CurGameObject = UnityEngine.Object.Instantiate(asset) as UnityEngine.GameObject;
		Accelerate.CurGameObject.transform.parent = Accelerate.ObjPoint.transform;
		Accelerate.CurGameObject.transform.localPosition = UnityEngine.Vector3.zero;
		Accelerate.CurGameObject.transform.localRotation = UnityEngine.Quaternion.identity;
		Accelerate.CurGameObject.transform.localScale = UnityEngine.Vector3.one;
		Accelerate.CurGameObject.layer = UnityEngine.LayerMask.NameToLayer("UI");

		UnityEngine.Transform[] childList = Accelerate.CurGameObject.GetComponentsInChildren<UnityEngine.Transform>();
		for(int i=0; i<childList.Length; ++i)
		{
			childList[i].gameObject.layer = UnityEngine.LayerMask.NameToLayer("UI");
		}
	}
	private void LoadDecorateAssetCallBack(UnityEngine.Object asset, ParamData param)
	{
		if(null == asset)
        {
            return;
        }
		if (m_CarRoot == null)
		return;
		Decorate.CurResID = param._FittingData.id;
		Decorate.CurGameObject = UnityEngine.Object.Instantiate(asset) as UnityEngine.GameObject;
		Decorate.CurGameObject.transform.parent = Decorate.ObjPoint.transform;
		Decorate.CurGameObject.transform.localPosition = UnityEngine.Vector3.zero;
		Decorate.CurGameObject.transform.localRotation = UnityEngine.Quaternion.identity;
		Decorate.CurGameObject.transform.localScale = UnityEngine.Vector3.one;
		Decorate.CurGameObject.layer = UnityEngine.LayerMask.NameToLayer("UI");

		UnityEngine.Transform[] childList = Decorate.CurGameObject.GetComponentsInChildren<UnityEngine.Transform>();
		for(int i=0; i<childList.Length; ++i)
		{
			childList[i].gameObject.layer = UnityEngine.LayerMask.NameToLayer("UI");
		}
	}
	
	private void InitCurr()
	{
		if (CoreGame.Instance.ClientPlayerInstance.GetAllCars().ContainsKey(CoreGame.Instance.ClientPlayerInstance.carID))
		{
			intlist = CoreGame.Instance.ClientPlayerInstance.GetAllCars()[CoreGame.Instance.ClientPlayerInstance.carID].fittings;
			
			// The last fitting entry is left out here. LoadHeaddress applies it once the character
			// has loaded, because its anchor lies inside the character. With fittings
			// {a,b,c,d,e,f}, a to e load here and f loads later.
			for(int i = 0;i<intlist.Length-1;i++)
			{
				if(intlist != null)
				{
					this.Setequipment(intlist[i]);
				}
			}
		}
		else
		{
			// If the player has no entry for the current car, no fittings are applied.
			ClientLog.Instance.Log("GlobalDataMgr.Insance.stMyCarDic noContainsKey"+CoreGame.Instance.ClientPlayerInstance.carID);
		}
	}
	
	private void LoadEngineAssetCallBack(UnityEngine.Object asset, ParamData param)
	{
		if(null == asset)
        {
            return;
        }
		if (m_CarRoot == null)
		return;
		// Engine requests pass ParamData(resID), so the id is read from iParam.
		Engine.CurResID = param.iParam;
		Engine.CurGameObject = UnityEngine.Object.Instantiate(asset) as UnityEngine.GameObject;

		Engine.CurGameObject.transform.parent = Engine.ObjPoint.transform;
		Engine.CurGameObject.transform.localPosition = UnityEngine.Vector3.zero;
		Engine.CurGameObject.transform.localRotation = UnityEngine.Quaternion.identity;
		Engine.CurGameObject.transform.localScale = UnityEngine.Vector3.one;
		Engine.CurGameObject.layer = UnityEngine.LayerMask.NameToLayer("UI");

        UnityEngine.Transform[] childList = Engine.CurGameObject.GetComponentsInChildren<UnityEngine.Transform>();
		for(int i=0; i<childList.Length; ++i)
		{
			childList[i].gameObject.layer = UnityEngine.LayerMask.NameToLayer("UI");
		}
	}
	
	private void LoadBalloonAssetCallBack(UnityEngine.Object asset, ParamData param)
	{
		if (m_CarRoot == null)
		return;
		// The balloon anchor must already be set, which happens only after the car asset has
		// loaded.
		if(null == asset || Balloon.ObjPoint==null)
	    {
	        return;
	    }

		Balloon.CurGameObject = UnityEngine.Object.Instantiate(asset) as UnityEngine.GameObject;
		Balloon.CurGameObject.transform.parent = Balloon.ObjPoint.transform;
		Balloon.CurGameObject.transform.localPosition = UnityEngine.Vector3.zero;
		Balloon.CurGameObject.transform.localRotation = UnityEngine.Quaternion.identity;
		Balloon.CurGameObject.transform.localScale = UnityEngine.Vector3.one;
		Balloon.CurGameObject.layer = UnityEngine.LayerMask.NameToLayer("UI");
		
		Balloon.CurResID=param.iParam;
        UnityEngine.Transform[] childList = Balloon.CurGameObject.GetComponentsInChildren<UnityEngine.Transform>();
        UnityEngine.Animator anim = Balloon.CurGameObject.GetComponent<UnityEngine.Animator>();
        // Starts the balloon's idle loop state when the model has an Animator.
        if (anim != null)
            anim.Play("Initialloop");
        for (int i = 0; i < childList.Length; ++i)
        {
            childList[i].gameObject.layer = UnityEngine.LayerMask.NameToLayer("UI");
        }
	}
	private void LoadCharacterAssetCallBack(UnityEngine.Object asset, ParamData param)
	{
		if (m_CarRoot == null)
		return;
		if(null == asset || Character.ObjPoint==null)
		{
	        return;
	    }

		// Destroying the old character also destroys anything parented under it, including an
		// attached headdress.
		if(Character.CurGameObject != null)
		{
			UnityEngine.Object.Destroy(Character.CurGameObject);
		}
        Character.CurGameObject = UnityEngine.Object.Instantiate(asset) as UnityEngine.GameObject;
		Character.CurGameObject.transform.parent = Character.ObjPoint.transform;
		Character.CurGameObject.transform.localPosition = UnityEngine.Vector3.zero;
		Character.CurGameObject.transform.localRotation = UnityEngine.Quaternion.identity;
		Character.CurGameObject.transform.localScale = UnityEngine.Vector3.one;
		Character.CurGameObject.layer = UnityEngine.LayerMask.NameToLayer("UI");
        Character.CurResID=param.iParam;
		// The headdress anchor is moved to the bone of this new character, so the headdress must
		// be loaded again after it.
		Headdress.ObjPoint = Character.CurGameObject.transform.Find("Bone001/Bone002/toushi").gameObject;
		UnityEngine.Transform[] childList = Character.CurGameObject.GetComponentsInChildren<UnityEngine.Transform>();
		for(int i=0; i<childList.Length; ++i)
		{
			childList[i].gameObject.layer = UnityEngine.LayerMask.NameToLayer("UI");
		}
		LoadHeaddress();
	}
	
	private void LoadHeaddress()
	{
		// Uses the last entry of the fittings array kept by InitCurr, the one left out of its
		// loop.
		this.Setequipment(intlist[(intlist.Length-1)]);
	}
    public void SetCarRoot(bool active)
    {
        // Does nothing when the menu view supplied no car root.
        if (m_CarRoot != null)
        {
            m_CarRoot.SetActive(active);
        }
    }
}
