/*
 * Keeps the time bombs in a dictionary keyed by bomb id and drives each one through its life. The
 * two-argument Create finds a launch point in front of a car and calls the full Create, which
 * either restarts a loaded bomb or registers an empty entry and loads the asset. LoadCallBack then
 * instantiates the bomb, adds a TimeBoomEntity and starts it sliding. OnTimebombAttach sticks a
 * bomb to a car, RecPos moves a free bomb from network positions, and ChangeState explodes and
 * removes it. selfplayerId and owneridId are shared state that TimeBoomBoomEffect reads.
 */
using UnityEngine;
using System.Collections.Generic;

//炸弹逻辑
public class TimeBombLogic
{
    /// <summary>
    /// 自己的usid
    /// </summary>
    public int selfplayerId;
    public int owneridId;

    //特效prefab路径
    private string _boomName = "dingshizhadan";
    private string _boomboomName = "effect_zhadanbaozha";
    private string _boomTimerName = "effect_zhadanjihuo";

    private static TimeBombLogic s_Insance = null;

    public TimeBombLogic()
    {

    }

    /// <summary>
    /// 单例模式 访问点
    /// </summary>
    public static TimeBombLogic Instance
    {
        get
        {
            if (s_Insance == null)
            {
                s_Insance = new TimeBombLogic();
            }

            return s_Insance;
        }
    }

    /// <summary>
    /// An entry whose _boomEntity is null is a bomb whose asset is still loading.
    /// </summary>
    private Dictionary<int, boomData> _items = new Dictionary<int, boomData>();
    public class boomData
    {
        public GameObject _boomEntity;
        public int _timerID;
    }

    /// <summary>
    /// 创建炸弹
    /// </summary>
    public void Create(int playerId, int bombid)
    {
        // This is set on every call, even when no car is found, so it names the last player who
        // used this overload.
        selfplayerId = playerId;
        CarEventLogic car = CoreGame.Instance.GameLogicInstance.GetCar(playerId);
        Transform tran = null;
        Vector3 dir = Vector3.zero;
        if (car != null)
        {
            owneridId = car.CarData.ownerid;
            // For the car whose playerid equals the local client's playerID, while CarOwner is
            // set, the skill aim transform gives the direction. Other cars use their own entity
            // transform.
            if (CoreGame.Instance.ClientPlayerInstance.playerID == car.CarData.playerid && CoreGame.Instance.GameLogicInstance.CarOwner != null)
            {
                tran = CoreGame.Instance.GameLogicInstance.GetSkillAimDir();
                // The launch point is 4 units ahead on the ground plane: position (10, 2, 5)
                // facing (0, 0, 1) gives (10, 0, 9).
                dir = new Vector3(tran.position.x + tran.forward.x * 4, 0, tran.position.z + tran.forward.z * 4);
            }
            else
            {
                tran = car.CarData.entity.transform;
                dir = new Vector3(tran.position.x + tran.forward.x * 4, 0, tran.position.z + tran.forward.z * 4);
            }
            // This overload passes type 0, while the full overload defaults to 1. If the car is
            // not found, nothing is created.
            Create(playerId, bombid, dir, tran.forward, 0);
        }


    }

    public void Create(int playerId, int bombid, Vector3 pos, Vector3 forward, int type = 1)
    {
        // A loaded bomb with a known id is moved and restarted. A bomb that is still loading makes
        // this call a no-op, so a repeated request cannot start a second load.
        if (_items.ContainsKey(bombid))
        {
            if (_items[bombid]._boomEntity == null) return;
            _items[bombid]._boomEntity.transform.position = pos;
            // The TimeBoomEntity component added in LoadCallBack is reused and restarted.
            TimeBoomEntity boomEntity = _items[bombid]._boomEntity.GetComponent<TimeBoomEntity>();
            boomEntity.ID = bombid;
            boomEntity.OnStartMove(playerId, bombid, forward, type);

            EffectMgr.Instance().PlayBattleEffect(_boomTimerName, _items[bombid]._boomEntity.transform, 4, null, null);
            FlutterCharacter.Instance.AddCountDownText(_items[bombid]._boomEntity.transform, 1, 4);
        }
        else
        {
            // The entry is added before the load starts, so LoadCallBack and DeleteItem can tell a
            // pending bomb from an unknown one.
            boomData data = new boomData();
            _items.Add(bombid, data);

            //数值拷贝
            int _bombid = bombid;
            int _playerId = playerId;
            Vector3 _pos = pos;
            Vector3 _forward = forward;

            AssetInfoMgr.Instance.LoadAsset(EAssetType.EAssetType_Effect, _boomName, LoadCallBack, new ParamData(_bombid, _playerId, type, _pos, _forward));
        }
    }

