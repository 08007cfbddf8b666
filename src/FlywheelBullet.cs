/*
 * Flies a trigger box along the aim direction and stops it on first contact with another car or
 * when it reaches its range. After that it hits every car it touches in half-second ticks until it
 * expires. Init picks the range and box size by skill type and adds the trigger. OnTriggerStay
 * gathers target ids, and OnRotationMove, called each Update, moves the box and flushes those ids
 * in one message every 0.5 s. Once stopped, Update grows the loaded effect's scale from 0.01 to 1
 * and destroys the object when its timer runs out.
 */
using UnityEngine;
using System.Collections.Generic;

public class FlywheelBullet : MonoBehaviour
{
    public System.Action OnCallBack;

    Transform trans;
    CarEventLogic player;
    SkillConfig skillConfig;
    CarSkillOperationMgr.skill2or3 skilltype;

    Vector3 _dir = Vector3.zero;

    /// <summary>
    /// Flight speed in world units per second.
    /// </summary>
    float m_Speed = 25f;
    float m_AttackDistance;
    float m_hurtDistance;
    Vector3 birthPosition;
    Vector3 smoothDampvelocity;
    bool bfirstTrigger;
    bool bstart;
    bool bflyoff;
    int[] targetcars;

    float duration;
    float _attacktime;
    /// <summary>
    /// Scale factor for the effect. Init sets it to 0.01, and it only grows after the flight stops.
    /// </summary>
    float value;
    Transform effecttransform;

    /// <summary>
    /// Set by the first enemy contact during flight. _valuetime is the moment the flight then
    /// stops.
    /// </summary>
    bool bvaluetime;
    float _valuetime;

    List<int> targetIds = new List<int>();

    void Update()
    {
        OnRotationMove();

        // Stopping on contact gives a 3 s lifetime, against 2.5 s when the flight reaches its
        // range instead.
        if (bvaluetime && Time.time > _valuetime)
        {
            bflyoff = false;
            bstart = true;
            duration = Time.time + 3f;
            bvaluetime = false;
        }

        if (bstart)
        {
            if (value < 1)
            {
                // Trace: starting from 0.01 and rising 8 per second, value reaches 1 after about
                // 0.12 s.
                float speed = Time.deltaTime * 8;
                value += speed;
            }
            else
            {
                value = 1;
            }
            if (effecttransform != null)
            {
                effecttransform.localScale = Vector3.one * value;
            }
            if (Time.time > duration)
            {
                Destroy(gameObject);
                bstart = false;
            }
        }
    }

    void OnRotationMove()
    {
        if (bflyoff)
        {
            transform.Translate(Time.deltaTime * _dir * m_Speed, Space.World);
            // The range is measured from birthPosition taken in Init. _dir is not flattened here,
            // so its y part also moves the box.
            if (Vector3.Distance(birthPosition, transform.position) >= m_AttackDistance)
            {
                bflyoff = false;
                bstart = true;
                duration = Time.time + 2.5f;
            }
        }

        //当造成攻击时进行 攻击判定
        if (player == null)
        {
            return;
        }
        if (player.CarData == null)
        {
            return;
        }
        if (skillConfig == null)
        {
            return;
        }

        // The null checks above return early until Init fills these fields. After that, the ids
        // gathered by OnTriggerStay are sent as one message every 0.5 s and then cleared, so a car
        // that stays in the box is hit once per tick.
        if (Time.time > _attacktime)
        {
            if (targetIds.Count > 0)
            {
                player.m_CarSkillOperationMgr.Send_Attack_Msg(player.CarData.playerid, skillConfig.ID, targetIds.ToArray());
                targetIds.Clear();
            }
            _attacktime = Time.time + 0.5f;
        }
    }

    public void Init(CarEventLogic _player, Transform _trans, SkillConfig _skillConfig, CarSkillOperationMgr.skill2or3 _skilltype, System.Action OnDartlikeCallBack)
    {
        OnCallBack = OnDartlikeCallBack;

        // Start point for the range check in OnRotationMove.
        birthPosition = _trans.position;

        bvaluetime = false;
        bstart = false;
        bflyoff = true;
        bfirstTrigger = true;

        trans = _trans;
        player = _player;
        skillConfig = _skillConfig;
        skilltype = _skilltype;

        // skill2 takes its range and hurt radius from the car's data; any other type takes them
        // from the skill config.
        if (skilltype == CarSkillOperationMgr.skill2or3.skill2)
        {
            m_AttackDistance = _player.CarData.SkillAttackRange;
            m_hurtDistance = _player.CarData.BulletHurtRange;
        }
        else
        {
            m_AttackDistance = _skillConfig.distance;
            m_hurtDistance = _skillConfig.damagerange;
        }
        // Same aim rule as the other skills: the local player uses the aim direction, and others
        // use trans.forward.
        if (_player.CarData.playerid == CoreGame.Instance.ClientPlayerInstance.playerID)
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
        // The effect starts almost invisible and is only scaled up after the flight stops.
        value = 0.01f;

        OnCreateSkillEffect(skillConfig);
        SetColliderRigidbody();
    }



    #region 碰撞
    void SetColliderRigidbody()
    {
        BoxCollider _boxCollider = gameObject.AddComponent<BoxCollider>();
        // The hurt distance is the box's half-width: a hurt distance of 3 gives a 6 by 1 by 6 box.
        // As a trigger, it lets cars pass through while OnTriggerStay reports them.
        _boxCollider.size = new Vector3(m_hurtDistance * 2, 1, m_hurtDistance * 2);
        _boxCollider.isTrigger = true;
    }
    #endregion

    #region 创建特效
    void OnCreateSkillEffect(SkillConfig skillConfig)
    {
        EffectData effetData = SingletonTable<EffectDataManager>.Instance.GetItem(skillConfig.effect2);
        if (effetData != null)
        {
            string strModelPath = effetData.ResourceName;
            AssetInfoMgr.Instance.LoadAsset(EAssetType.EAssetType_Effect, strModelPath, CreateSkillCallBack);
        }
    }

    void CreateSkillCallBack(UnityEngine.Object asset, ParamData param)
    {
        if (null == asset || null == this)
        {
            return;
        }
        GameObject gameobj = UnityEngine.Object.Instantiate(asset) as GameObject;

        effecttransform = gameobj.transform;
        gameobj.transform.parent = transform;
        gameobj.transform.localPosition = Vector3.zero;
        gameobj.transform.localRotation = Quaternion.identity;
        // The effect starts at the current value, so its scale is right even if it loads after
        // growth has begun.
        gameobj.transform.localScale = Vector3.one * value;
    }
    #endregion

    void OnTriggerStay(Collider col)
    {
        if (player == null)
        {
            return;
        }

        // The collider is expected to be a child of the object that carries CarEvent.
        if (col.transform != null && col.transform.parent != null)
        {
            CarEvent carEvent = col.transform.parent.GetComponent<CarEvent>();
            if (carEvent != null && carEvent.m_CarBehaviour != null)
            {
                if (carEvent.m_CarBehaviour.playerId == player.CarData.playerid)
                {
                    return;
                }
                // Only the first contact during flight schedules the stop 0.12 s later. Later
                // contacts, and contacts after stopping, do not reschedule it.
                if (bfirstTrigger && !bstart)
                {
                    bvaluetime = true;
                    _valuetime = Time.time + 0.12f;
                    bfirstTrigger = false;
                }

                // Contains keeps each car at most once per batch between flushes.
                if (!targetIds.Contains(carEvent.m_CarBehaviour.playerId))
                {
                    targetIds.Add(carEvent.m_CarBehaviour.playerId);
                }
            }
        }
    }
}
