//==================================================
//射线判定的区域
//==================================================
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Projects a beam from the caster's car for 2.5 s. Its trigger box follows the car and collects
/// enemy cars, and hits are sent in batches every 0.4 s. OnCallBack is called when the time is up.
/// </summary>
public class Rayphysicalzone : MonoBehaviour
{
    public System.Action OnCallBack;    //委托
    Transform trans;
    CarEventLogic player;
    SkillConfig skillConfig;
    CarSkillOperationMgr.skill2or3 skilltype;
    private float m_AttackDistance = 0f;
    private float m_hurtDistance = 0f;
    Vector3 _dir = Vector3.zero;
    int[] targetcars;
    float _continuedTime;
    /// <summary>
    /// Lifetime in seconds; Init adds it to Time.time to get _continuedTime.
    /// </summary>
    float _endtime = 2.5f;
    bool bAttacktaget = false;
    public Vector3 position;
    List<int> attacktargets = new List<int>();
    /// <summary>
    /// Earliest time of the next batch. Because it starts at 0, the first batch goes out as soon as
    /// a target is collected.
    /// </summary>
    float attackratetime;
    void Update()
    {
        if (bAttacktaget)
        {
            // After the lifetime ends, the callback runs once and the object is removed.
            // bAttacktaget is cleared so this branch does not repeat.
            if (Time.time > _continuedTime)
            {
                if (OnCallBack != null)
                {
                    OnCallBack ();
                }
                bAttacktaget = false;
                UnityEngine.Object.Destroy(this.gameObject);
            }
            // Each frame the zone snaps to the car's position at height 0.32 and takes its
            // rotation, so the beam turns with the car.
            if (player != null && player.CarData.entity!=null)
            {
                position = player.CarData.entity.transform.position;
                position.y = 0.32f;
                transform.position = position;
                transform.rotation = player.CarData.entity.transform.rotation;

            }
        }
        // Called every frame; the 0.4 s gate inside sets the real attack rate.
        UpdateAttackrate();
    }

    public void Init(CarEventLogic _player, Transform _trans, SkillConfig _skillConfig, CarSkillOperationMgr.skill2or3 _skilltype, System.Action OnDartlikeCallBack)
    {

        _continuedTime = Time.time + _endtime;
        bAttacktaget = true;
        OnCallBack = OnDartlikeCallBack;
        trans = _trans;
        player = _player;
        skillConfig = _skillConfig;
        skilltype = _skilltype;
        // Range source as in the bullets: car data for captain skills, the skill config otherwise.
        if (skilltype == CarSkillOperationMgr.skill2or3.CaptainSkill)
        {
            m_AttackDistance = _player.CarData.SkillAttackRange;
            m_hurtDistance = _player.CarData.BulletHurtRange;
        }
        else
        {
            m_AttackDistance = _skillConfig.distance;
            m_hurtDistance = _skillConfig.damagerange;
        }

        if (_player.CarData.entity != null)
        {
            // Starts 0.32 above the car; Update later sets the height to an absolute 0.32.
            this.transform.position = _player.CarData.entity.transform.position + new Vector3(0, 0.32f, 0f);
            this.transform.rotation = _player.CarData.entity.transform.rotation;
        }
        OnCreateSkillEffect(skillConfig);
        SetColliderRigidbody();
    }

    void SetColliderRigidbody()
    {
        this.transform.localScale = Vector3.one;
        BoxCollider boxCollider = this.gameObject.AddComponent<BoxCollider>();
        // The box is 2 by 2 in cross-section and as long as the range, starting 1 unit ahead.
        // Example: range 8 gives center z 5 and an extent of z 1 to 9.
        boxCollider.center = new Vector3(0, 0, m_AttackDistance * 0.5f + 1);
        boxCollider.size = new Vector3(2, 2, m_AttackDistance);
        boxCollider.isTrigger = true;
    }

    /// <summary>
    /// 创建技能特效
    /// </summary>
    void OnCreateSkillEffect(SkillConfig skillConfig)
    {
        EffectData effectData = SingletonTable<EffectDataManager>.Instance.GetItem(skillConfig.effect2);
        if (effectData != null)
        {
            string resname = effectData.ResourceName;
            AssetInfoMgr.Instance.LoadAsset(EAssetType.EAssetType_Effect, resname, CreateSkillCallBack, null);
        }
    }
    void CreateSkillCallBack(UnityEngine.Object asset, ParamData param)
    {
        //加载失败处理
        if (null == asset || null == this)
        {
            return;
        }

        GameObject effect = UnityEngine.Object.Instantiate(asset) as GameObject;
        // Parented with a zero local pose, so the beam effect moves with the zone.
        effect.transform.parent = this.transform;
        effect.transform.localPosition = Vector3.zero;
        effect.transform.localRotation = Quaternion.identity;
        effect.transform.localScale = Vector3.one;
    }

    void OnTriggerEnter(Collider col)
    {
    }
    void OnTriggerStay(Collider col)
    {
        if (player == null)
        {
            return;
        }
        if (col.transform != null && col.transform.parent != null)
        {
            CarEvent carevent = col.transform.parent.GetComponent<CarEvent>();
            if (carevent != null && carevent.m_CarBehaviour != null)
            {
                //自己队的英雄，不攻击
                if (carevent.m_CarBehaviour.m_CarEventLogic.CarData.playerid == player.CarData.playerid)
                {
                    return;
                }
                // Each id is added once per batch.
                if (!attacktargets.Contains(carevent.m_CarBehaviour.playerId))
                {
                    attacktargets.Add(carevent.m_CarBehaviour.playerId);
                }
            }

        }

    }
    void UpdateAttackrate()
    {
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
        if (Time.time > attackratetime)
        {
            if (attacktargets.Count > 0)
            {
               
                player.m_CarSkillOperationMgr.Send_Attack_Msg(player.CarData.playerid, skillConfig.ID, attacktargets.ToArray());
                // Clearing after each send means a car that stays inside is added again by
                // OnTriggerStay and hit again. A car inside the whole time is sent at about 0,
                // 0.4, ... 2.4 s.
                attacktargets.Clear();
                //攻击间隔时间
                attackratetime = Time.time + 0.4f;
            }
        }
    }
}
