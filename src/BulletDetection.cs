/*
 * Implements a straight-flying bullet that moves from its spawn point along an aim direction and
 * reports results through OnDetectionCallBack. Init sets the direction, travel range and hurt
 * radius, loads a visual effect, adds a trigger collider and a frozen rigidbody, then enables
 * movement. Update moves it only while a battle is running. Each frame it first checks travel
 * distance, then scans the game's car list either for one enemy within a fixed 2-unit radius or
 * for every car within the hurt range, depending on the skill's range type. The callback receives
 * null targets when the bullet runs out of range or hits a wall, and target IDs on a hit. Every
 * callback is paired with stopping movement, and the bullet never destroys itself, so the receiver
 * owns the GameObject afterwards.
 */
using UnityEngine;
using System;

public class BulletDetection : MonoBehaviour
{
    public Action<SkillConfig, int[], GameObject> OnDetectionCallBack;
	private Vector3 _dir = Vector3.zero;
	/// <summary>
	/// Travel speed in world units per second.
	/// </summary>
	private float m_Speed = 50f;
	/// <summary>
	/// Detection radius for single-target skills, independent of the hurt range used by area
	/// skills.
	/// </summary>
	private float m_Radius = 2f;
    private SkillConfig m_SkillConfig;
    private float m_AttackDistance;
    private float m_hurtDistance;
    private Transform m_LaunchDirection;
    private bool bMove;
    private Vector3 birthPosition;
    private int _castplayerId;
    private CarEventLogic _castPlayer;

    void Awake()
    {
        // Keeps the bullet still until Init supplies direction and range.
        bMove = false;
    }

	void Update()
    {
        // Outside battle the bullet freezes in place rather than continuing its flight.
        if (!CoreGame.Instance.InBattle())
        {
            return;
        }

        if (bMove)
        {
            UpdateTranslateMove();
        }
    }

    void OnMoveEnd()
    {
        EffectData effectdata = SingletonTable<EffectDataManager>.Instance.GetItem(m_SkillConfig.effect3);
        string effect = effect_guidedmissile;
        if (effectdata != null)
        {
            effect = effectdata.ResourceName;
        }
        AssetInfoMgr.Instance.LoadAsset(EAssetType.EAssetType_Effect, effect, LoadCarAssetCallBack, new ParamData()); 
    }

    private void UpdateTranslateMove()
    {
        if (m_SkillConfig == null)
        {
            return;
        }

        transform.Translate(Time.deltaTime * _dir * m_Speed, Space.World);

        // The range check comes before the target search, so a bullet that reaches its maximum
        // range reports a miss that frame even if an enemy is there; at speed 50 a range of 30 is
        // covered in about 0.6 s.
        if (Vector3.Distance(birthPosition, transform.position) >= m_AttackDistance)
        {
            bMove = false;
            if (OnDetectionCallBack != null)
            {
                OnDetectionCallBack(m_SkillConfig, null,gameObject);
            }
            return;
        }

        int[] lst = null;
        // Range type 0 picks a single target and 1 picks all cars in range; any other value leaves
        // lst null and the bullet just keeps flying.
        if (m_SkillConfig.attackrangetype == 0)
        {
            lst = GetAttackTarget();
        }
        else if (m_SkillConfig.attackrangetype == 1)
        {
            lst = GetAttackRangeTargets();
        }
        if (lst != null)
        {
            // GetAttackTarget returns a one-element array holding 0 when nothing qualifies, so a
            // first entry of 0 counts as no hit; an empty area result has length 0.
            if (lst.Length > 0 && lst[0] != 0)
            {
                if (OnDetectionCallBack != null)
                {
                    OnDetectionCallBack(m_SkillConfig, lst, gameObject);
                }

                bMove = false;
            }
        }
        
    }

