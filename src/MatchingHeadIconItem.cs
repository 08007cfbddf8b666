/*
 * Shows one player card on the matching screen: head icon, name, dan grade and sex icon, plus a 3D
 * preview of the player's car with its equipped parts drawn on the UI layer. Init fills the card
 * from a matchdata and starts the model load once per component. Loading is a chain of
 * asynchronous callbacks. The car model arrives first and exposes anchor points for each part;
 * then role, balloon and decoration are requested. The headdress is requested only after the
 * character model arrives, because its anchor is a bone inside the character. The six
 * PartsShopCarModeInfo fields hold those anchors and the spawned part objects between callbacks.
 */
using UnityEngine;
using DG.Tweening;


public class MatchingHeadIconItem : MonoBehaviour 
{

    [SerializeField]
    private GameObject objnull;
    [SerializeField]
    private GameObject objnonull;
    [SerializeField]
    private GameObject objme;
    [SerializeField]
    private GameObject objnome;
    [SerializeField]
    private UISprite headIconItem;
    [SerializeField]
    private UISprite duaniconname;
    [SerializeField]
    private UILabel lb_name;
    [SerializeField]
    private UILabel lb_mename;
    [SerializeField]
    private UILabel lb_dan;
    [SerializeField]
    private UILabel lb_medan;

    [SerializeField]
    private GameObject CarModelRoot;
    [SerializeField]
    private UISprite _spSex;

    //渲染到前台车的属性
    //比赛初始化后消息返回过来的属性
    private matchdata _matchdata;
    //记录是否加载过模型
    private bool bLoadModel;

    public PartsShopCarModeInfo Character;
    public PartsShopCarModeInfo Engine;
    public PartsShopCarModeInfo Balloon;
    public PartsShopCarModeInfo Accelerate;
    public PartsShopCarModeInfo Decorate;
    public PartsShopCarModeInfo Headdress;

    /// <summary>
    /// 头像初始化
    /// </summary>
    /// <param name="_data"></param>
    /// <param name="bTeam"></param>
    public void Init(matchdata _data,bool bTeam = false)
    {

        // The part holders are created lazily so the callbacks can assign anchors without null
        // checks; holders already assigned from outside are kept.
        if (Character == null)
        {
            Character = new PartsShopCarModeInfo();
        }

        if (Engine == null)
        {
            Engine = new PartsShopCarModeInfo();
        }

        if (Balloon == null)
        {
            Balloon = new PartsShopCarModeInfo();
        }

        if (Accelerate == null)
        {
            Accelerate = new PartsShopCarModeInfo();
        }

        if (Decorate == null)
        {
            Decorate = new PartsShopCarModeInfo();
        }

        if (Headdress == null)
        {
            Headdress = new PartsShopCarModeInfo();
        }

		// A null data shows the empty-slot object and leaves the stored matchdata and the model as
		// they were.
		if (_data == null)
		{
			objnull.SetActive(true);
			objnonull.SetActive(false);
		}
		else
		{
			_matchdata = _data;

            objnull.SetActive(false);
            objnonull.SetActive(true);
            HeadIconData item = SingletonTable<HeadIconManager>.Instance.GetItem(_data.headid);

            // The head sprite is set only for slot ids up to 5; higher slots keep whatever head
            // sprite they had.
            if (_data.slotid <= 5)
            {
                headIconItem.spriteName = item.resource_name_middle;
            }

            Fractionposition items;
            // Duan 0 maps to grade row 1, and an id missing from the table also falls back to row
            // 1, so the grade widgets are filled whenever row 1 exists.
            if (_data.duan == 0)
            {
                items = SingletonTable<FractionpositionManager>.Instance.GetItem(1);
            }
            else
            {
                items = SingletonTable<FractionpositionManager>.Instance.GetItem(_data.duan);
            }

            if (items == null)
            {
                items = SingletonTable<FractionpositionManager>.Instance.GetItem(1);
            }

            if (items != null)
            {
                duaniconname.spriteName = items.resname;
            }

            // In team mode both name and grade label pairs get the same text, and the me and other
            // objects are left as they are. Otherwise only the pair for your own card or another
            // player's card is shown and filled.
            if (bTeam)
            {
                lb_mename.text = _data.name;
                lb_medan.text = items.position;

                lb_name.text = _data.name;
                lb_dan.text = items.position;
            }
            else if (CoreGame.Instance.ClientPlayerInstance.bSelfPlayer(_data.userid))
            {
                objme.SetActive(true);
                objnome.SetActive(false);
                lb_mename.text = _data.name;
                lb_medan.text = items.position;
            }
            else
            {
                objme.SetActive(false);
                objnome.SetActive(true);
                lb_name.text = _data.name;
                lb_dan.text = items.position;
            }

            if (!bLoadModel)
            {
                LoadModel();
            }
        }

        if (_data != null)
        {
            if (_data.sex == 1)
            {
                _spSex.spriteName = "xingbei_nanxiao";
            }
            else
            {
                _spSex.spriteName = "xingbei_nvxiao";
            }
        }
    }

