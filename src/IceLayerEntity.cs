/*
 * Tracks which cars and which ball stand on an ice area, and drops them into water when the area
 * goes away. On start it registers itself in AreaTripParentCtrl's iceLayerLst. Entering cars are
 * flagged as above the layer, remembered in AreaCars and reported with this iceId; leaving cars
 * are unflagged, forgotten and reported. In OnBeforeDestroy each remembered non-null car and the
 * ball are unflagged and set to drop into water, and the area unregisters itself.
 * OnPlayVanishEffect loads effect 416 under the area and destroys the area three seconds after the
 * load.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// 瞬间全屏冰块冷冻效果
/// </summary>
public class IceLayerEntity: AreaTripParent {

    public int iceId = 0;
    public SepaTakrawEntity m_entity = null;
    private string _ResourceName;

    /// <summary>
    /// Cars currently inside, filled by OnEnterArea and emptied by OnExitArea; each exit removes
    /// one occurrence.
    /// </summary>
    private List<CarBehaviour> AreaCars = new List<CarBehaviour>();


    protected override void OnStart() {
        base.OnStart();
        AreaTripParentCtrl.Insance.iceLayerLst.Add(this);
    }

    protected override void OnUpdate() {
        base.OnUpdate();
    }

    protected override void OnTriggerEnterArea(Collider other) {
        base.OnTriggerEnterArea(other);
        // The ball is found on the collider's own transform, whereas cars are found through their
        // parent's CarEvent.
        SepaTakrawEntity entity = other.transform.GetComponent<SepaTakrawEntity>();
        if (entity != null) {
            // Only the last ball to enter is kept, and this class does not clear it on exit.
            m_entity = entity;
            m_entity.SetbIceArea(this);
            m_entity.SetbAboveLayer(true);
        }
    }

    protected override void OnEnterArea(Collider other) {
        base.OnEnterArea(other);
        // Car colliders sit under the object that holds CarEvent, so a collider without a parent
        // is ignored.
        if (other.transform.parent == null)
            return;

        CarEvent carEvent = other.transform.parent.GetComponent<CarEvent>();

        if (carEvent == null) {
            return;
        }
        if (carEvent.m_CarBehaviour == null) {
            return;
        }
        carEvent.m_CarBehaviour.SetbAboveLayer(true);
        AreaCars.Add(carEvent.m_CarBehaviour);
        // The server is told about every entry, including repeated ones, with this area's iceId.
        ZalviTix.NetRequest.Send_EnterIce(carEvent.m_CarBehaviour.playerId, iceId);
    }

    protected override void OnExitArea(Collider other) {
        base.OnExitArea(other);
        if (other.transform.parent == null)
            return;

        CarEvent carEvent = other.transform.parent.GetComponent<CarEvent>();

        if (carEvent == null) {
            return;
        }
        if (carEvent.m_CarBehaviour == null) {
            return;
        }
        carEvent.m_CarBehaviour.SetbAboveLayer(false);
        AreaCars.Remove(carEvent.m_CarBehaviour);
        ZalviTix.NetRequest.Send_LeaveIce(carEvent.m_CarBehaviour.playerId, iceId);
    }

    protected override void OnBeforeDestroy() {
        base.OnBeforeDestroy();
        if (AreaCars != null) {
            for (int i = 0; i < AreaCars.Count; i++) {
                if (AreaCars[i] != null) {
                    AreaCars[i].SetbAboveLayer(false);
                    // Only logs for the local player; the drop below is applied the same way to
                    // every listed car.
                    if (AreaCars[i].playerId == CoreGame.Instance.ClientPlayerInstance.playerID) {
                        ClientLog.Instance.LogError("IceLayerEntity.....OnBeforeDestroy......Drop water die .........");
                    }
                    AreaCars[i].SetDropWater(true);
                }
            }
        }

        // Unregistered after the cars are handled, so the area stays in the shared list while
        // OnBeforeDestroy runs.
        AreaTripParentCtrl.Insance.iceLayerLst.Remove(this);

        if (m_entity != null) {
            m_entity.SetbAboveLayer(false);
            m_entity.SetDropWater(true);
        }
    }

    /// <summary>
    /// 一闪瞬间shanxian
    /// </summary>
    public void OnPlayVanishEffect() {
        // If 416 has no entry, nothing is loaded and this method does not destroy the area.
        EffectData effectdata = SingletonTable<EffectDataManager>.Instance.GetItem(416);

        if (effectdata == null) return;

        _ResourceName = effectdata.ResourceName;
        AssetInfoMgr.Instance.LoadAsset(EAssetType.EAssetType_Effect, effectdata.ResourceName, LoadCallBack,
             new ParamData() );
    }

    void LoadCallBack(UnityEngine.Object asset, ParamData param) {
        var obj = Object.Instantiate(asset) as GameObject;
        obj.transform.parent = transform;
        obj.transform.localPosition = Vector3.zero;
        // The three-second wait starts when the effect has loaded, not when OnPlayVanishEffect is
        // called.
        StartCoroutine(OnVanishFinish());
    }

    IEnumerator OnVanishFinish() {
        yield return new WaitForSeconds(3f);
        // Releases the vanish effect's bundle before the area object is destroyed.
        AssetInfoMgr.Instance.DeleteAssetBundle(_ResourceName, true);
        Destroy(gameObject);
    }
}
