/*
 * Spawns rolling balls in two ways and reuses their objects. OnEnter(msg) lines up msg.count balls
 * along z around the message point, 30 units apart, each rolling along +x. These row balls are
 * kept by index in GrounderBallObjs, loaded from effect 414 when a slot is empty and reactivated
 * otherwise. OnEnter(playerId) places one ball per player 5 units in front of the aim transform or
 * the car, keyed in _itemDics and loaded on first use. Both paths wrap the loaded model in an
 * empty parent with a SphereCollider of radius 4 and pass it to GrounderBallEntity.Init.
 */
using UnityEngine;
using System.Collections.Generic;

public class GrounderBall {

    private float SpaceBetween = 30f;
    private Vector3[] BirthPoints;
    private Vector3[] movedirs;
    private GameObject[] GrounderBallObjs;
    public Dictionary<int, GrounderBallEntity> _itemDics = new Dictionary<int, GrounderBallEntity>();
    private string _ResourceName;

    public void OnEnter(ZalviTix.s2c_syn_roll_ball msg) {
        int count = msg.count;
        int half = count / 2;

        // Arrays are sized from this message; the object array keeps existing balls and grows
        // when a later count is larger.
        Init(count);

        EffectData effectdata = SingletonTable<EffectDataManager>.Instance.GetItem(414);

        if (effectdata == null) return;

        _ResourceName = effectdata.ResourceName;

        // For example, count 5 with half 2 gives z offsets of -60, -30, 0, +30 and +60. Count 4
        // also has half 2 and gives -60, -30, 0 and +30, so even counts put one more ball on the
        // negative side.
        for (int i = 0; i < BirthPoints.Length; i++) {
            if (i < half) {
                BirthPoints[i] = new Vector3(msg.items.x, 1.6f, (msg.items.z - (half - i) * SpaceBetween));
            }
            else if (i > half)  {
                BirthPoints[i] = new Vector3(msg.items.x, 1.6f, (msg.items.z + (i - half) * SpaceBetween));
            }
            else {
                BirthPoints[i] = new Vector3(msg.items.x,1.6f, msg.items.z);
            }
            movedirs[i] = Vector3.right;

            GameObject _GrounderBallObj = GrounderBallObjs[i];

            // A slot stays null until its load returns, so a second message arriving before that
            // starts another load for the same index.
            if (_GrounderBallObj == null) {
                AssetInfoMgr.Instance.LoadAsset(EAssetType.EAssetType_Effect, effectdata.ResourceName, LoadCallBack,
            new ParamData(i, BirthPoints[i]));
            } else {
                _GrounderBallObj.SetActive(true);
                UpdateData(_GrounderBallObj, BirthPoints[i], i);
            }
        }
    }
    
    void LoadCallBack(UnityEngine.Object asset, ParamData param) {

        GameObject obj = new GameObject("GrounderBall_parent");
        GameObject ball = Object.Instantiate(asset) as GameObject;

        SphereCollider sphere = obj.AddComponent<SphereCollider>();
        sphere.radius = 4f;
        ball.name = "GrounderBall_" +param.iParam;
        ball.transform.parent = obj.transform;
        ball.transform.localPosition = Vector3.zero;

        // Has to run after the model is parented, because GrounderBallEntity.Init takes child 0 as
        // the spinning model.
        UpdateData(obj, param.v, param.iParam);
        GrounderBallObjs[param.iParam] = obj;
    }

    void UpdateData(GameObject obj,Vector3 pos,int index) {
        obj.transform.position = pos;
        GrounderBallEntity _Script = obj.GetComponent<GrounderBallEntity>();
        if (_Script == null) {
            _Script = obj.AddComponent<GrounderBallEntity>();
        }
        // Row balls always roll along +x and spin about world forward; this Init overload does not
        // set the entity's playerId.
        _Script.Init(movedirs[index],Vector3.forward);
    }
    
