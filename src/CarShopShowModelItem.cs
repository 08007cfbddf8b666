/*
 * Shows one car in the shop's horizontal car carousel and reacts as the strip is dragged. Init
 * loads the car model asynchronously, then LoadCarAssetCallBack instantiates it under
 * showmodelroot and Setequipment may load a character into its seat. Each frame Update measures
 * the item's offset from the carousel centre and scales the model up as it nears the centre. When
 * the item enters the central band, Update fires the selection callback once and asks DragCarModel
 * to snap to it.
 */
using System;
using UnityEngine;

//商城选择车
public class CarShopShowModelItem : MonoBehaviour
{
    public Action OnLoadCallBack;
    [SerializeField]
    private DragCarModel m_DragCarModel;
    [SerializeField]
    public GameObject showmodelroot;
    [HideInInspector]
    public GameObject _CarObj;
    float cellWidth = 100f;
    float size = 150f;
    float centerx;
    Action<int, int> CallBack;
    [SerializeField]
    private GameObject effect_ui_cheliangzhanshi;
    Vector3 localPosition = Vector3.zero;
    float itemx;
    float pos_x;
    bool bCellWidth;
    int CarId;
    /// <summary>
    /// Incremented on every new load; a load callback whose captured serial no longer matches is
    /// ignored, so only the newest requested car is instantiated.
    /// </summary>
    int carLoadSerial;
    float _time;
    int childIndex;
    float targetx;
    public void OnChildIndex(int _childIndex)
    {
        childIndex = _childIndex;
    }
    public void SetLoadCallBack(Action _OnLoadCallBack)
    {
        OnLoadCallBack = _OnLoadCallBack;
    }
    void Update()
    {
        if(_CarObj == null)
        {
            return;
        }
        if(Time.time < _time)
        {
            return;
        }
        // Offset from the carousel centre is the strip's (parent's) x plus this item's own x; zero
        // means the item sits exactly at the centre.
        itemx = transform.parent.localPosition.x + transform.localPosition.x;
        // The central band is ±40% of a cell; with cellWidth 100, itemx must lie strictly between
        // -40 and 40.
        if( itemx > -cellWidth * 0.4f && itemx < cellWidth * 0.4f)
        {

            // bCellWidth makes the selection fire once per entry into the band; it becomes true
            // again only after the item leaves the band.
            if(CallBack != null && bCellWidth)
            {
                // Snap target for the strip: childIndex 2 with cellWidth 100 gives -200.
                targetx = -childIndex * cellWidth;            
                m_DragCarModel.GetReceivePosition(targetx);
                if(effect_ui_cheliangzhanshi != null)
                {
                    effect_ui_cheliangzhanshi.SetActive(true);
                }
                CallBack(CarId, childIndex);
                bCellWidth = false;
            }

        }else
        {
            if(effect_ui_cheliangzhanshi != null && effect_ui_cheliangzhanshi.activeInHierarchy)
            {
                effect_ui_cheliangzhanshi.SetActive(false);
            }
            bCellWidth = true;
        }
       
        
        // Scale grows linearly from 1 at a full cell away to 1.5 at the centre; cellWidth 100 and
        // itemx 30 give curlen 70 and scale 0.7*0.5+1 = 1.35, and beyond one cell it stays 1.
        float curlen = cellWidth - Mathf.Abs(itemx);
        if (curlen <= 0f)
            curlen = 0f;
        float scaley = curlen / cellWidth * 0.5f + 1f;
        _CarObj.transform.localScale = Vector3.one * scaley;
    }
    public void Init(int carId,float _cellWidth,Action<int, int> _CallBack)
    {
        _time = Time.time + 0.2f;
        bCellWidth = true;
        CallBack = _CallBack;
        cellWidth = _cellWidth;
        size = cellWidth * 3f * 0.5f;
        // A new model is loaded only when the car id changes; since CarId starts at 0, a first
        // Init with carId 0 loads nothing.
        if(CarId != carId)
        {
            if(_CarObj != null)
            {
                Destroy(_CarObj);
            }
            int serial = ++carLoadSerial;
            BumperCarAttribute _showMode = SingletonTable<BumperCarAttributeManager>.Instance.GetItem(carId);
            if(_showMode !=null)
            {
                AssetInfoMgr.Instance.LoadAsset(EAssetType.EAssetType_Car, _showMode.resource_name, (asset, param) => { if (serial == carLoadSerial) LoadCarAssetCallBack(asset, param); },new ParamData(_showMode.role));
            }
            
        }
        CarId = carId;
    }
    void LoadCarAssetCallBack(UnityEngine.Object asset, ParamData param)
    {
        if (showmodelroot == null)
        {
            return;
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

        // Removing the Rigidbody keeps physics from moving the display model away from its origin.
        if (_CarObj.GetComponent<Rigidbody>() != null)
        {
            Destroy(_CarObj.GetComponent<Rigidbody>());
        }
        Setequipment(param.iParam);
    }

    public void Setequipment(int resID)
    {
        FittingData _FittingData = SingletonTable<FittingDataManager>.Instance.GetItem(resID);
        if (_FittingData == null)
            return;
        if (_FittingData.type == 1 && _FittingData != null)
        {
            AssetInfoMgr.Instance.LoadAsset(EAssetType.EAssetType_Role, _FittingData.modename, LoadCharacterAssetCallBack, new ParamData(resID));
        }
    }
    void LoadCharacterAssetCallBack(UnityEngine.Object asset, ParamData param)
    {
        if (showmodelroot == null)
        {
            return;
        }

        if (null == asset)
        {
            return;
        }
        GameObject human = Instantiate(asset) as GameObject;
        // The character is seated under the model's child named renwu; if that child is absent,
        // Find returns null and the character ends up at the scene root.
        human.transform.parent = _CarObj.transform.Find("renwu");
        human.transform.localPosition = Vector3.zero;
        human.transform.localRotation = Quaternion.identity;
        human.transform.localScale = Vector3.one;
    }
}