    // Use this for initialization
    void Start () {
	
	}

    /// <summary>
    /// Returns early, without setting the flag, when no data has been stored yet, so a later Init
    /// can still trigger the load.
    /// </summary>
    private void LoadModel()
    {
        if (_matchdata == null)
        {
            return;
        }

        // The flag is set before the asynchronous request so repeated Init calls during the load
        // do not start another one.
        bLoadModel = true;

        BumperCarAttribute _BumperCarAttribute = SingletonTable<BumperCarAttributeManager>.Instance.GetItem(_matchdata.carid);
        AssetInfoMgr.Instance.LoadAsset(EAssetType.EAssetType_Car, _BumperCarAttribute.resource_name, LoadCarAssetCallBack);
    }

    /// <summary>
    /// Role, balloon and decoration are requested together; the headdress waits for the character
    /// callback.
    /// </summary>
    void InitCurr()
    {
        Setequipment(_matchdata.carRole);
        Setequipment(_matchdata.carBallon);
        Setequipment(_matchdata.carDecoration);
    }
    

    void LoadCarAssetCallBack(Object asset,ParamData param)
    {
        if (null == asset)
        {
            return;
        }

        if(CarModelRoot == null)
        {
            return;
        }

        GameObject gameObject = Instantiate(asset) as GameObject;

        gameObject.transform.parent = CarModelRoot.transform;
        gameObject.transform.localPosition = Vector3.zero;
        gameObject.transform.localRotation = Quaternion.identity;
        gameObject.transform.localScale = Vector3.one;
        gameObject.layer = LayerMask.NameToLayer("UI");

        // The Rigidbody is removed so the preview is not moved by physics.
        if (gameObject.GetComponent<Rigidbody>() != null)
            Destroy(gameObject.GetComponent<Rigidbody>());
        // Every transform in the hierarchy, root included, is moved to the UI layer so the whole
        // model is drawn with the UI.
        Transform[] gameObjectList = gameObject.GetComponentsInChildren<Transform>();
        for (int i = 0; i < gameObjectList.Length; i++)
        {
            gameObjectList[i].gameObject.layer = LayerMask.NameToLayer("UI");
        }

        // Anchor points are found by child name. The car prefab must contain these children, or
        // Find returns null and reading gameObject throws. The accelerate anchor is the car root
        // itself.
        Character.ObjPoint = gameObject.transform.Find("renwu").gameObject;
        Balloon.ObjPoint = gameObject.transform.Find("qiqiu").gameObject;
        Engine.ObjPoint = gameObject.transform.Find("yinqing").gameObject;
        Accelerate.ObjPoint = gameObject;
        Decorate.ObjPoint = gameObject.transform.Find("chetouzhuangshi").gameObject;

        InitCurr();
    }


    #region 设置装备
    /// <summary>
    /// Looks up the part row and loads its model by type: 1 goes to the character callback, 3 to
    /// balloon, 5 to decoration and 6 to headdress. Types 2 and 4, and unknown ids, load nothing.
    /// Character and balloon pass the resource id in ParamData, while decoration and headdress pass
    /// the whole row, and each callback reads the matching field.
    /// </summary>
    public void Setequipment(int resID)
    {
        FittingData _FittingData = SingletonTable<FittingDataManager>.Instance.GetItem(resID);
        if (_FittingData == null)
            return;
        switch (_FittingData.type)
        {

            case 3:
                    AssetInfoMgr.Instance.LoadAsset(EAssetType.EAssetType_Parts, _FittingData.modename, LoadBalloonAssetCallBack, new ParamData(resID));
                break;
            case 1:
                AssetInfoMgr.Instance.LoadAsset(EAssetType.EAssetType_Role, _FittingData.modename, LoadCharacterAssetCallBack, new ParamData(resID));
                break;
            case 2:
                break;
            case 4:
                break;
            case 5:
                AssetInfoMgr.Instance.LoadAsset(EAssetType.EAssetType_Parts, _FittingData.modename, LoadDecorateAssetCallBack, new ParamData(_FittingData));
                break;
            case 6:
                AssetInfoMgr.Instance.LoadAsset(EAssetType.EAssetType_Parts, _FittingData.modename, LoadHeaddressAssetCallBack, new ParamData(_FittingData));
                break;
        }
    }

