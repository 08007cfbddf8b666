/*
 * Drives the skill-aim visuals around a car: an arrow showing the aim direction, an area ring
 * showing reach, and a red early-warning ring placed ahead of the car. The constructor starts
 * three asynchronous effect loads, and each callback instantiates its effect hidden. Until a
 * callback runs, its field stays null, and every public method checks for that and does nothing.
 * UpdateEarlywarning must be called each frame after ShowEarlyWarning to keep the red ring ahead
 * of the car. Hide clears all three.
 */
using UnityEngine;

public class SkillAim
{
    private string _arrowName = "jiantou_skill";       //箭头特效的名字
    private string _areaName = "guangquan_skill";    //光圈特效的名字
    private string _earlywarningName = "guangquan_hong";    //红色预警特效的名字

    public GameObject _objArrow;        //箭头
    public GameObject _objArea;         //光圈
    private GameObject earlywarning;    //红色预警光圈

    public bool _bCheck = false;
    /// <summary>
    /// Car transform the arrow and area follow. It is also the origin for the early-warning ring.
    /// </summary>
    private Transform _parent;          //特效挂载的对象
    private bool bearlywarning = false; // 是否显示预警光圈
    /// <summary>
    /// Distance from the skill config, used to place the early-warning ring ahead of the car.
    /// </summary>
    private int m_EWSkillAttackRange;           //预警的光圈的原始大小

    public SkillAim(Transform parent)
    {
        _parent = parent;
        LoadAssets();
    }


    void LoadAssets()
    {
        AssetInfoMgr.Instance.LoadAsset(EAssetType.EAssetType_Effect, _arrowName, LoadArrowCallBack, null);
        AssetInfoMgr.Instance.LoadAsset(EAssetType.EAssetType_Effect, _areaName, LoadAreaCallBack, null);
        AssetInfoMgr.Instance.LoadAsset(EAssetType.EAssetType_Effect, _earlywarningName, EarlyWarningCallBack, null);
    }

    /// <summary>
    /// The early-warning ring is not parented to the car. It lives at the world origin until
    /// UpdateEarlywarning places it.
    /// </summary>
    void EarlyWarningCallBack(Object asset, ParamData param)
    {
        if (null == asset || null == this)
        {
            return;
        }
        earlywarning = Object.Instantiate(asset) as GameObject;
        earlywarning.transform.position = Vector3.zero;
        earlywarning.transform.rotation = Quaternion.identity;
        earlywarning.transform.localScale = Vector3.one;
        earlywarning.SetActive(false);

    }

    /// <summary>
    /// The arrow is parented to the car with an identity local transform, so its forward vector
    /// follows the car until SetArrowDir turns it.
    /// </summary>
    void LoadArrowCallBack(Object obj, ParamData param)
    {
        if (null == obj)
        {
            return;
        }
        _objArrow = Object.Instantiate(obj) as GameObject;
        _objArrow.transform.parent = _parent;
        _objArrow.transform.localPosition = Vector3.zero;
        _objArrow.transform.localRotation = Quaternion.identity;
        _objArrow.transform.localScale = Vector3.one;
        _objArrow.SetActive(false);
    }

    void LoadAreaCallBack(Object obj, ParamData param)
    {
        if (null == obj)
        {
            return;
        }
        _objArea = Object.Instantiate(obj) as GameObject;
        _objArea.transform.parent = _parent;
        _objArea.transform.localPosition = Vector3.zero;
        _objArea.transform.localRotation = Quaternion.identity;
        _objArea.transform.localScale = Vector3.one;
        _objArea.SetActive(false);
    }

    /// <summary>
    /// 显示技能光圈
    /// </summary>
    /// <param name="scale">光圈大小</param>
    public void ShowArea(Vector3 scale)
    {
        if (null == _objArea)
        {
            return;
        }
        _objArea.SetActive(true);
        // The x and z components are doubled, while y is fixed at 1. For example, scale (3,0,4)
        // gives (6,1,8).
        _objArea.transform.localScale = new Vector3(scale.x * 2, 1, scale.z * 2);
    }

