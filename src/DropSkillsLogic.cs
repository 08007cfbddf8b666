/*
 * Spawns and pools dropped skill boxes together with their UI labels. OnEnter finds the car that
 * dropped the box and passes msg.skill2 to CreateAndUpdate. That method reuses an inactive
 * DropSkillEntity if one exists, or else loads effect 339 asynchronously and builds a new box in
 * LoadCallBack. Either path calls Init to fly the box from the car to (posX, 1, posZ) and attaches
 * a label named after the skill config. SetDeleteDropSkill deactivates the box and hides its label
 * by id, which returns both to their pools. ClearData releases the bundle and forgets both lists.
 */
using System.Collections.Generic;
using UnityEngine;
using ZalviTix;

public class DropSkillsLogic {

    SkillConfig skillconfig;
    List<UIdropskillItem> dropskillItems;
    private string _ResourceName = string.Empty;
    private string dropskillItemName = "uidropskillitem";
    /// <summary>
    /// UI prefab cached after the first load, so later labels only instantiate it.
    /// </summary>
    Object objRes;

    /// <summary>
    /// Pool of boxes: an inactive entry counts as free, and entries are matched by Id for removal.
    /// </summary>
    public List<DropSkillEntity> itemlsts = new List<DropSkillEntity>();


    public void OnEnter(s2c_drop_skills msg) {
        CarEventLogic m_car = CoreGame.Instance.GameLogicInstance.GetCar(msg.userid);
        if (m_car != null && m_car.CarData != null && m_car.CarData.entity != null) {
            CreateSkillEntity(msg, m_car.CarData.entity);
        }
    }

     void CreateSkillEntity(s2c_drop_skills msg, GameObject Car) {
        stDropSkill skill_data = msg.skill2;

        CreateAndUpdate(skill_data, Car);
    }

    void CreateAndUpdate(stDropSkill skill, GameObject Car) {
        // Freeness is judged by activeInHierarchy, and nothing is added to the pool until a load
        // returns, so two drops in quick succession each start their own load.
        if (GetFreeEntity() == null) {
            EffectData effectdata = SingletonTable<EffectDataManager>.Instance.GetItem(339);
            if (effectdata == null)
                return;
            _ResourceName = effectdata.ResourceName;
            AssetInfoMgr.Instance.LoadAsset(EAssetType.EAssetType_Effect, effectdata.ResourceName, LoadCallBack,
                new ParamData(skill.id, skill.skill, Car.transform.position, new Vector3(skill.posX, 1f, skill.posZ)));
        } else {
            DropSkillEntity entitySkill = GetFreeEntity();
            entitySkill.gameObject.name = "DropSkill_" + skill.id;
            entitySkill.gameObject.transform.position = Car.transform.position;
            entitySkill.gameObject.SetActive(true);
            // Restarts the flight from the car's position, so a reused box begins a fresh arc with
            // its new id.
            entitySkill.Init(skill.id, Car.transform.position, new Vector3(skill.posX, 1f, skill.posZ));

            SkillConfig skillconfig = SingletonTable<SkillConfigManager>.Instance.GetItem(skill.skill);
            if (skillconfig != null)
                CreatUIDropskillItem(entitySkill.transform, skillconfig.name, skill.id);
        }

    }

    void LoadCallBack(UnityEngine.Object asset, ParamData param) {
        var obj = Object.Instantiate(asset) as GameObject;
        obj.name = "DropSkill_" + param.iParam;
        // The object first appears at the car's x and z with y 1; Init then starts its flight from
        // the full car position in param.v toward param.v2.
        obj.transform.position = new Vector3(param.v.x, 1f, param.v.z);
        var _rigibody = obj.AddComponent<Rigidbody>();
        var _Adsorbent = obj.AddComponent<Adsorbent>();
        // FreezeAll keeps physics from moving the box, so its position comes only from
        // DropSkillEntity.Update.
        _rigibody.constraints = RigidbodyConstraints.FreezeAll;
        var _Script = obj.AddComponent<DropSkillEntity>();
        // iParam serves as the box id here, and iParam2 serves as the skill config key below.
        _Script.Init(param.iParam, param.v, param.v2);
        itemlsts.Add(_Script);

        SkillConfig skillconfig = SingletonTable<SkillConfigManager>.Instance.GetItem(param.iParam2);

        if (skillconfig != null)
            CreatUIDropskillItem(obj.transform, skillconfig.name, param.iParam);
    }

    public void SetDeleteDropSkill(int id) {
        DropSkillEntity entity = GetEntity(id);
        // A missing box or label is skipped without error; the deactivated box becomes available
        // to GetFreeEntity again.
        if (entity != null)
            entity.gameObject.SetActive(false);


        UIdropskillItem item = GetUiItem(id);
        if (item != null) {
            item.SetHide();
        }
    }

    public void ClearData() {
        AssetInfoMgr.Instance.DeleteAssetBundle(_ResourceName, true);
        // Clearing only drops the references; the pooled objects themselves are not destroyed by
        // this method.
        if (itemlsts != null) {
            itemlsts.Clear();
        }
        if (dropskillItems != null) {
            dropskillItems.Clear();
            dropskillItems = null;
        }
    }

    public void CreatUIDropskillItem(Transform _Transform, string Name, int id) {
        // A hidden label is reused first; a new one is parented under the centre container with
        // identity rotation and unit scale.
        UIdropskillItem uiItem = GetFreeUiItem();
        GameObject item = null;
        if (uiItem != null) {
            item = uiItem.gameObject;
            uiItem.SetShow();
        } else {
            if (objRes == null) {
                objRes = ResourceManager.LoadResource(ResourceManager.ResourceType.ResourceType_UI, dropskillItemName) as GameObject;
            }
            item = Object.Instantiate(objRes) as GameObject;
            item.transform.parent = UISceneViewBase.Insance.Container_Center;
            item.transform.localRotation = Quaternion.identity;
            item.transform.localScale = Vector3.one;
            item.transform.position = Vector3.one;
        }

        item.name = id.ToString();

        if (dropskillItems == null)
            dropskillItems = new List<UIdropskillItem>();

        var propList = item.GetComponent<UIdropskillItem>();
        propList.SetInit(id, Name, _Transform);
        // A reused label is appended again, so the list can hold the same object more than once;
        // lookups by Id still return that one object.
        dropskillItems.Add(propList);
    }


    //free
    public DropSkillEntity GetFreeEntity() {
        if (itemlsts == null || itemlsts.Count == 0)
            return null;
        for (int i = 0; i < itemlsts.Count; i++) {
            // Returns the first inactive box, so reuse follows creation order.
            if (!itemlsts[i].gameObject.activeInHierarchy)
                return itemlsts[i];
        }
        return null;
    }

    public UIdropskillItem GetFreeUiItem() {
        if (dropskillItems == null)
            return null;

        for (int i = 0; i < dropskillItems.Count; i++) {
            if (!dropskillItems[i].gameObject.activeInHierarchy) {
                return dropskillItems[i];
            }
        }
        return null;
    }


    public UIdropskillItem GetUiItem(int Id) {
        if (dropskillItems == null)
            return null;

        for (int i = 0; i < dropskillItems.Count; i++) {
            if (dropskillItems[i].Id == Id) {
                return dropskillItems[i];
            }
        }
        return null;
    }

    //find
    public DropSkillEntity GetEntity(int id) {
        if (itemlsts.Count == 0)
            return null;

        for (int i = 0; i < itemlsts.Count; i++) {
            if (itemlsts[i].Id == id) {
                return itemlsts[i];
            }
        }
        return null;
    }
}
