/*
 * Shows one car for display only. InitData loads its 3D model with an optional rider, fills the
 * name, stat and skill labels, and plays a chain of entry tweens. The car tween runs first. When
 * it ends, the purchase effect turns on and the left, right and top panels move in, and the bottom
 * panel starts once the top one finishes. Dragging the drag area spins the model about its
 * vertical axis.
 */
using UnityEngine;
public class UICarShowView : UIWindowViewBase 
{
    /// <summary>
    /// 3D模型
    /// </summary>
    [SerializeField]
    private GameObject CarModelRoot;
    [SerializeField]
    private GameObject DragCarModel;
    
    [SerializeField]
    private UILabel lblpowervalue;
    [SerializeField]
    private UILabel lblbloodvalue;
    [SerializeField]
    private UILabel lblEnergyvalue;
    [SerializeField]
    private UILabel lblvelocityvalue;

    [SerializeField]
    private UILabel lblSkillName1;
    [SerializeField]
    private UILabel lblSkillDesc1;
    [SerializeField]
    private UISprite SkillIcon1;
    [SerializeField]
    private UILabel lblSkillName2;
    [SerializeField]
    private UILabel lblSkillDesc2;
    [SerializeField]
    private UISprite SkillIcon2;
    
    [SerializeField]
    private UILabel lblName;
    /// <summary>
    /// Public but hidden in the Inspector; set when the car asset finishes loading and used as the
    /// rider's parent.
    /// </summary>
    [HideInInspector]
    public GameObject _CarObj;

    [SerializeField]
    private TweenPosition TweenPositionLeft;
    [SerializeField]
    private TweenPosition TweenPositionRight;
    [SerializeField]
    private TweenPosition TweenPositionTop;
    [SerializeField]
    private TweenPosition TweenPositionBottom;
    [SerializeField]
    private TweenPosition TweenPositionCar;

    [SerializeField]
    private GameObject effect_ui_chelianggoumai;
    protected override void OnOpen()
    {
        
        UIEventListener.Get(DragCarModel).onDrag = OnDragCarModel;
    }

    protected override void OnGetBtnClick(GameObject go)
    {

    }

    public void InitData(int carid)
    {
        OnCatItem(carid);
    }

    /// <summary>
    /// 加载物体
    /// </summary>
    private void OnCatItem(int carid)
    {
        var BumperCarAttribute = SingletonTable<BumperCarAttributeManager>.Instance.GetItem(carid);
        if (BumperCarAttribute == null)
        {
            return;
        }

        // The car's role value rides in ParamData and becomes the fitting id that Setequipment
        // uses to choose a rider.
        AssetInfoMgr.Instance.LoadAsset(EAssetType.EAssetType_Car, BumperCarAttribute.resource_name, LoadCarAssetCallBack, new ParamData(BumperCarAttribute.role));
        lblName.text = string.Format("{0}", BumperCarAttribute.name);

        //机甲数据对比        
        lblpowervalue.text = string.Format(":  {0}", BumperCarAttribute.playerbaseHurt);
        lblbloodvalue.text = string.Format(":  {0}", BumperCarAttribute.baseHP);
        lblEnergyvalue.text = string.Format(":  {0}", BumperCarAttribute.baseMP);
        lblvelocityvalue.text = string.Format(":  {0}", (int)BumperCarAttribute.baseVel);

        // With fewer than two comma-separated ids, both skill ids stay 0 and are still looked up;
        // a panel whose id has no skill row keeps its contents.
        var skilldata = BumperCarAttribute.skills.Split(',');
        int skill1Level = 0;
        int skill2Level = 0;
        if (skilldata.Length > 1)
        {
            skill1Level = int.Parse(skilldata[0]);
            skill2Level = int.Parse(skilldata[1]);
        }
        UpdateSkillData(skill1Level, skill2Level);

        // The completion handlers are registered before the car tween starts. The car tween's end
        // turns on the effect and starts the left, right and top tweens, and the top tween's end
        // then starts the bottom one.
        EventDelegate.Add(TweenPositionCar.onFinished, () =>
        {
            effect_ui_chelianggoumai.SetActive(true);
            EventDelegate.Add(TweenPositionTop.onFinished, () =>
            {
                TweenPositionBottom.PlayForward();
            });

            TweenPositionLeft.PlayForward();
            TweenPositionRight.PlayForward();
            TweenPositionTop.PlayForward();
        });

        TweenPositionCar.PlayForward();
    }

    private void UpdateSkillData(int skillId1,int skillId2)
    {
        var skillattr = SingletonTable<SkillConfigManager>.Instance.GetItem(skillId1);
        if (skillattr != null)
        {
            lblSkillName1.text = string.Format("{0}", skillattr.name);
            lblSkillDesc1.text = string.Format("{0}", skillattr.dscr);
            SkillIcon1.spriteName = skillattr.icon;
        }
        var skillattr2 = SingletonTable<SkillConfigManager>.Instance.GetItem(skillId2);
        if (skillattr2 != null)
        {
            lblSkillName2.text = string.Format("{0}", skillattr2.name);
            lblSkillDesc2.text = string.Format("{0}", skillattr2.dscr);
            SkillIcon2.spriteName = skillattr2.icon;
        }
    }

    /// <summary>
    /// 拖动模型
    /// </summary>
    public void OnDragCarModel(GameObject go, Vector2 delta)
    {
        // Yaw drops by half the horizontal drag delta, so a delta.x of 10 turns the model 5
        // degrees the other way; pitch and roll are preserved.
        float defAngle = delta.x * 0.5f;
        Vector3 angle = new Vector3(CarModelRoot.transform.localEulerAngles.x, CarModelRoot.transform.localEulerAngles.y - defAngle, CarModelRoot.transform.localEulerAngles.z);
        Quaternion q = Quaternion.Euler(angle);
        CarModelRoot.transform.localRotation = q;
    }

    /// <summary>
    /// Instantiates the car under CarModelRoot with a reset local transform, removes a Rigidbody
    /// from the root, moves the active hierarchy to the UI layer, then requests the rider.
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
        if (_CarObj.GetComponent<Rigidbody>() != null)
        {
            Destroy(_CarObj.GetComponent<Rigidbody>());
        }

        Transform[] trans = _CarObj.GetComponentsInChildren<Transform>();
        for (int i = 0; i < trans.Length; i++)
        {
            trans[i].gameObject.layer = LayerMask.NameToLayer("UI");
        }

        Setequipment(param.iParam);
    }

    /// <summary>
    /// Only a fitting row of type 1 starts the rider load.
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
        // The rider hangs under the car's renwu child, which relies on _CarObj having been set by
        // the car load callback first.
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