    void LoadHeaddressAssetCallBack(Object asset, ParamData param)
    {
        if (null == asset)
        {
            return;
        }

        if (CarModelRoot == null)
        {
            return;
        }
        
        // Parents the new headdress under the bone anchor stored by the character callback; the
        // CarModelRoot check stops a late load from spawning once the card's car root is gone.
        Headdress.CurResID = param._FittingData.id;
        Headdress.CurGameObject = Instantiate(asset) as GameObject;
        Headdress.CurGameObject.transform.parent = Headdress.ObjPoint.transform;
        Headdress.CurGameObject.transform.localPosition = Vector3.zero;
        Headdress.CurGameObject.transform.localRotation = Quaternion.identity;
        Headdress.CurGameObject.transform.localScale = Vector3.one;
        Headdress.CurGameObject.layer = LayerMask.NameToLayer("UI");
        Transform[] gameObjectList = Headdress.CurGameObject.GetComponentsInChildren<Transform>();
        for (int i = 0; i < gameObjectList.Length; i++)
        {
            gameObjectList[i].gameObject.layer = LayerMask.NameToLayer("UI");
        }
    }

    void LoadDecorateAssetCallBack(Object asset, ParamData param)
    {
        if (null == asset)
        {
            return;
        }

        if (CarModelRoot == null)
        {
            return;
        }
    
        // Same steps as the headdress callback, but parented under the car's decoration anchor.
        Decorate.CurResID = param._FittingData.id;
        Decorate.CurGameObject = Instantiate(asset) as GameObject;
        Decorate.CurGameObject.transform.parent = Decorate.ObjPoint.transform;
        Decorate.CurGameObject.transform.localPosition = Vector3.zero;
        Decorate.CurGameObject.transform.localRotation = Quaternion.identity;
        Decorate.CurGameObject.transform.localScale = Vector3.one;
        Decorate.CurGameObject.layer = LayerMask.NameToLayer("UI");
        Transform[] gameObjectList = Decorate.CurGameObject.GetComponentsInChildren<Transform>();
        for (int i = 0; i < gameObjectList.Length; i++)
        {
            gameObjectList[i].gameObject.layer = LayerMask.NameToLayer("UI");
        }
    }

    void LoadBalloonAssetCallBack(Object asset,ParamData param)
    {
        if (CarModelRoot == null)
        {
            return;
        }

        // Returns when the car has not yet exposed a balloon anchor.
        if (null == asset || null == Balloon.ObjPoint)
        {
            return;
        }
        
            Balloon.CurGameObject = Instantiate(asset) as GameObject;
            Balloon.CurGameObject.transform.parent = Balloon.ObjPoint.transform;
            Balloon.CurGameObject.transform.localPosition = Vector3.zero;
            Balloon.CurGameObject.transform.localRotation = Quaternion.identity;
            Balloon.CurGameObject.transform.localScale = Vector3.one;
            Balloon.CurGameObject.layer = LayerMask.NameToLayer("UI");

            // The resource id comes from the int passed with the request, not from the asset.
            Balloon.CurResID = param.iParam;
        

        Transform[] gameObjectList = Balloon.CurGameObject.GetComponentsInChildren<Transform>();

        //载入啦啦队的时候气球的特效播放问题  设置气球的动画Initialloop
        Animator balloonAni = Balloon.CurGameObject.GetComponent<Animator>();
        if (balloonAni != null)
        {
            balloonAni.Play("Initialloop");
        }

        for (int i = 0; i < gameObjectList.Length; i++)
        {
            gameObjectList[i].gameObject.layer = LayerMask.NameToLayer("UI");
        }

    }

    void LoadCharacterAssetCallBack(Object asset, ParamData param)
    {
        if (CarModelRoot == null)
        {
            return;
        }

        if (null == asset || null == Character.ObjPoint)
        {
            return;
        }

            Character.CurGameObject = Instantiate(asset) as GameObject;

            Character.CurGameObject.transform.parent = Character.ObjPoint.transform;
            Character.CurGameObject.transform.localPosition = Vector3.zero;
            Character.CurGameObject.transform.localRotation = Quaternion.identity;
            Character.CurGameObject.transform.localScale = Vector3.one;
            Character.CurGameObject.layer = LayerMask.NameToLayer("UI");

            Character.CurResID = param.iParam;

            // The headdress anchor is a bone path inside the character model, which is why the
            // headdress is requested only from here.
            Headdress.ObjPoint = Character.CurGameObject.transform.Find("Bone001/Bone002/toushi").gameObject;
        

        Transform[] gameObjectList = Character.CurGameObject.GetComponentsInChildren<Transform>();
        for (int i = 0; i < gameObjectList.Length; i++)
        {
            gameObjectList[i].gameObject.layer = LayerMask.NameToLayer("UI");
        }

        // Requested last so LoadHeaddressAssetCallBack finds its anchor already set.
        Setequipment(_matchdata.carHeadGuise);
    }

    #endregion
}