    //加载回调
    public void LoadCallBack(Object asset, ParamData param)
    {
        // The bomb id comes from iParam, the player from iParam2, the type from iParam3, the
        // position from v and the slide direction from v2.
        if (!_items.ContainsKey(param.iParam)) return;
        GameObject go = GameObject.Instantiate(asset) as GameObject;

        BoxCollider box = go.GetComponent<BoxCollider>();
        if (box != null)
        {
            // A trigger collider lets the bomb pass through cars while
            // TimeBoomEntity.OnTriggerStay reports the contact.
            box.isTrigger = true;
        }
        go.transform.position = param.v;
        TimeBoomEntity boomEntity = go.AddComponent<TimeBoomEntity>();
        boomEntity.ID = param.iParam;
        
        // The object is recorded only if the id is still registered. After DeleteItem or Destroy
        // nothing is instantiated.
        if (_items.ContainsKey(param.iParam))
            _items[param.iParam]._boomEntity = go;
        boomEntity.OnStartMove(param.iParam2, param.iParam, param.v2, param.iParam3);

        // The timer effect and the countdown text hang on the bomb's transform, so they follow it
        // once it is parented to a car.
        EffectMgr.Instance().PlayBattleEffect(_boomTimerName, go.transform, 4, null, null);
        FlutterCharacter.Instance.AddCountDownText(go.transform, 1, 4);
    }

    //碰撞到车的回调
    public void OnTimebombAttach(int userId, int bombid)
    {
        // Unknown cars, cars without an entity, unknown bomb ids and bombs that are still loading
        // are all ignored.
        if (CoreGame.Instance.GameLogicInstance == null) return;
        CarEventLogic car = CoreGame.Instance.GameLogicInstance.GetCar(userId);
        if (car != null && car.CarData.entity != null)
        {
            var obj = findObj(bombid);
            if (obj != null && obj._boomEntity != null)
            {
                // The sliding entity's component is reused, so the stick offset is computed
                // from its own finalpoint.
                TimeBoomEntity boomEntity = obj._boomEntity.GetComponent<TimeBoomEntity>();

                // Once the bomb is a child of the car, RecPos ignores further network positions
                // for it.
                boomEntity.OnAttachTarget(car.CarData.entity.transform);
            }
        }
    }

    //状态切换
    public void ChangeState(int id)
    {
        // Any state change removes the bomb. A loaded bomb explodes, and a pending one is just
        // dropped.
        DeleteItem(id);
    }

    //炸弹时间回调
    private void LoadboomTimeCallBack(Object asset, ParamData param)
    {
        // Zero local offset and rotation with unit scale make the effect sit exactly on param.Obj.
        GameObject _boomTimeEntity = GameObject.Instantiate(asset) as GameObject;
        _boomTimeEntity.transform.parent = param.Obj.transform;
        _boomTimeEntity.transform.localPosition = Vector3.zero;
        _boomTimeEntity.transform.localEulerAngles = Vector3.zero;
        _boomTimeEntity.transform.localScale = Vector3.one;
    }

    //炸弹移动
    public void RecPos(int id, float x, float z)
    {
        boomData data = findObj(id);
        if (data == null)
        {
            return;
        }
        GameObject _boomEntity = data._boomEntity;
        if (null == _boomEntity)
        {
            return;
        }

        // A bomb parented to a car moves with it through the hierarchy, so synced positions apply
        // only while it is free. Height is fixed at 0.1, because only x and z arrive.
        if (_boomEntity.transform.parent != null)
        {
            return;
        }

        _boomEntity.transform.position = new Vector3(x, 0.1f, z);
    }

    private boomData findObj(int id)
    {
        if (_items.ContainsKey(id))
        {
            return _items[id];
        }
        return null;
    }

    public void Destroy()
    {
        // After this, any LoadCallBack that arrives finds no entry and returns.
        AssetInfoMgr.Instance.DeleteAssetBundle(_boomName, true);
        _items.Clear();
    }

    //删除道具预设
    private void DeleteItem(int id)
    {
        if (_items == null || _items.Count == 0)
            return;
        if (_items.ContainsKey(id))
        {
            // Entries whose asset has not loaded yet are removed, so LoadCallBack skips them.
            if (_items[id]._boomEntity == null) { _items.Remove(id); return; }
            // The explosion is placed at the bomb's last position, which must be read before the
            // object is destroyed.
            PlayBloomBloomEffect(_items[id]._boomEntity.transform.position);
            GameObject.Destroy(_items[id]._boomEntity);
            _items.Remove(id);
        }
    }
    private void PlayBloomBloomEffect(Vector3 pos)
    {
        EffectMgr.Instance().PlayBattleEffect(_boomboomName, pos, 2, null, null);
    }
}