    /// <summary>
    /// 获得技能释放方向
    /// </summary>
    /// <returns></returns>
    public Vector3 GetSkillAim()
    {
        if (null == _objArrow)
        {
            // Before the arrow has loaded, the result is Vector3.one rather than a unit direction.
            return Vector3.one;
        }
        return _objArrow.transform.forward;
    }

    /// <summary>
    /// 隐藏的技能释放指示
    /// </summary>
    public void Hide()
    {
        if (_objArea != null && _objArea.activeInHierarchy)
        {
            // The area is reset to unit scale as it hides.
            _objArea.transform.localScale = new Vector3(1, 1, 1);
            _objArea.SetActive(false);
        }

        if (_objArrow != null && _objArrow.activeInHierarchy)
        {
            _objArrow.SetActive(false);
        }
        OnCancelEarlywarning();
    }

    /// <summary>
    /// 显示箭头 (根据技能AIM类型来判断)
    /// </summary>
    public void ShowArrow(int AIM)
    {
        if (AIM == 1 || AIM == 2 || AIM == 5)
        {
            if (_objArrow != null && !_objArrow.activeInHierarchy)
            {
                _objArrow.SetActive(true);
            }
        }
    }

    /// <summary>
    /// In first person, the arrow's local yaw moves toward the given angle. Otherwise, its world
    /// yaw moves toward the angle plus the car camera's yaw. The slerp factor deltaTime*10 covers
    /// about one sixth of the remaining turn per frame at 60 fps.
    /// </summary>
    public void SetArrowDir(float vaule)
    {
        if (null == _objArrow)
        {
            return;
        }
        if (CoreGame.Instance.ClientPlayerInstance.bFistPerson)
        {
            _objArrow.transform.localRotation = Quaternion.Slerp(_objArrow.transform.localRotation, Quaternion.Euler(0.0f, vaule, 0.0f), Time.deltaTime * 10.0f);
        }
        else
        {
            _objArrow.transform.rotation = Quaternion.Slerp(_objArrow.transform.rotation, Quaternion.Euler(0.0f, vaule + CoreGame.Instance.GameLogicInstance.CarCameraMove.eulerAngles.y, 0.0f), Time.deltaTime * 10.0f);
        }
    }
    /// <summary>
    /// Reads the distance and damage range of the owner's current aim skill. The ring's scale is
    /// set only when the ring is switched on, as twice the damage range on all axes (5 gives 10).
    /// </summary>
    public void ShowEarlyWarning()
    {
        if(CoreGame.Instance.GameLogicInstance.CarOwner==null)
        {
             return;
        }
      
        SkillConfig skillConfig = SingletonTable<SkillConfigManager>.Instance.GetItem(CoreGame.Instance.GameLogicInstance.CarOwner._CurAimSkillID);
        m_EWSkillAttackRange = skillConfig.distance;
        int damagerange = skillConfig.damagerange;
        bearlywarning = true;
        if(earlywarning!=null)
        {
            if (!earlywarning.activeInHierarchy)
            {
                earlywarning.SetActive(true);
                earlywarning.transform.localScale = Vector3.one * damagerange * 2f;
            }
        }
    }
    private void OnCancelEarlywarning()
    {
        bearlywarning = false;
        if(earlywarning!=null)
        {
            if (earlywarning.activeInHierarchy)
            {
                earlywarning.SetActive(false);
            }
        }
        
    }

    /// <summary>
    /// Runs only while the ring is requested and active. It places the ring at the car position
    /// plus the aim direction times the skill distance.
    /// </summary>
    public void UpdateEarlywarning()
    {
        if (!bearlywarning)
        {
            return;
        }
        if(earlywarning == null)
        {
            return;
        }
        if (earlywarning.activeInHierarchy == false)
        {
            return;
        }
        earlywarning.transform.position = _parent.position + (CoreGame.Instance.GameLogicInstance.GetSkillAimDir().forward * m_EWSkillAttackRange);
    }
}