    public void Init(CarEventLogic _player, Transform trans, SkillConfig _skillConfig, CarSkillOperationMgr.skill2or3 skilltype, Action<SkillConfig, int[], GameObject> _OnDetectionCallBack)
    {
        // The spawn position is read from the current transform, so the bullet must already be
        // placed at its launch point before Init.
        birthPosition = transform.position;
        OnDetectionCallBack = _OnDetectionCallBack;
        m_LaunchDirection = trans;
        m_SkillConfig = _skillConfig;
        if (skilltype == CarSkillOperationMgr.skill2or3.generalAttack1)
        {
            m_AttackDistance = _player.CarData.SkillAttackRange;
            m_hurtDistance = _player.CarData.BulletHurtRange;
        }
        else
        {
            m_AttackDistance = _skillConfig.distance;
            m_hurtDistance = _skillConfig.damagerange;
        }
        CreateGuidedMissileEffect(_skillConfig.effect2);
        bMove = true;
        _castplayerId = _player.CarData.playerid;
        _castPlayer = _player;

        // The local player's bullet follows the aim helper; bullets of other players use the
        // launch transform's forward.
        if (_castPlayer.CarData.playerid == CoreGame.Instance.ClientPlayerInstance.playerID)
        {
            if (CoreGame.Instance.GameLogicInstance.CarOwner != null)
            {
                _dir = CoreGame.Instance.GameLogicInstance.GetSkillAimDir().forward;
            }
        }
        else
        {
            _dir = trans.forward;
        }

        // Turns the bullet, and its child effect, to face the travel direction.
        Quaternion rotation = Quaternion.LookRotation(_dir);
        transform.rotation = rotation;

        SetColliderRigidbody();
    }
    void SetColliderRigidbody()
    {
        BoxCollider collider = this.gameObject.AddComponent<BoxCollider>();
        collider.isTrigger = true;

        // Unity raises trigger events only when a rigidbody is involved; gravity off and all
        // constraints frozen keep physics from moving the bullet, which moves only through
        // Translate.
        Rigidbody rigid = this.gameObject.AddComponent<Rigidbody>();
        rigid.useGravity = false;
        rigid.constraints = RigidbodyConstraints.FreezeAll;
    }
    string effect_guidedmissile = string.Empty;
    void CreateGuidedMissileEffect(int effectId)
    {
        EffectData effectdata = SingletonTable<EffectDataManager>.Instance.GetItem(effectId);
        string effect = effect_guidedmissile;
        // The effect is loaded only when the table has an entry for the id; otherwise the bullet
        // flies without a visual.
        if (effectdata != null)
        {
            effect = effectdata.ResourceName;
            AssetInfoMgr.Instance.LoadAsset(EAssetType.EAssetType_Effect, effect, LoadCarAssetCallBack, new ParamData()); 
        }
    }
    void LoadCarAssetCallBack(UnityEngine.Object asset, ParamData param)
    {
        if (null == asset || this == null)
        {
            // Skips attaching if the load failed or the bullet was destroyed while loading.
            return;
        }
        GameObject curEffect = GameObject.Instantiate(asset) as GameObject;
        curEffect.transform.parent = transform;
        curEffect.transform.localPosition = Vector3.zero;
        curEffect.transform.localRotation = Quaternion.identity;
        curEffect.transform.localScale = Vector3.one;
    }
    int[] GetAttackTarget()
    {
        // The single slot stays 0 when no car qualifies.
        int[] characterID = new int[1];
        System.Collections.Generic.List<CarEventLogic> ctrlrLst = CoreGame.Instance.GameLogicInstance.GetCars();
        for (int i = 0; i < ctrlrLst.Count; i++)
        {
            if (ctrlrLst[i].CarData.playerid == _castplayerId)
            {
                continue;
            }
            // Any car with missing data or entity ends the whole search with null, which the
            // caller treats as no hit this frame.
            if (transform == null || ctrlrLst[i] == null || ctrlrLst[i].CarData == null || ctrlrLst[i].CarData.entity == null)
            {
                return null;
            }
            // In gold mode and BATTLETYPE_TWO the team check is skipped, so every other car is a
            // valid target.
            if (CoreGame.Instance.GameMode != battletype.BATTLETYPE_GOLDMODE && CoreGame.Instance.GameMode != battletype.BATTLETYPE_TWO)
            {
                if (_castPlayer.CarData.team == ctrlrLst[i].CarData.team)
                {
                    continue;
                }
            }
            // The first qualifying car in list order wins, not the nearest one.
            if (OnDetectionAchieve(transform.position, ctrlrLst[i].CarData.entity.transform))
            {
                characterID[0] = ctrlrLst[i].CarData.playerid;
                break;
            }
        }
        return characterID;
    }

