/*
 * Creates one bubble per player on request and finds it again by player id to end it. OnEnter
 * looks up the car, and CreateBubble loads effect 408's asset asynchronously, passing the player
 * id and the car's x and z. LoadCallBack instantiates the asset, attaches BubbleEntiy, registers
 * it and starts the flutter. ReceiveDeleteBubble ends the first bubble that matches the id and
 * drops it from the list, while the entity destroys itself after its effect.
 */
using System.Collections.Generic;
using UnityEngine;

public class BubbleLogic
{
    /// <summary>
    /// Name of the last loaded bubble asset, used by Destroy to release its bundle.
    /// </summary>
    private string _ResourceName;
    //bubble集合
    List<BubbleEntiy> bubbleentiyLst = new List<BubbleEntiy>();

    public void OnEnter(int playerId) {
        CarEventLogic m_car = CoreGame.Instance.GameLogicInstance.GetCar(playerId);
        if (m_car != null) {
            CreateBubble(m_car.CarData.entity, playerId);
        }
    }

    void CreateBubble(GameObject obj, int playerId) {
        EffectData effectdata = SingletonTable<EffectDataManager>.Instance.GetItem(408);
        if (effectdata == null) return;
        _ResourceName = effectdata.ResourceName;
        AssetInfoMgr.Instance.LoadAsset(EAssetType.EAssetType_Item, effectdata.ResourceName, LoadCallBack,
            new ParamData(playerId, new Vector3(obj.transform.position.x,1f, obj.transform.position.z) ));
    }

    void LoadCallBack(UnityEngine.Object asset, ParamData param) {
        var obj = Object.Instantiate(asset) as GameObject;
        var _Script = obj.AddComponent<BubbleEntiy>();
        // Takes the car's x and z from the load request, but the y of 1 passed there is replaced
        // by 0; BubbleEntiy then eases the height upward.
        obj.transform.position = new Vector3(param.v.x, 0f, param.v.z);
        _Script.playerId = param.iParam;
        bubbleentiyLst.Add(_Script);
        _Script.OnBeginFlutter(param.iParam);
    }
    
    public void Destroy() {
        AssetInfoMgr.Instance.DeleteAssetBundle(_ResourceName, true);
    }

    public void ReceiveDeleteBubble(int playerId) {
        BubbleEntiy entiy = GetEntiy(playerId);
        if (entiy != null) {
            entiy.OnEndFlutter();
            bubbleentiyLst.Remove(entiy);
        }
    }

    /// <summary>
    /// Linear search that returns the first bubble with this id, or null when none is listed.
    /// </summary>
    BubbleEntiy GetEntiy(int playerId) {
        if (bubbleentiyLst.Count == 0) {
            return null;
        }

        for (int i = 0; i < bubbleentiyLst.Count; i++) {
            if (bubbleentiyLst[i].playerId == playerId)
                return bubbleentiyLst[i];
        }
        return null;
    }
}
