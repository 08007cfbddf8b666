/*
 * Creates, reuses and tracks the rolling balls. OnEnter(playerId) launches a ball for a car. If a
 * ball is already keyed to that id, it is reactivated and relaunched at once. Otherwise effect 415
 * is loaded, and the callback builds the ball with a Rigidbody and a SepaTakrawEntity, launches
 * it, and records it in _items and under its key in _itemDics. Position messages and lookups
 * search _items by ball ID, and ClearData releases the loaded bundle.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using ZalviTix;
/// <summary>
/// 藤条管理系统
/// </summary>
public class SepaTakrawItem
{
    private s2c_syn_cane_ball _msg;
    /// <summary>
    /// _items gains an entry on every load callback, while _itemDics holds one ball per key: the
    /// latest one loaded.
    /// </summary>
    public List<SepaTakrawEntity> _items = new List<SepaTakrawEntity>();
    public Dictionary<int, SepaTakrawEntity> _itemDics = new Dictionary<int, SepaTakrawEntity>();
    private int IDIndex = 0;
    string _ResourceName;

    public void OnEnter(s2c_syn_cane_ball msg)
    {
    }
    void Create(cane_ball[] items)
    {
        EffectData itemEffectData = SingletonTable<EffectDataManager>.Instance.GetItem(415);
        if (itemEffectData == null)
        {
            return;
        }
        for (int i = 0; i < items.Length; i++)
        {
            CreateAndUpdate(items[i].ballid, items[i]);
        }
    }

    public void OnEnter(int playerId)
    {
        CarEventLogic logic = CoreGame.Instance.GameLogicInstance.GetCar(playerId);
        if (logic != null)
        {
            // For this client's own car with CarOwner set, the launch uses the result of
            // GetSkillAimDir. Other cars launch from their entity's transform.
            if (CoreGame.Instance.ClientPlayerInstance.playerID == logic.CarData.playerid && CoreGame.Instance.GameLogicInstance.CarOwner != null)
            {
                CreateAndUpdate(playerId, CoreGame.Instance.GameLogicInstance.GetSkillAimDir());
            }
            else
            {
                CreateAndUpdate(playerId, logic.CarData.entity.transform);
            }
        }
    }
    void CreateAndUpdate(int Id, cane_ball item)
    {
        if (_itemDics.ContainsKey(Id))
        {
            _itemDics[Id].gameObject.SetActive(true);
            _itemDics[Id].transform.position = new Vector3(item.item.x, 1, item.item.z);
        }
        else
        {
            EffectData itemEffectData = SingletonTable<EffectDataManager>.Instance.GetItem(415);
            if (itemEffectData == null)
            {
                return;
            }
            _ResourceName = itemEffectData.ResourceName;
            AssetInfoMgr.Instance.LoadAsset(EAssetType.EAssetType_Effect, itemEffectData.ResourceName,
               LoadCallBack, new ParamData(item.ballid, new Vector3(item.item.x, 1, item.item.z)));

        }
    }
    void CreateAndUpdate(int playerId, Transform obj)
    {
        if (_itemDics.ContainsKey(playerId))
        {
            _itemDics[playerId].gameObject.SetActive(true);
            // The ball is placed 2 units ahead of the car along its forward direction, at y = 1.
            // For example, a car at (10, 0, 5) facing (0, 0, 1) puts the ball at (10, 1, 7).
            _itemDics[playerId].transform.position = new Vector3(obj.transform.position.x + obj.transform.forward.x * 2, 1, obj.transform.position.z + obj.transform.forward.z * 2);
            // Each reuse drives the SepaTakrawEntity already on the object.
            SepaTakrawEntity e = _itemDics[playerId];
            e.SetData(playerId, this, obj.transform.forward);
        }
        else
        {
            EffectData itemEffectData = SingletonTable<EffectDataManager>.Instance.GetItem(415);
            if (itemEffectData == null)
            {
                return;
            }
            _ResourceName = itemEffectData.ResourceName;
            // The load is asynchronous, so the ball appears only when LoadCallBack runs. A second
            // OnEnter before then starts another load.
            AssetInfoMgr.Instance.LoadAsset(EAssetType.EAssetType_Effect, itemEffectData.ResourceName,
               LoadCallBack, new ParamData(playerId, 0, obj.transform.position, obj.transform.forward));

        }
    }

    void LoadCallBack(UnityEngine.Object asset, ParamData param)
    {
        GameObject goItem = UnityEngine.Object.Instantiate(asset) as GameObject;
        // IDIndex only numbers the object names so that each instance gets a distinct name.
        IDIndex++;
        goItem.name = "SepaTakraw_" + IDIndex;
        // Placement adds param.v and param.v2 in x and z and fixes y at 1.
        goItem.transform.position = new Vector3(param.v.x + param.v2.x , 1, param.v.z + param.v2.z);
        SepaTakrawEntity entity = goItem.AddComponent<SepaTakrawEntity>();
        Rigidbody rigibody = goItem.AddComponent<Rigidbody>();
        // Freezing Y stops physics from moving the ball vertically; the scripts still set its
        // height directly.
        rigibody.constraints = RigidbodyConstraints.FreezePositionY;
        entity.SetData(param.iParam, this, param.v2);
        _items.Add(entity);
        // A later load for the same key replaces the dictionary entry, while the older ball stays
        // in _items.
        if (_itemDics.ContainsKey(param.iParam))
        {
            _itemDics[param.iParam] = entity;
        }
        else
        {
            _itemDics.Add(param.iParam, entity);
        }
    }
    public void UpdatePosition(s2c_syn_boom_ball_pos msg)
    {
        for (int j = 0; j < _items.Count; j++)
        {
            // Every ball with the matching ID receives the data, not only the first one.
            if (_items[j].ID == msg.id)
            {
                _items[j].OnReceivePosData(msg.userid,msg.x,msg.z);
            }
        }
    }
    public void OnDeleteSepaTakraw(syn_delete_caneball msg)
    {
        int ballId = msg.ballid;

        SepaTakrawEntity entity = GetEntity(ballId);
        if (entity != null)
        {
        }
    }
    public SepaTakrawEntity GetEntity(int ballId)
    {
        for (int i = 0; i < _items.Count; i++)
        {
            if (_items[i].ID == ballId)
            {
                // Returns the first match in load order, or null if none matches.
                return _items[i];
            }
        }
        return null;
    }

    public void ClearData()
    {
        AssetInfoMgr.Instance.DeleteAssetBundle(_ResourceName, true);
        _items.Clear();
    }
}
