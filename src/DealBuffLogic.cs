using UnityEngine;

/// <summary>
/// Applies buff effects to one car. DealShow switches control restrictions on or off through the
/// car's operation managers and shows or removes the buff's visual effect. DealValue and
/// OnChangeSpeed store a speed modifier that Getbuffvelvalue reads back. Effects load
/// asynchronously and are attached to the car entity captured in the constructor; PlayState
/// destroys the tracked effect before requesting the next one.
/// </summary>
public class DealBuffLogic {

    public GameObject EffectObj;
    public GameObject CarEntity;
    CarEventLogic m_CarEventLogic;
    private int Addbuffvelvalue = 0;     // 最后所加速度加成值  万分比  1000   10%
    public DealBuffLogic(CarEventLogic _CarEventLogic)
    {
        m_CarEventLogic = _CarEventLogic;
        CarEntity = _CarEventLogic.CarData.entity;
    }
    private void PlayEffect(int buffid)
    {
        int effectid = SingletonTable<BuffDataManager>.Instance.GetItem(buffid).effectid;
        string _effectName = SingletonTable<EffectDataManager>.Instance.GetItem(effectid).ResourceName;
        
        // The load is asynchronous. EffectObj is set only in LoadCallBack, so a DeleteEffect call
        // before the load finishes finds nothing to destroy.
        AssetInfoMgr.Instance.LoadAsset(EAssetType.EAssetType_Effect, _effectName, this.LoadCallBack, new ParamData(this.CarEntity));
    } 

    private void LoadCallBack(UnityEngine.Object asset, ParamData param)
    {
        GameObject te = MonoBehaviour.Instantiate(asset) as GameObject;
        // Parents the new instance under the car passed in ParamData, then zeroes its local offset
        // and rotation and resets its scale to one, so it sits exactly on the car.
        te.transform.parent = param.Obj.transform;
        te.transform.localPosition = Vector3.zero;
        te.transform.localEulerAngles = Vector3.zero;
        te.transform.localScale = Vector3.one;

        EffectObj = te;
    }

    private void DeleteEffect()
    {
        if (EffectObj != null)
        {
            GameObject.Destroy(EffectObj);
            EffectObj = null;
        }
    }

    private void PlayState(int buffid)
    {
        DeleteEffect();
        PlayEffect(buffid);
    }

    private void DeleteState(int buffid)
    {
        DeleteEffect();
    }

    private void OnBuffEffectShow(int buffid, bool bshow)
    {
        if (bshow)
        {
            PlayState(buffid);
        }
        else
        {
            DeleteState(buffid);
        }
    }

    public void DealShow(int buffid, bool b)
    {
        BuffData _BuffData = SingletonTable<BuffDataManager>.Instance.GetItem(buffid);
        if (_BuffData == null)
        {
            return;
        }
        // Switches on the buff type found in the table row, not on the id. An id missing from the
        // table returns early, with no effect shown.
        switch ((BUFFTYPE)_BuffData.buff)
        {
            case BUFFTYPE.BUFFTYPE_DIZZINESS:
                // SetCanOperation inverts its argument, so an active dizziness or immobilise buff
                // turns operation off, and removing the buff turns it back on.
                SetCanOperation(b);
                break;
            case BUFFTYPE.BUFFTYPE_CHAOS:
                {
                    // An active chaos buff sends -1 to the operation manager, and clearing it
                    // sends 1.
                    int _Opposite = b ? -1 : 1;
                    SetOppositeOperation((short)_Opposite);
                }
                break;
            case BUFFTYPE.BUFFTYPE_IMMOBILIZED:
                SetCanOperation(b);
                break;
            case BUFFTYPE.BUFFTYPE_ROTATESKILL:
                OnPlayRotateSkill(b);
                break;
            default:
                break;
        }

        OnBuffEffectShow(buffid, b);
    }

    public void DealValue(int buffid, int value)
    {
        // Unlike DealShow, this casts the buff id itself to BUFFTYPE instead of looking up the
        // table row. Both speed cases simply store the value.
        switch ((BUFFTYPE)buffid)
        {
            case BUFFTYPE.BUFFTYPE_ADDSPEED:
                DealV(value);
                break;
            case BUFFTYPE.BUFFTYPE_MINUSSPEED:
                DealV(value);
                break;
            default:
                break;
        }

    }

    public void OnChangeSpeed(int mulValue)
    {
        DealV(mulValue);
    }

    public void DealV(int value)
    {
        Addbuffvelvalue = value;
    }

    public float Getbuffvelvalue()
    {
        // Scales the stored integer by 0.01; for example, 1000 gives 10.0, and -500 gives -5.0.
        return Addbuffvelvalue * 0.01f;
    }

    public void SetCanOperation(bool canOperation)
    {
        // 处理逻辑
        m_CarEventLogic.m_CarBehaviour.m_CarOperationMgr.SetCanOperation(!canOperation);
    }

    public void SetOppositeOperation(short _Opposite)
    {
        // 处理逻辑
        m_CarEventLogic.m_CarBehaviour.m_CarOperationMgr.SetOppositeOperation(_Opposite);
    }

    private void OnPlayRotateSkill(bool bplay)
    {
        m_CarEventLogic.m_CarSkillOperationMgr.OnPlayRotateSkill(bplay);
    }
}