    int[] GetAttackRangeTargets()
    {
        System.Collections.Generic.List<int> lstId = new System.Collections.Generic.List<int>();
        System.Collections.Generic.List<CarEventLogic> ctrlrLst = CoreGame.Instance.GameLogicInstance.GetCars();
        for (int i = 0; i < ctrlrLst.Count; i++)
        {
            // Unlike GetAttackTarget, this search applies no team filter and skips cars without an
            // entity instead of stopping.
            if (ctrlrLst[i].CarData.playerid == _castplayerId)
            {
                continue;
            }
            if (ctrlrLst[i].CarData.entity == null)
            {
                continue;
            }
            if (OnAchieveAttackRange(transform.position, ctrlrLst[i].CarData.entity.transform))
            {
                lstId.Add(ctrlrLst[i].CarData.playerid);
            }
        }
        return lstId.ToArray();
    }

    bool OnAchieveAttackRange(Vector3 attackCenter, Transform target)
    {
        if (!target.gameObject.activeInHierarchy)
        {
            return false;
        }
        // The boundary is inclusive, so a car exactly m_hurtDistance away is hit.
        if (Vector3.Distance(attackCenter, target.position) <= m_hurtDistance)
        {
            return true;
        }
        return false;
    }

    bool OnDetectionAchieve(Vector3 attackCenter, Transform target)
    {
        // Inactive cars, for example hidden or despawned ones, are never targets.
        if (!target.gameObject.activeInHierarchy)
        {
            return false;
        }
        if (Vector3.Distance(attackCenter, target.position) <= m_Radius)
        {
            return true;
        }
        return false;
    }

	void OnTriggerEnter (Collider col) 
	{
        // Boundary triggers are ignored entirely.
        if (col.gameObject.tag == "boundary")
        {
            return;
        }
        if (col.transform != null && col.transform.parent != null)
        {
            CarEvent _player = col.transform.parent.GetComponent<CarEvent>();
            // Car colliders are ignored here; car hits are found only by the distance checks in
            // UpdateTranslateMove.
            if (_player != null && _player.m_CarBehaviour != null)
            {
                return;
            }
        }
        if (col.gameObject.tag == "Wall")
        {
            // Walls stop the bullet and report a miss with null targets.
            bMove = false;
            if (OnDetectionCallBack != null)
            {
                OnDetectionCallBack(m_SkillConfig, null, gameObject);
            }
        }
	}

    Vector3 getValidDir()
    {
        Vector3 dir = Vector3.zero;
        System.Collections.Generic.List<CarEventLogic> ctrlrLst = CoreGame.Instance.GameLogicInstance.GetCars();
        for (int i = 0; i < ctrlrLst.Count; i++)
        {
            if (ctrlrLst[i].CarData.playerid == _castplayerId)
            {
                continue;
            }
            if (CoreGame.Instance.GameMode != battletype.BATTLETYPE_TWO)
            {
                if (_castPlayer.CarData.team == ctrlrLst[i].CarData.team)
                {
                    continue;
                }
            }

            Transform target = FindNearCar();
            if (target == null)
            {
                continue;
            }

            float _Angle = GlobalFunc._getValidAngle(m_LaunchDirection, target);
            if ((_Angle >= 0 && _Angle <= 50) || (_Angle >= 310 && _Angle <= 360))
            {
                dir = target.position - m_LaunchDirection.position;
                dir.y = 0;
                return dir.normalized;
            }
        }

        return m_LaunchDirection.forward;
    }

    Transform FindNearCar()
    {
        System.Collections.Generic.List<CarEventLogic> ctrlrLst = CoreGame.Instance.GameLogicInstance.GetCars();
        for (int i = 0; i < ctrlrLst.Count; i++)
        {
            if (ctrlrLst[i].CarData.playerid == _castplayerId)
            {
                continue;
            }
            if (CoreGame.Instance.GameMode != battletype.BATTLETYPE_GOLDMODE && CoreGame.Instance.GameMode != battletype.BATTLETYPE_TWO)
            {
                if (_castPlayer.CarData.team == ctrlrLst[i].CarData.team)
                {
                    continue;
                }
            }

            float dis = Vector3.Distance(m_LaunchDirection.position, ctrlrLst[i].CarData.entity.transform.position);
            if (dis <= m_AttackDistance)
            {
                return ctrlrLst[i].CarData.entity.transform;
            }
        }
        return null;
    }
}