    void Init(int count) {

        movedirs = new Vector3[count];
        BirthPoints = new Vector3[count];

        // Array.Resize on a null reference creates a fresh array, so both the first message and
        // one arriving after ClearData work.
        if (GrounderBallObjs == null || GrounderBallObjs.Length < count)
            System.Array.Resize(ref GrounderBallObjs, count);
    }
    #region other effect
    public void OnEnter(int playerId) {
        CarEventLogic m_car = CoreGame.Instance.GameLogicInstance.GetCar(playerId);
        if (m_car != null) {
            // Only the local player's own car, when CarOwner is set, throws along the skill aim
            // transform; every other car throws from its entity transform.
            if (CoreGame.Instance.ClientPlayerInstance.playerID == m_car.CarData.playerid && CoreGame.Instance.GameLogicInstance.CarOwner != null) {
                CreateAndUpdate(playerId, CoreGame.Instance.GameLogicInstance.GetSkillAimDir());
            } else {
                CreateAndUpdate(playerId, m_car.CarData.entity.transform);
            }

        }
    }

    void CreateAndUpdate(int playerId, Transform obj) {
        // Keyed by player, so each player has at most one ball object, which is reactivated on
        // later throws.
        if (_itemDics.ContainsKey(playerId)) {
            _itemDics[playerId].gameObject.SetActive(true);
            UpdateData(playerId, _itemDics[playerId].gameObject, obj.transform.position, obj.transform.forward, obj.transform.right);
        } else {
            EffectData effectdata = SingletonTable<EffectDataManager>.Instance.GetItem(414);

            if (effectdata == null) return;
            
            _ResourceName = effectdata.ResourceName;
            AssetInfoMgr.Instance.LoadAsset(EAssetType.EAssetType_Effect, effectdata.ResourceName, LoadCallBack2,
                new ParamData(playerId, obj.transform.position,obj.transform.forward,obj.transform.right));
        }
    }

    void LoadCallBack2(UnityEngine.Object asset, ParamData param) {

        GameObject bigobj = new GameObject("GrounderBall_parent");
        GameObject smallobj = Object.Instantiate(asset) as GameObject;

        SphereCollider sphere = bigobj.AddComponent<SphereCollider>();
        sphere.radius = 4f;
        smallobj.name = "GrounderBall_" + param.iParam;
        smallobj.transform.parent = bigobj.transform;
        smallobj.transform.localPosition = Vector3.zero;

        GrounderBallEntity _Script = bigobj.AddComponent<GrounderBallEntity>();
        // Registered only when the load returns; CreateAndUpdate checks this dictionary to choose
        // between reuse and a new load.
        _itemDics.Add(param.iParam, _Script);

        UpdateData(param.iParam, bigobj, param.v, param.v2, param.v3);

    }

    void UpdateData(int playerId,GameObject obj, Vector3 pos,Vector3 forward, Vector3 right) {
        // Places the ball 5 units ahead at a fixed height of 2.5, e.g. a car at (10, y, 0) facing
        // +z gives (10, 2.5, 5).
        obj.transform.position = new Vector3(pos.x + forward.x * 5f, 2.5f, pos.z + forward.z * 5f);
        GrounderBallEntity _Script = obj.GetComponent<GrounderBallEntity>();
        if (_Script == null) {
            _Script = obj.AddComponent<GrounderBallEntity>();
        }
        // Rolls along forward and spins the model about the car's right axis.
        _Script.Init(playerId, forward, right);
    }

    /// <summary>
    /// Returns the point of the first hit tagged Wall, in array order, or Vector3.zero when no hit
    /// has that tag.
    /// </summary>
    Vector3 GetGrounderEndPoint(RaycastHit[] hits) {
        for (int i = 0; i < hits.Length; i++) {
            if (hits[i].collider.gameObject.tag == "Wall")
                return hits[i].point;
        }
        return Vector3.zero;
    }

    public void ClearData() {
        // Drops both lookups, so the next calls load fresh objects; the objects already in the
        // scene are not destroyed here.
        _itemDics.Clear();
        GrounderBallObjs = null;
        AssetInfoMgr.Instance.DeleteAssetBundle(_ResourceName, true);
    }
    #endregion
}
